/*
 * Shows or hides this game object by polling the player every 0.75 seconds. Early polls only look
 * up the player's inventory, and later ones keep the object visible while a usable weapon is
 * available. Hiding it runs OnDisable, which switches the player to no weapon.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class HideWeaponBtn : MonoBehaviour {

	private CharInventory _characterInventory;


	// Use this for initialization
	void Start () {
		this.InvokeRepeating("Work",0.0f,0.75f);
	}
	
	void Work() {
		
		// Until the inventory is found, a poll does nothing else, so visibility is first decided
		// on a later poll.
		if(_characterInventory == null) {
           FindPlayer();
		   return;
		}
	   if(CheckWeapon()) {
	     this.gameObject.SetActive(true);
	   }
	   else {
		   GTAThirdPersonCharacter player = GameObject.FindWithTag("Player").GetComponent<GTAThirdPersonCharacter>();
           // A held ranged weapon with ammo leaves the current state unchanged instead of hiding,
           // even when the inventory checks fail.
           if(player.currentWeapon && player.currentWeapon is RangedWeapon &&  player.currentWeapon.WeaponAmmo > 0) {
              return;
		   }
	       this.gameObject.SetActive(false);
	   }
	
	}

	void FindPlayer() {
		GameObject character = GameObject.FindGameObjectWithTag("Player");
		if(character != null) {
		    _characterInventory = character.GetComponent<CharInventory>();
		}
	}

	void OnDisable() {
		GameObject player = GameObject.FindWithTag("Player");
		if(player == null) return;
		if(player.GetComponent<GTAThirdPersonCharacter>() == null) return;
	    player.GetComponent<GTAThirdPersonCharacter>().TakeWeapon(Weapon.WeaponID.noWeapon);
	}

	bool CheckWeapon(){
		
		// A knife counts with no ammo, and molotovs count by bullet count alone, with no HasWeapon
		// check.
		if(_characterInventory.HasWeapon(Weapon.WeaponID.knife)) return true;
		
		if(_characterInventory.BulletsCount(Weapon.WeaponID.molotov) > 0) return true;
		if(_characterInventory.HasWeapon(Weapon.WeaponID.pistol)       && _characterInventory.BulletsCount(Weapon.WeaponID.pistol) > 0) return true;
		if(_characterInventory.HasWeapon(Weapon.WeaponID.automatic)    && _characterInventory.BulletsCount(Weapon.WeaponID.automatic) > 0) return true;
		if(_characterInventory.HasWeapon(Weapon.WeaponID.shotgun)      && _characterInventory.BulletsCount(Weapon.WeaponID.shotgun) > 0) return true;
		if(_characterInventory.HasWeapon(Weapon.WeaponID.rocketgun)    && _characterInventory.BulletsCount(Weapon.WeaponID.rocketgun) > 0) return true;
		return false;
	}
}
