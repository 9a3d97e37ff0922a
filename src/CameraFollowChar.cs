/*
 * Drives a third-person camera rig. In Follow mode, each physics step eases the camera distance
 * toward one of three values: a short distance while aiming, a longer default, or a mass-based
 * distance while the target holds an object. The rig is then lerped behind, above and to the right
 * of the target's root, and the mouse adds a clamped pitch. If the target is missing or inactive,
 * it searches enabled user-control objects for a new one. Orbit mode circles the target by mouse
 * in LateUpdate, reusing the x and y angles that Follow mode keeps in sync; Start puts the camera
 * in Follow mode.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CameraFollowChar : MonoBehaviour
{
	public Rigidbody target;
	public static CameraFollowChar inst;

	private const float _minDistance = 0.6f;
	private const float _maxDistance = 2f;	
	/// <summary>
	/// Current camera-to-target distance, eased each physics step and used as the orbit radius too.
	/// </summary>
	private float _distance = 1f;
	private float _lastFOV = 60f;

	private Transform _rootTrans;
	private const float _maxXangle = 50f;
	private const float _minXangle = -50f;
	/// <summary>
	/// Accumulated pitch; its clamp window is centred on the starting pitch in _defXangle.
	/// </summary>
	private float _curXangle;
	private float _defXangle;
	private const string _mouseY = "Mouse Y";

	[SerializeField]
	private float followDelay;
	private float followTimer;

	[Header ("OrbitSettings")]
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;

	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;

	private float x = 0.0f;
	private float y = 0.0f;
	private Vector3 axis = Vector3.zero;

	private CameraMode cameraMode;

	void Awake ()
	{
		inst = this;
		if (target)
			_rootTrans = target.transform.root;

        // eulerAngles.x reads in 0..360, so a starting pitch of 10 gives a clamp window of
        // -40..60.
        _defXangle = transform.eulerAngles.x;
        _curXangle = transform.eulerAngles.x;
		// The field of view is cached here so OnEnable can put it back when the rig is re-enabled.
		_lastFOV = GetComponentInChildren<Camera> ().fieldOfView;
	}

	// Use this for initialization
	void Start ()
	{		
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;

		if (target)
		transform.position = target.position - target.transform.forward;
		cameraMode = CameraMode.Follow;
	}

	void OnEnable ()
	{
		if (_lastFOV > 0)
			GetComponentInChildren<Camera> ().fieldOfView = _lastFOV;
	}
	void Update ()
	{
	}

	void FixedUpdate ()
	{
		if (cameraMode == CameraMode.Follow)
		{
			if (target && target.gameObject.activeSelf)
			{
				if (TargetImage.IsAimModeOn)
				{
					// Eases the distance a fraction of the gap each step: at fixedDeltaTime 0.02
					// and distance 1, aiming gives 1 + (0.6 - 1) * 0.02 = 0.992.
					_distance += ((_minDistance - _distance) * Time.fixedDeltaTime);
				}
				else
				{
					_distance += ((_maxDistance - _distance) * Time.fixedDeltaTime);
				}
				// At fixedDeltaTime 0.02 the factor is 0.14, so each step closes 14% of the
				// remaining gap. The offset sits _distance back along the root's forward, 0.75 up
				// and 0.5 right.
				transform.forward = Vector3.Lerp(transform.forward, _rootTrans.transform.forward, Time.fixedDeltaTime * 7f);
				transform.position = Vector3.Lerp(transform.position, target.position - _rootTrans.transform.forward * _distance + Vector3.up * 0.75f + _rootTrans.transform.right * 0.5f, Time.fixedDeltaTime * 7f);
				// Looks at a point 5 units ahead of the target, not at the target itself.
				transform.LookAt (target.position + _rootTrans.transform.forward * 5f);
                

				CharPickingUpObject pickup = null;
				if (target.transform.root.GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter> ())
				{
					pickup = target.transform.root.GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter> ().PickUpObjectController;
				}
				if (pickup != null && pickup.PickedObject != null)
				{
					// Gives mass * 2 / 1650 + 2, so a held body of mass 825 pulls the distance
					// toward 3. This pull runs after the aim or default pull above, so both act in
					// the same step.
					float holdDist = ((pickup.PickedObject.GetComponent<Rigidbody> ().mass * 2f) / 1650f + 3f) - 1f;
					_distance += ((holdDist - _distance) * Time.fixedDeltaTime);
				}
				else if (!TargetImage.IsAimModeOn)
				{
					// When neither aiming nor holding, this repeats the default ease above, so the
					// gap closes twice per step.
					_distance += ((_maxDistance - _distance) * Time.fixedDeltaTime);
				}
			}
			else
			{
				// When several controls are enabled, the last one in the array wins. Index 1 takes
				// the second Rigidbody in hierarchy order, so a control with only one Rigidbody
				// leaves target unchanged.
				UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonUserControl[] controls = FindObjectsOfType<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonUserControl> ();
				foreach (UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonUserControl control in controls)
				{
					if (control != null && control.enabled)
					{
						if (control.transform.GetComponentsInChildren<Rigidbody> ().Length > 1)
						{
							target = control.transform.GetComponentsInChildren<Rigidbody> () [1];
						}
						if (target)
						{
							_rootTrans = target.transform.root;
						}
					}
				}
			}
            // Input is scaled by 1.2 and subtracted, so moving the mouse up lowers the pitch
            // angle.
            _curXangle -= CrossPlatformInputManager.GetAxis (_mouseY) * 1.2f;
            _curXangle = Mathf.Clamp(_curXangle, _minXangle + _defXangle, _maxXangle + _defXangle);            
            transform.eulerAngles = new Vector3(_curXangle, transform.eulerAngles.y, transform.eulerAngles.z);

			// Keeping x and y in sync lets Orbit mode start from the current view.
			x = this.transform.eulerAngles.y;
			y = this.transform.eulerAngles.x;
		}
	}

	/// <summary>
	/// Also refreshes _rootTrans, which Follow mode needs to place the camera.
	/// </summary>
	public void SetTarget (Rigidbody target)
	{
		this.target = target;
		if (target)
			_rootTrans = target.transform.root;
	}

	void LateUpdate ()
	{
		if (cameraMode == CameraMode.Orbit && target)
		{
			// Uses a fixed 0.02 factor rather than frame time, so xSpeed 250 turns 5 degrees per
			// unit of axis input per frame.
			x += CrossPlatformInputManager.GetAxis ("Mouse X") * xSpeed * 0.02f;
			y -= CrossPlatformInputManager.GetAxis (_mouseY) * ySpeed * 0.02f;

			y = ClampAngle (y, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler (y, x, 0);
			// Puts the camera _distance units behind the target along the rotated view direction.
			Vector3 position = rotation * new Vector3 (0.0f, 0.0f, -_distance) + target.position;
			transform.rotation = Quaternion.Lerp (transform.rotation, rotation, 10f * Time.deltaTime);
			transform.position = Vector3.Lerp (transform.position, position, 10f * Time.deltaTime);
		}
	}

	/// <summary>
	/// Wraps the angle by one turn at most, then clamps it. For example, 370 becomes 10 and -370
	/// becomes -10, before the clamp to min..max.
	/// </summary>
	static float ClampAngle (float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}

	enum CameraMode
	{
		Follow,
		Orbit
	}

}
