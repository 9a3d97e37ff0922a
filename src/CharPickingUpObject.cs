using UnityEngine;

/// <summary>
/// What the character holds: an object with its Rigidbody, or null.
/// </summary>
public class CharPickingUpObject : MonoBehaviour
{
    public GameObject PickedObject;
}
