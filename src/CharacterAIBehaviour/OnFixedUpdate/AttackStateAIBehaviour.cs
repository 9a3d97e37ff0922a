/*
 * Runs an AI character's attack state on each physics step. When the target is lost, inactive or
 * dead, it stops attacking once, then after one second returns to the previous state and puts the
 * weapon away. Otherwise it measures the distance, aims at the target's spine bone when one
 * exists, and re-picks a weapon every three seconds. A ranged weapon fires from up to 30 units at
 * a target in front; a melee weapon strikes within 1.2 units. Each real attack starts a
 * five-second cooldown that CanAttack checks.
 */
using System;
using UnityEngine;


namespace CharacterAIBehaviour.OnFixedUpdate
{
	public class AttackStateAIBehaviour : AIBehaviour
	{
		/// <summary>
		/// The largest random aim offset, applied on both the world x and z axes, in units.
		/// </summary>
		private const float _aimAccuracy = 2f;
		private Inventory _inventar;
		private float _attackDelayTimeStamp;
		private float _distanceToTarget;
		private float _recalcParamsTimeStamp;
		private Transform _targetForAttack;
		private CharLife _targetForAttackCharLife;
		private float meleeAttackDistance = 1.2f;
		private float rangeAttackDistance = 30f;
		/// <summary>
		/// A value of -1 means no exit is pending.
		/// </summary>
		private float _exitAttakeStateTimeStamp = -1f;

		public AttackStateAIBehaviour(AICharacter character) : base(character) {
			
			_inventar = _characterAI.transform.GetComponent<Inventory>();
		}
		//=================================================================================
		private bool CanAttack
		{
			get
			{
				// True once the cooldown has passed and stamina is above 0.1.
				return (Time.time >= _attackDelayTimeStamp && _characterController.staminaParam > 0.1f);
			}
		}

		private void TakeBestRangedWeapon()
		{
			// A ranged weapon that still has ammo is kept as it is.
			if (_characterController.currentWeapon is RangedWeapon && _characterController.currentWeapon.WeaponAmmo > 0)
			{
				return;
			}
			// The checks run in priority order, and each one runs only while no earlier weapon has
			// been found.
			var neededWeapon = Weapon.WeaponID.noWeapon;
			//Call our function
			if (neededWeapon == Weapon.WeaponID.noWeapon)
				neededWeapon = CheckWeapon(Weapon.WeaponID.automatic);//автомат
			if (neededWeapon == Weapon.WeaponID.noWeapon)
				neededWeapon = CheckWeapon(Weapon.WeaponID.shotgun);//дробовик
			if (neededWeapon == Weapon.WeaponID.noWeapon)
				neededWeapon = CheckWeapon(Weapon.WeaponID.pistol);//пистолет
			if (neededWeapon == Weapon.WeaponID.noWeapon)
				neededWeapon = CheckWeapon(Weapon.WeaponID.rocketgun);//ракетница
			
			// If we can't find a gun, let's use some meele weapons.
			if (neededWeapon != Weapon.WeaponID.noWeapon)
			{
				// The weapon is switched only when a current weapon exists and it differs from the
				// chosen one.
				if (_characterController.currentWeapon != null && _characterController.currentWeapon.weaponID != neededWeapon)
				{
					_characterController.TakeWeapon(neededWeapon);
				}
			}
			else
			{
				TakeBestMeeleeWeapon();
			}
		}

		/// <summary>
		/// Returns the given ID only if the inventory holds that weapon with bullets; otherwise it
		/// returns noWeapon.
		/// </summary>
		private Weapon.WeaponID CheckWeapon(Weapon.WeaponID weapon)
		{
			if (_inventar != null && _inventar.HasWeapon(weapon) && _inventar.BulletsCount(weapon) > 0)
			{
				return weapon;
			}
			else
			{
				return Weapon.WeaponID.noWeapon;
			}
		}

		private void TakeBestMeeleeWeapon()
		{
			Weapon.WeaponID neededWeapon = Weapon.WeaponID.noWeapon;
			// Without a knife, neededWeapon stays noWeapon, so the character switches to empty
			// hands.
			if (_inventar != null && _inventar.HasWeapon(Weapon.WeaponID.knife))
			{
				neededWeapon = Weapon.WeaponID.knife;
			}
			if (_characterController.currentWeapon != null && _characterController.currentWeapon.weaponID != neededWeapon)
			{
				_characterController.TakeWeapon(neededWeapon);
			}
		}
		//=================================================================================
		public override void OnFixedUpdate()
		{
			// The CharLife checked here is the one fetched when the attack point was last
			// recalculated.
			if (_characterAI.AttackTarget == null || !_characterAI.AttackTarget.gameObject.activeInHierarchy || (_targetForAttackCharLife && _targetForAttackCharLife.CurrentHealth <= 0f))
			{
				if (_exitAttakeStateTimeStamp < 0f)
				{
					// On the first step of loss the target is cleared and attacking stops. If loss
					// begins at t=10, the state changes on the first step after t=11.
					_exitAttakeStateTimeStamp = Time.time + 1f;
					_targetForAttack = null;
					_characterController.StopAttake();
				}
				else if (Time.time > _exitAttakeStateTimeStamp)
				{
					_characterAI.ChangeState(_characterAI.PreviousState);
					_characterController.TakeWeapon(Weapon.WeaponID.noWeapon);
				}
				return;
			}
			else
				_exitAttakeStateTimeStamp = -1f;

			_distanceToTarget = (_transform.position - _characterAI.AttackTarget.position).magnitude;
			if (_targetForAttack == null || !_targetForAttack.gameObject.activeInHierarchy)
			{
				_targetForAttack = RecalcTargetForAttack(_characterAI.AttackTarget);
				// Health is read from the target's root transform, not from the spine bone being
				// aimed at.
				_targetForAttackCharLife = _characterAI.AttackTarget.
					GetComponent<CharLife>();
			}
			// The timestamp starts at 0, so a weapon is chosen on the first step.
			if (Time.time > _recalcParamsTimeStamp)
			{
				TakeBestRangedWeapon();
				_recalcParamsTimeStamp = Time.time + 3f;
			}
			if (_characterController.currentWeapon is RangedWeapon)
			{
				if (_distanceToTarget < rangeAttackDistance)
				{
					// A z above 0.3 means the target lies within about 72 degrees of straight
					// ahead.
					var inverse = _transform.InverseTransformPoint(_characterAI.AttackTarget.position).normalized;
					if (inverse.z > 0.3f && CanAttack)
					{
						_characterController.Attake();
						_characterController.AimTargetPos = _targetForAttack.position +
							(Vector3.right * UnityEngine.Random.Range(-_aimAccuracy, _aimAccuracy))
							+ (Vector3.forward * UnityEngine.Random.Range(-_aimAccuracy, _aimAccuracy));
						_attackDelayTimeStamp = Time.time + 5f;//stop attake state for 5 sec
					}
					else
					{
						// When not firing, the aim point is 3 units straight ahead.
						_characterController.AimTargetPos = this._transform.position + _transform.forward * 3f;
						_characterController.StopAttake();
					}
					_characterAI.FollowPoint = _characterAI.AttackTarget.position;
					// Within range the character keeps following, but only at 0.2 speed.
					_characterAI.CurrentSpeed = 0.2f;
				}
				else
				{
					_characterController.AimTargetPos = this._transform.position + _transform.forward * 3f;
					_characterController.StopAttake();
					_characterAI.FollowPoint = _characterAI.AttackTarget.position;
					_characterAI.CurrentSpeed = _characterAI.runSpeed;
				}
			}
			else
			{
				_characterAI.FollowPoint = _characterAI.AttackTarget.position;
				if (_distanceToTarget < meleeAttackDistance)
				{	
					// When the target is the player and this character is not an active enemy for
					// FightningController, it stands still with the fight flag set and skips the
					// normal strike.
					if (_characterAI.AttackTarget.CompareTag("Player") 
						&& !FightningController.Instance.IsActiveEnemy(_characterController))
					{
						_characterAI.CurrentSpeed = 0f;
						_characterController.Attake(0);
						_characterController.GetComponent<Animator> ().SetBool ("SwitchToFight", true);
						return;
					}
					
					_characterAI.CurrentSpeed = 0.2f;
					if (CanAttack)
					{
						// Argument 1 is used when the cooldown and stamina allow an attack, and 0
						// otherwise.
						_characterController.Attake(1);
						_attackDelayTimeStamp = Time.time + 5f;//stop attake state for 5 sec
					}
					else
					{
						_characterController.Attake(0);
					}

				}
				else
				{
					_characterAI.CurrentSpeed = _characterAI.runSpeed;
					_characterController.Attake(0);
					_characterController.GetComponent<Animator> ().SetBool ("SwitchToFight", false);
				}
			}
		}

		/// <summary>
		/// Returns the spine bone of a humanoid Animator, or the target itself when no such bone is
		/// found.
		/// </summary>
		private Transform RecalcTargetForAttack(Transform target)
		{
			var animator = target.GetComponent<Animator>();
			if (animator && animator.GetBoneTransform(HumanBodyBones.Spine))
			{
				return animator.GetBoneTransform(HumanBodyBones.Spine);
			}
			else
				return target;
		}
	}
}
