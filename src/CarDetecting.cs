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
		// This only raises the flag when a car is within 3.5 units; nothing here lowers it.
		Transform carTransform = StayCar.CompareDistanceToCar(m_transform.position, 3.5f);
		if (carTransform)
		{
			GTAUIManager.inst.IsCarEnterBtnActive = true;
		}
	}

	private void FindPickableObject()
	{
		if (GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>() != null
			&& GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().CanPickUpObjects)
		{
			Transform pickableTransform = PickableObject.CompareDistanceToPickableObjects(m_transform.position, 3.5f);
			if (pickableTransform)
			{
				// The button shows only while the object is nearly at rest, with speed below 1.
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
