using UnityEngine;

/// <summary>
/// An object a character can pick up.
/// </summary>
public class PickableObject : MonoBehaviour
{
    /// <summary>The nearest pickable object within distance, or null.</summary>
    public static Transform CompareDistanceToPickableObjects(Vector3 position, float distance)
    {
        return StayCar.Nearest<PickableObject>(position, distance);
    }
}
