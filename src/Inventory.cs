using UnityEngine;

/// <summary>
/// The weapons a character owns and its bullets for each, indexed by Weapon.WeaponID.
/// </summary>
public class Inventory : MonoBehaviour
{
    public bool[] weapons = new bool[7];
    public int[] bullets = new int[7];

    public virtual bool HasWeapon(Weapon.WeaponID weapon)
    {
        return weapons[(int)weapon];
    }

    public virtual void AddWeapon(Weapon.WeaponID weapon)
    {
        weapons[(int)weapon] = true;
    }

    public virtual int BulletsCount(Weapon.WeaponID weapon)
    {
        return bullets[(int)weapon];
    }

    /// <summary>A negative count spends bullets.</summary>
    public virtual void AddBullets(Weapon.WeaponID weapon, int count)
    {
        bullets[(int)weapon] += count;
    }
}
