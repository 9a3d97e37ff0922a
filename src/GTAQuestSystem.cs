using UnityEngine;

/// <summary>
/// Holds the quest under way.
/// </summary>
public class GTAQuestSystem : MonoBehaviour
{
    public static GTAQuestSystem inst;

    public BaseQuest CurrentQuest;

    void Awake()
    {
        inst = this;
    }
}
