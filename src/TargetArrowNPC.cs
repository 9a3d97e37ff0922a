using UnityEngine;

/// <summary>
/// The HUD arrow pointing at an NPC; drawing it is the renderer's part.
/// </summary>
public class TargetArrowNPC : MonoBehaviour
{
    public JoinArrow.ColorArrow type;
}
