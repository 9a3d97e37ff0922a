using UnityEngine;

/// <summary>
/// The aim sight; IsAimModeOn is true while the player aims.
/// </summary>
public class TargetImage : MonoBehaviour
{
    public static bool IsAimModeOn;
}
