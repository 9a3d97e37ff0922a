using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// A weapon held as a child of its owner; bare hands are the one with id noWeapon.
/// </summary>
public class Weapon : MonoBehaviour
{
    public enum WeaponID { noWeapon, knife, pistol, shotgun, automatic, rocketgun, molotov }

    public WeaponID weaponID;
    public float damage = 10;
    public float range = 1.5f;
    public float staminaConsuming = 0.1f;

    protected GTAThirdPersonCharacter _owner;

    /// <summary>The rounds left for it; none for a weapon that takes no ammo.</summary>
    public virtual int WeaponAmmo { get { return 0; } }

    public virtual void Start()
    {
        _owner = GetComponentInParent<GTAThirdPersonCharacter>();
    }

    public virtual void SingleAttack(float strength)
    {
    }

    public virtual void StartAttack(float strength)
    {
        SingleAttack(strength);
    }

    public virtual void StopAttack()
    {
    }

    /// <summary>Each attack spends some of the owner's stamina.</summary>
    protected void OnStaminaConsumingMethod()
    {
        _owner.staminaParam = Mathf.Max(0, _owner.staminaParam - staminaConsuming);
    }
}
