using UnityEngine;

/// <summary>
/// A parked car the player can enter.
/// </summary>
public class StayCar : MonoBehaviour
{
    /// <summary>The nearest car within distance, or null.</summary>
    public static Transform CompareDistanceToCar(Vector3 position, float distance)
    {
        return Nearest<StayCar>(position, distance);
    }

    public static Transform Nearest<T>(Vector3 position, float distance) where T : Component
    {
        Transform nearest = null;
        foreach (T item in FindObjectsOfType<T>())
        {
            float itemDistance = Vector3.Distance(position, item.transform.position);
            if (itemDistance <= distance)
            {
                distance = itemDistance;
                nearest = item.transform;
            }
        }
        return nearest;
    }
}
