/*
 * Tests shop and consumable buttons against a player built by Program.BuildPlayer. Each shop
 * button is a ShopBuyKnife on an inactive object with an Image and a Button. It gets a goods name
 * and a price before it wakes, then one step runs. Clicks go through the Button, and the tests
 * compare gold, inventory contents, whether the button's image or Button stays enabled, and the
 * events recorded by MediatorUnityAnalytics. Other tests cover aid kits, energy drinks, a rewarded
 * ad, the exit dialog and the lottery web page.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    CharParameters_Kostil hero;

    public ShopTests() { hero = Program.BuildPlayer(); }

    /// <summary>
    /// The component is looked up on every read, so after the hero is rebuilt this follows the new
    /// one.
    /// </summary>
    CharInventory Inventory { get { return hero.GetComponent<CharInventory>(); } }

    ShopBuyKnife Shop(string tovarName, int price)
    {
        GameObject button = Inactive(tovarName, typeof(Image), typeof(Button), typeof(ShopBuyKnife));
        button.GetComponent<ShopBuyKnife>().tovarName = tovarName;
        button.GetComponent<ShopBuyKnife>().price = price;
        button.SetActive(true);
        Host.Step();
        return button.GetComponent<ShopBuyKnife>();
    }

    [Fact]
    public void AWeaponIsBoughtOnceAndStaysOwnedAfterARestart()
    {
        hero.Money = 250;
        ShopBuyKnife knife = Shop("knife", 100);
        // Events are counted from this point, so anything sent while the scene was built is
        // ignored.
        int sent = MediatorUnityAnalytics.Events.Count;
        Click(knife);
        Click(knife);
        // 250 - 100 = 150, so only the first click charges, yet both clicks are expected to log a
        // BuyItem event.
        Assert.Equal((150, true, false), (hero.Money, Inventory.HasWeapon(Weapon.WeaponID.knife), knife.GetComponent<Image>().enabled));
        Assert.Equal(new[] { "BuyItem knife", "BuyItem knife" }, MediatorUnityAnalytics.Events.GetRange(sent, 2));

        // Restart does not delete preferences, so the knife that is still owned afterwards must
        // come from saved state.
        Restart();
        hero = Program.BuildPlayer();
        knife = Shop("knife", 100);
        Assert.Equal((150, true, false), (hero.Money, Inventory.HasWeapon(Weapon.WeaponID.knife), knife.GetComponent<Button>().enabled));
    }

    [Theory]
    [InlineData("gun", Weapon.WeaponID.pistol)]
    [InlineData("shotgun", Weapon.WeaponID.shotgun)]
    [InlineData("ak47", Weapon.WeaponID.automatic)]
    [InlineData("rpg", Weapon.WeaponID.rocketgun)]
    public void EachWeaponHasItsButton(string tovarName, Weapon.WeaponID weapon)
    {
        hero.Money = 500;
        ShopBuyKnife button = Shop(tovarName, 200);
        Click(button);
        // Turning the object off and on makes the button check again on enable, and it is expected
        // to disable itself for an owned weapon.
        button.gameObject.SetActive(false);
        button.gameObject.SetActive(true);
        Assert.Equal((300, true, false), (hero.Money, Inventory.HasWeapon(weapon), button.GetComponent<Button>().enabled));
    }

    [Theory]
    [InlineData("ammo_gun_10", Weapon.WeaponID.pistol, 20)]
    [InlineData("ammo_shotgun_10", Weapon.WeaponID.shotgun, 20)]
    [InlineData("ammo_ak47_10", Weapon.WeaponID.automatic, 20)]
    [InlineData("ammo_rpg_rocket", Weapon.WeaponID.rocketgun, 2)]
    [InlineData("aid", Weapon.WeaponID.noWeapon, 0)]
    [InlineData("energetic", Weapon.WeaponID.noWeapon, 0)]
    public void SuppliesAreBoughtAsOftenAsGoldAllows(string tovarName, Weapon.WeaponID weapon, int bullets)
    {
        hero.Money = 250;
        ShopBuyKnife button = Shop(tovarName, 100);
        int sent = MediatorUnityAnalytics.Events.Count;
        // With 250 gold at price 100, two purchases leave 50 and the third is refused. Three
        // events are still counted. Two purchases give 20 rounds of a ten-round pack, two rockets,
        // or two aid kits or energy drinks.
        for (int i = 0; i < 3; i++) Click(button);
        Assert.Equal((50, bullets, false, 3), (hero.Money, Inventory.BulletsCount(weapon), button.GetComponent<Image>().enabled, MediatorUnityAnalytics.Events.Count - sent));
        Assert.Equal(tovarName == "aid" ? 2 : 0, Inventory.AidKit);
        Assert.Equal(tovarName == "energetic" ? 2 : 0, Inventory.EnergyDrink);
    }

    [Fact]
    public void ArmourIsFilledTo100OnlyBelowIt()
    {
        hero.Money = 500;
        // From 40 armour one purchase fills to 100 for 100 gold, leaving 400, and the button is
        // then disabled.
        Inventory.Armor = 40;
        ShopBuyKnife armour = Shop("ammo_armor", 100);
        Click(armour);
        armour.gameObject.SetActive(false);
        armour.gameObject.SetActive(true);
        Assert.Equal((400, 100, false), (hero.Money, Inventory.Armor, armour.GetComponent<Button>().enabled));
    }

    [Fact]
    public void AnAidKitRestoresHealthOnlyBelowTheMaximum()
    {
        Inventory.AidKit = 2;
        UseAid aid = Add<UseAid>("Aid", Vector3.zero);
        aid.gameObject.AddComponent<Button>();
        Host.Step();
        Click(aid);
        // At full health the click keeps both kits; after 40 damage one kit brings health back to
        // 100.
        Assert.Equal(2, Inventory.AidKit);
        hero.clf.TakeDamage(40, null, 0);
        Click(aid);
        Assert.Equal((1, 100f), (Inventory.AidKit, hero.clf.CurrentHealth));
    }

    [Fact]
    public void AnEnergyDrinkFillsStaminaOnlyBelowTheMaximum()
    {
        Inventory.EnergyDrink = 2;
        UseEnergetic drink = Add<UseEnergetic>("Drink", Vector3.zero);
        drink.gameObject.AddComponent<Button>();
        Host.Step();
        Click(drink);
        // Full stamina keeps both drinks; from 0.2 one drink raises stamina to 1.
        Assert.Equal(2, Inventory.EnergyDrink);
        hero.tpc.staminaParam = 0.2f;
        Click(drink);
        Assert.Equal((1, 1f), (Inventory.EnergyDrink, hero.tpc.staminaParam));
    }

    [Fact]
    public void ARewardedAdGives1000GoldAndClosesThePopup()
    {
        GameObject popup = new GameObject("Popup");
        // The ad button is a child of the popup, and the click is expected to add 1000 gold and
        // deactivate that parent.
        ShowAdsByBtn ad = Add<ShowAdsByBtn>("Watch", Vector3.zero, popup.transform);
        ad.gameObject.AddComponent<Button>();
        Host.Step();
        Click(ad);
        Assert.Equal((1000, false), (hero.Money, popup.activeSelf));
    }

    [Fact]
    public void TheExitDialogQuitsOnlyAfterYesAndItsAd()
    {
        // All four parts are wired while the dialog is inactive, so they exist when MExit wakes.
        GameObject dialog = Inactive("Exit", typeof(MExit));
        MExit exit = dialog.GetComponent<MExit>();
        exit.accessBtn = Add<MButton>("Yes", Vector3.zero, dialog.transform);
        exit.cancelBtn = Add<MButton>("Cancel", Vector3.zero, dialog.transform);
        exit.text = Add<MLabel>("Label", Vector3.zero, dialog.transform);
        exit.back = Add<MSprite>("Back", Vector3.zero, dialog.transform).gameObject;
        dialog.SetActive(true);
        Host.Step();
        Assert.Equal(("Are you sure?", 0.5f), (exit.text.text, exit.back.GetComponent<MSprite>().alpha));

        int quits = 0;
        Action quit = () => quits++;
        // The lambda counts how often Application.quitting fires, which shows whether a quit was
        // requested.
        Application.quitting += quit;
        exit.cancelBtn.Click();
        Assert.Equal((false, 0), (dialog.activeSelf, quits));
        exit.accessBtn.Click();
        Application.quitting -= quit;
        // Cancel only hides the dialog. Yes is expected to request the exit ad and raise exactly
        // one quit.
        Assert.Equal((true, 1), (AdsManager.Instance.exitAds, quits));
    }

    [Fact]
    public void TheLotteryPageFitsAboveTheBannerAndGoesBackToTheMenu()
    {
        GameObject page = Inactive("Lottery", typeof(WebViewObject), typeof(SOLDEDEXWebView));
        page.GetComponent<SOLDEDEXWebView>().wvo = page.GetComponent<WebViewObject>();
        page.SetActive(true);
        Host.Step();
        WebViewObject view = page.GetComponent<WebViewObject>();
        // The expected insets leave 112 units at the bottom, against 70 at the top.
        Assert.Equal((12, 70, 12, 112, true), (view.left, view.top, view.right, view.bottom, view.visible));
        Assert.EndsWith("app_key=com.example.game&self_url=http://localhost/app", view.url);
        page.GetComponent<SOLDEDEXWebView>().reload();
        // The reload call counts as a second load after the one on waking.
        Assert.Equal(2, view.loads);
        page.GetComponent<SOLDEDEXWebView>().BackButton_OnClick();
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
