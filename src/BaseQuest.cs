using UnityEngine;

/// <summary>
/// A quest; Completed ends it with its outcome.
/// </summary>
public class BaseQuest : MonoBehaviour
{
    public bool completed;
    public bool success;

    public void Completed(bool success)
    {
        completed = true;
        this.success = success;
        if (GTAQuestSystem.inst.CurrentQuest == this) GTAQuestSystem.inst.CurrentQuest = null;
    }
}
