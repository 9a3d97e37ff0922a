/*
 * Shop button whose tovarName picks the item it sells. InitAll, run on Start and on each OnEnable,
 * hides the image when the item costs more than the player has. It also hides the image and
 * disables the button when a weapon is already owned or armor is full. Click checks name, money
 * and ownership, takes the price through the Money setter, then hands the item to the player's
 * CharInventory.
 */
using UnityEngine;
using UnityEngine.UI;



public class ShopBuyKnife : MonoBehaviour {
	
	/// <summary>
	/// Compared with CharParameters_Kostil.inst.Money in both InitAll and Click.
	/// </summary>
	public int price = 100;										// Звартість
	public int pricePremium;									// Ціна для покупки за преміум-валюту
	public string tovarName = "knife";							// Имя товара
	public Sprite buttonDisable;								// Спрайт, щоб запевнитися, що ви маєте цей предмет
	public Sprite buttonGray;									// Спрайта, так як він відображається на кнопці
	
	/// <summary>
	/// Set by FindPlayer from the object tagged Player. InitAll and Click read it directly, so that
	/// object must have a CharInventory when they run.
	/// </summary>
	private CharInventory _charInventory;						// Посилання на інвентаризації
	
	
	//УПРАВЛЯЕМ	
	void Start() {
		// Start and OnEnable both call InitAll, so the button is refreshed each time the shop is
		// shown.
		GetComponent<Button>().onClick.AddListener(Click);
		InitAll ();
	}
	void OnEnable(){
		InitAll ();
	}
	
	private void FindPlayer(){
		// Returns null when no active object has the Player tag, and then the inventory reference
		// is left as it was.
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null){
			_charInventory = player.GetComponent<CharInventory>();
		}
	}
	
	//БАЗОВЫЕ НАСТРОЙКИ
	void InitAll () {
		//НАХОДИМ ПАРАМЕТРЫ ИГРОКА
		FindPlayer(); 
		//ПРЯЧИМ КНОПКУ ЕСЛИ У НАС НЕ ХВАТАЕТ ДЕНЕГ
		if (price > CharParameters_Kostil.inst.Money) {
			// Only the image is hidden here. The Button stays enabled, and Click checks the money
			// again anyway.
			GetComponent<Image>().enabled = false;
		} else {
			GetComponent<Image>().enabled = true;
		}
		//ЕСЛИ ИМЕЕТСЯ ОРУЖИЕ К ТОМУ ЖЕ ОН ЕСТЬ СВОДИМ КНОПКУ НА НЕТ
		if (tovarName == "knife" && _charInventory.HasWeapon(Weapon.WeaponID.knife)) {
			// InitAll never turns the Button back on, so once an owned item disables it, it stays
			// disabled on later refreshes.
			GetComponent<Image>().enabled = false;
			//ЕСЛИ ОРУЖИЕ УЖЕ ЕСТЬ БЛОКИРУЮ КНОПКУ
			GetComponent<Button>().enabled = false;
		}
		if (tovarName == "gun" && _charInventory.HasWeapon(Weapon.WeaponID.pistol)) {
			GetComponent<Image>().enabled = false;
			GetComponent<Button>().enabled = false;
		}
		if (tovarName == "shotgun" && _charInventory.HasWeapon(Weapon.WeaponID.shotgun)) {
			GetComponent<Image>().enabled = false;
			GetComponent<Button>().enabled = false;
		}
		if (tovarName == "ak47" && _charInventory.HasWeapon(Weapon.WeaponID.automatic)) {
			GetComponent<Image>().enabled = false;
			GetComponent<Button>().enabled = false;
		}
		if (tovarName == "rpg" && _charInventory.HasWeapon(Weapon.WeaponID.rocketgun)) {
			GetComponent<Image>().enabled = false;
			GetComponent<Button>().enabled = false;
		}
		//УДАЛЯЕМ КНОПКУ ЕСЛИ БРОНЯ УЖЕ ЕСТЬ
		if (tovarName == "ammo_armor" && _charInventory.Armor >= 100) {
			GetComponent<Image>().enabled = false;
			GetComponent<Button>().enabled = false;
		}
	}
	void Click () {
		// Reported on every click, before any check, so refused purchases are sent as well.
		MediatorUnityAnalytics.BuyItem(tovarName);
		//ПОКУПАЕМ НОЖ
		if (tovarName == "knife" && CharParameters_Kostil.inst.Money >= price && !_charInventory.HasWeapon(Weapon.WeaponID.knife)) {
			// The Money setter applies the difference through AchievementsManager.AddGold, fires
			// onChangeMoney and saves.
			CharParameters_Kostil.inst.Money -= price;
			_charInventory.AddWeapon(Weapon.WeaponID.knife);
			GetComponent<Image>().enabled = false;
		}
		//ПИСТОЛЕТ
		if (tovarName == "gun" && CharParameters_Kostil.inst.Money >= price && !_charInventory.HasWeapon(Weapon.WeaponID.pistol)) {
			CharParameters_Kostil.inst.Money -= price;
			_charInventory.AddWeapon(Weapon.WeaponID.pistol);
			GetComponent<Image>().enabled = false;
		}
		//ДРОБОВИК
		if (tovarName == "shotgun" && CharParameters_Kostil.inst.Money >= price && !_charInventory.HasWeapon(Weapon.WeaponID.shotgun)) {
			CharParameters_Kostil.inst.Money -= price;
			_charInventory.AddWeapon(Weapon.WeaponID.shotgun);
			GetComponent<Image>().enabled = false;
		}
		//АВТОМАТ
		if (tovarName == "ak47" && CharParameters_Kostil.inst.Money >= price && !_charInventory.HasWeapon(Weapon.WeaponID.automatic)) {
			CharParameters_Kostil.inst.Money -= price;
			_charInventory.AddWeapon(Weapon.WeaponID.automatic);
			GetComponent<Image>().enabled = false;
		}
		//RPG-ПУСКАЧ 
		if (tovarName == "rpg" && CharParameters_Kostil.inst.Money >= price && !_charInventory.HasWeapon(Weapon.WeaponID.rocketgun)) {
			CharParameters_Kostil.inst.Money -= price;
			_charInventory.AddWeapon(Weapon.WeaponID.rocketgun);
			GetComponent<Image>().enabled = false;
		}
		//БРОНЯ
		if (tovarName == "ammo_armor" && CharParameters_Kostil.inst.Money >= price && _charInventory.Armor < 100) {
			CharParameters_Kostil.inst.Money -= price;
			// Sets armor to 100 instead of adding a fixed amount, so any lower value is filled up.
			_charInventory.Armor = 100;
			GetComponent<Image>().enabled = false;
		}
		//НАБОРЫ ПАТРОНОВ
		if (tovarName == "ammo_gun_10" && CharParameters_Kostil.inst.Money >= price ) {
			CharParameters_Kostil.inst.Money -= price;
			_charInventory.AddBullets(Weapon.WeaponID.pistol, 10);
			// Consumables can be bought again. InitAll hides the image once the new balance is
			// below price: with price 100 and 150 gold, 50 is left and the image is hidden.
			InitAll();
		}
		if (tovarName == "ammo_shotgun_10" && CharParameters_Kostil.inst.Money >= price ) {
			CharParameters_Kostil.inst.Money -= price;
			_charInventory.AddBullets(Weapon.WeaponID.shotgun, 10);
			InitAll();
		}
		if (tovarName == "ammo_ak47_10" && CharParameters_Kostil.inst.Money >= price ) {
			CharParameters_Kostil.inst.Money -= price;
			_charInventory.AddBullets(Weapon.WeaponID.automatic, 10);
			InitAll();
		}
		if (tovarName == "ammo_rpg_rocket" && CharParameters_Kostil.inst.Money >= price ) {
			CharParameters_Kostil.inst.Money -= price;
			// Adds one rocket, unlike the 10-round packs above.
			_charInventory.AddBullets(Weapon.WeaponID.rocketgun, 1);
			InitAll();
		}
		//АПТЕЧКИ
		if (tovarName == "aid" && CharParameters_Kostil.inst.Money >= price ) {
			CharParameters_Kostil.inst.Money -= price;
			// Each purchase adds one aid kit and costs the full price.
			_charInventory.AidKit += 1;
			InitAll();
		}
		if (tovarName == "energetic" && CharParameters_Kostil.inst.Money >= price ) {
			CharParameters_Kostil.inst.Money -= price;
			_charInventory.EnergyDrink += 1;
			InitAll();
		}
	}
}
