/*
 * Each frame, sets two UI button flags on GTAUIManager.inst. The car-enter flag comes from a
 * distance query on StayCar. The pick-up flag is true only when this object's character allows
 * picking up, a pickable object lies within 3.5 units, and that object's Rigidbody is moving
 * slower than 1 unit per second.
 */
using UnityEngine;

public class CarDetecting : MonoBehaviour
{
	private Transform m_transform;

	// Use this for initialization
	void Start()
	{
		
	}
	void Awake()
	{
		m_transform = GetComponent<Transform>();
	}
	// Update is called once per frame
	void Update()
	{
		FindPickableObject();
		// The car-enter button shows while a car is within 3.5 units.
		Transform carTransform = StayCar.CompareDistanceToCar(m_transform.position, 3.5f);
		GTAUIManager.inst.IsCarEnterBtnActive = carTransform;
	}

	private void FindPickableObject()
	{
		if (GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>() != null
			&& GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().CanPickUpObjects)
		{
			Transform pickableTransform = PickableObject.CompareDistanceToPickableObjects(m_transform.position, 3.5f);
			if (pickableTransform)
			{
				// GetComponentInParent also checks the object itself. Objects still moving fast do
				// not offer pickup.
				if (pickableTransform.GetComponentInParent<Rigidbody>().velocity.magnitude < 1.0f)
				{
					GTAUIManager.inst.IsPickUpObjectBtnActive = true;
				} else
				{
					GTAUIManager.inst.IsPickUpObjectBtnActive = false;
				}
			}
			else
			{
				GTAUIManager.inst.IsPickUpObjectBtnActive = false;
			}
		}
		else
		{
			GTAUIManager.inst.IsPickUpObjectBtnActive = false;
		}
	}
}
