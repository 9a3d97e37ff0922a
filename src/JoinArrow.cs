using UnityEngine;

/// <summary>
/// The HUD's arrows to targets.
/// </summary>
public class JoinArrow : MonoBehaviour
{
    public enum ColorArrow { RED }
}
