using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// A character's body: stamina, strength, animation speed and the weapon in hand. Bare hands
    /// are its weapon with id noWeapon, so currentWeapon stays set.
    /// </summary>
    public class GTAThirdPersonCharacter : MonoBehaviour
    {
        public float staminaParam = 1;
        public float staminaMaxParam = 1;
        public float staminaRecovery = 0.05f;   // per second, up to staminaMaxParam
        public float strangthParam = 1;
        public float m_AnimSpeedMultiplier = 1;
        public Weapon currentWeapon;
        public Vector3 AimTargetPos;

        private bool _strike;

        public CharPickingUpObject PickUpObjectController { get { return GetComponent<CharPickingUpObject>(); } }

        /// <summary>A character with hands free can pick up.</summary>
        public bool CanPickUpObjects { get { return PickUpObjectController && PickUpObjectController.PickedObject == null; } }

        void Start()
        {
            if (!currentWeapon) TakeWeapon(Weapon.WeaponID.noWeapon);
        }

        void Update()
        {
            if (staminaParam < staminaMaxParam) staminaParam = Mathf.Min(staminaParam + staminaRecovery * Time.deltaTime, staminaMaxParam);
            Animator animator = GetComponent<Animator>();
            if (animator) animator.speed = m_AnimSpeedMultiplier;
            // The strike lands after this frame's AI has aimed.
            if (_strike)
            {
                _strike = false;
                currentWeapon.StartAttack(strangthParam);
            }
        }

        public void TakeWeapon(Weapon.WeaponID weapon)
        {
            foreach (Weapon w in GetComponentsInChildren<Weapon>())
            {
                if (w.weaponID == weapon) currentWeapon = w;
            }
        }

        /// <summary>1 strikes with the current weapon at strangthParam; 0 holds the fight stance.</summary>
        public void Attake(int attack = 1)
        {
            _strike = attack == 1;
        }

        public void StopAttake()
        {
            _strike = false;
            currentWeapon.StopAttack();
        }
    }
}
