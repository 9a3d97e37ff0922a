using UnityEngine;

/// <summary>
/// The player's inventory, kept in PlayerPrefs as gold is, with armour, aid kits and energy drinks.
/// </summary>
public class CharInventory : Inventory
{
    public int Armor { get { return PlayerPrefs.GetInt("InventoryArmor"); } set { Save("InventoryArmor", value); } }
    public int AidKit { get { return PlayerPrefs.GetInt("InventoryAidKit"); } set { Save("InventoryAidKit", value); } }
    public int EnergyDrink { get { return PlayerPrefs.GetInt("InventoryEnergyDrink"); } set { Save("InventoryEnergyDrink", value); } }

    public override bool HasWeapon(Weapon.WeaponID weapon)
    {
        return PlayerPrefs.GetInt("InventoryWeapon" + weapon) == 1;
    }

    public override void AddWeapon(Weapon.WeaponID weapon)
    {
        Save("InventoryWeapon" + weapon, 1);
    }

    public override int BulletsCount(Weapon.WeaponID weapon)
    {
        return PlayerPrefs.GetInt("InventoryBullets" + weapon);
    }

    public override void AddBullets(Weapon.WeaponID weapon, int count)
    {
        Save("InventoryBullets" + weapon, BulletsCount(weapon) + count);
    }

    private static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
}
