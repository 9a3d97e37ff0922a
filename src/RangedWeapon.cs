using UnityEngine;

/// <summary>
/// A gun: each shot spends one of the owner's bullets and flies at the owner's AimTargetPos.
/// </summary>
public class RangedWeapon : Weapon
{
    public RangedWeapon()
    {
        range = 50;
    }

    public override int WeaponAmmo { get { return GetComponentInParent<Inventory>().BulletsCount(weaponID); } }

    public override void SingleAttack(float strength)
    {
        if (WeaponAmmo <= 0) return;
        GetComponentInParent<Inventory>().AddBullets(weaponID, -1);
        RaycastHit hit;
        if (Physics.Raycast(transform.position, _owner.AimTargetPos - transform.position, out hit, range))
        {
            CharLife hitLife = hit.collider.GetComponentInParent<CharLife>();
            if (hitLife) hitLife.TakeDamage(damage, _owner.gameObject, 0);
        }
    }
}
