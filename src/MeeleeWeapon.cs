/*
 * Melee attack that casts a ray of length range from the weapon along its root object's facing; if
 * it hits a rigidbody carrying CharLife, it deals damage scaled by strength and pushes that body.
 */
using UnityEngine;

public class MeeleeWeapon : Weapon {

	public override void Start () {
		base.Start ();
	}
	
	void Update () {
	
	}

	public override void SingleAttack(float strength) {
		OnStaminaConsumingMethod ();
		Debug.DrawRay(transform.position, transform.root.forward);
		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.root.forward, out hit, range)) {
			if (hit.rigidbody != null) {
				CharLife hitLife = hit.rigidbody.GetComponent<CharLife>();
				if(hitLife) {
					hitLife.TakeDamage(damage * strength, gameObject, 0.2f);
					if(hit.rigidbody) {
            			// The push direction is forward plus up, normalized, so about 45 degrees
            			// upward; its size is 15000 times half of strength, so strength 2 gives
            			// 15000.
            			hit.rigidbody.AddForce(((transform.forward + Vector3.up * 1f).normalized * 15000 * (strength/2f))); 
          			}
				}
			}
		}
	}

	public override void StartAttack(float strength){
		base.StartAttack (strength);
	}

	public override void StopAttack() {
		base.StopAttack ();
	}
}
