using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class HudTests : SceneTest
{
    [Fact]
    public void TheWeaponButtonFollowsTheWeaponsThePlayerCanUse()
    {
        // Each run starts from a new install, so the hero owns only what this test adds.
        CharParameters_Kostil hero = Program.BuildPlayer();
        CharInventory inventory = hero.GetComponent<CharInventory>();
        // Bare hands sit beside the pistol, so the hero has something to fall back to when the
        // pistol runs dry.
        Add<MeeleeWeapon>("Hands", Vector3.zero, hero.transform);
        Add<RangedWeapon>("Pistol", Vector3.zero, hero.transform).weaponID = Weapon.WeaponID.pistol;
        inventory.AddBullets(Weapon.WeaponID.pistol, 5);
        GameObject button = new GameObject("WeaponBtn");
        button.AddComponent<HideWeaponBtn>();
        // One step lets the button's own setup run before the hero draws the pistol.
        Host.Step();
        hero.tpc.TakeWeapon(Weapon.WeaponID.pistol);
        // The 0.8 s waits give the button time to catch up with the inventory; each assert below
        // is made only after one.
        Seconds(0.8f);
        Assert.True(button.activeSelf);

        // Taking away all 5 bullets hides the button and makes the hero drop back to bare hands.
        inventory.AddBullets(Weapon.WeaponID.pistol, -5);
        Seconds(0.8f);
        Assert.False(button.activeSelf);
        Assert.Equal(Weapon.WeaponID.noWeapon, hero.tpc.currentWeapon.weaponID);

        // The pistol is added to the inventory again before its bullets so that the button comes
        // back.
        inventory.AddWeapon(Weapon.WeaponID.pistol);
        inventory.AddBullets(Weapon.WeaponID.pistol, 5);
        Seconds(0.8f);
        Assert.True(button.activeSelf);
    }

    /// <summary>
    /// A knife shows the button with no bullets, and so do molotovs with no weapon held. A gun
    /// shows it only when loaded, as the rocketgun pair shows with 3 bullets and with 0.
    /// </summary>
    [Theory]
    [InlineData(Weapon.WeaponID.knife, 0, true)]
    [InlineData(Weapon.WeaponID.noWeapon, 3, true)]
    [InlineData(Weapon.WeaponID.automatic, 3, true)]
    [InlineData(Weapon.WeaponID.shotgun, 3, true)]
    [InlineData(Weapon.WeaponID.rocketgun, 3, true)]
    [InlineData(Weapon.WeaponID.rocketgun, 0, false)]
    public void TheWeaponButtonShowsForAKnifeMolotovsOrALoadedGun(Weapon.WeaponID owned, int bullets, bool shown)
    {
        CharInventory inventory = Program.BuildPlayer().GetComponent<CharInventory>();
        inventory.AddWeapon(owned);
        // With no weapon the bullets go to molotovs, which the noWeapon case counts as usable.
        inventory.AddBullets(owned == Weapon.WeaponID.noWeapon ? Weapon.WeaponID.molotov : owned, bullets);
        GameObject button = new GameObject("WeaponBtn");
        button.AddComponent<HideWeaponBtn>();
        Seconds(0.8f);
        Assert.Equal(shown, button.activeSelf);
    }

    [Fact]
    public void CarAndPickUpButtonsShowOnlyNearby()
    {
        // The button fields are set while the HUD is inactive, before its components wake.
        GameObject ui = Inactive("HUD", typeof(GTAUIManager));
        ui.GetComponent<GTAUIManager>().carEnterBtn = new GameObject("CarEnter");
        ui.GetComponent<GTAUIManager>().pickUpObjectBtn = new GameObject("PickUp");
        ui.SetActive(true);
        GameObject player = Inactive("Player", typeof(GTAThirdPersonCharacter), typeof(CharPickingUpObject), typeof(CarDetecting));
        player.SetActive(true);
        // The car is 3 units away and the box 3 units ahead, so both buttons show. At 4 units
        // neither does.
        StayCar car = Add<StayCar>("Car", new Vector3(3, 0, 0));
        Rigidbody box = Add<Rigidbody>("Box", new Vector3(0, 0, 3));
        box.gameObject.AddComponent<PickableObject>();
        Host.Step();
        Assert.True(GTAUIManager.inst.IsCarEnterBtnActive && GTAUIManager.inst.IsPickUpObjectBtnActive);

        car.transform.position = new Vector3(4, 0, 0);
        // A box moving upward hides the pick-up button even though it is near.
        box.velocity = new Vector3(0, 1, 0);
        Host.Step();
        Assert.False(GTAUIManager.inst.IsCarEnterBtnActive || GTAUIManager.inst.IsPickUpObjectBtnActive);

        box.velocity = Vector3.zero;
        // Holding an object hides the pick-up button. Dropping it does not bring the button back
        // while the box is 4 units away.
        player.GetComponent<CharPickingUpObject>().PickedObject = new GameObject("Held");
        Host.Step();
        Assert.False(GTAUIManager.inst.IsPickUpObjectBtnActive);
        box.transform.position = new Vector3(0, 0, 4);
        player.GetComponent<CharPickingUpObject>().PickedObject = null;
        Host.Step();
        Assert.False(GTAUIManager.inst.IsPickUpObjectBtnActive);
    }

    /// <summary>The player facing +z, its body's Rigidbody the camera's target, and the camera.</summary>
    CameraFollowChar Camera(out GameObject player, bool withTarget = true)
    {
        // The player root has its own Rigidbody, so the camera's target has to be the child
        // Body's.
        player = Inactive("Player", typeof(GTAThirdPersonCharacter), typeof(CharPickingUpObject), typeof(GTAThirdPersonUserControl), typeof(Rigidbody));
        Rigidbody body = Add<Rigidbody>("Body", Vector3.zero, player.transform);
        player.SetActive(true);
        GameObject rig = Inactive("CameraRig", typeof(UnityEngine.Camera), typeof(CameraFollowChar));
        rig.GetComponent<CameraFollowChar>().target = withTarget ? body : null;
        rig.SetActive(true);
        return rig.GetComponent<CameraFollowChar>();
    }

    [Fact]
    public void TheCameraFollowsFromBehindAndComesInWhileAiming()
    {
        CameraFollowChar camera = Camera(out GameObject player);
        // Ten seconds lets the camera settle at rest: 0.5 right, 0.75 up and 2 behind the body.
        Seconds(10);
        Assert.True(Vector3.Distance(camera.transform.position, new Vector3(0.5f, 0.75f, -2)) < 0.05f);
        // The yaw is atan(0.5 / 7) ≈ 4.09° to the left, since the point is 7 units ahead of the
        // camera and 0.5 units to the side.
        Assert.Equal(360 - 4.09f, camera.transform.eulerAngles.y, 0);   // toward 5 units ahead of the body
        player.transform.eulerAngles = new Vector3(0, 90, 0);
        Seconds(10);
        // After turning to 90° the same offset is rotated, so behind means −x and the right side
        // means −z.
        Assert.True(Vector3.Distance(camera.transform.position, new Vector3(-2, 0.75f, -0.5f)) < 0.05f);

        TargetImage.IsAimModeOn = true;
        Seconds(10);
        // While aiming, the camera comes in, from 2 behind to between 0.5 and 0.7.
        Assert.InRange(camera.transform.position.x, -0.7f, -0.5f);

        TargetImage.IsAimModeOn = false;
        GameObject held = new GameObject("Crate");
        // A held crate of mass 825 pushes the camera out past 2.2 behind.
        held.AddComponent<Rigidbody>().mass = 825;
        player.GetComponent<CharPickingUpObject>().PickedObject = held;
        Seconds(10);
        Assert.InRange(camera.transform.position.x, -3, -2.2f);
    }

    [Fact]
    public void WithNoTargetTheCameraTakesTheControlledCharactersSecondBody()
    {
        CameraFollowChar camera = Camera(out GameObject player, withTarget: false);
        Host.Step();
        // The target taken is the Body's Rigidbody, not the one on the root.
        Assert.Equal(player.transform.Find("Body").GetComponent<Rigidbody>(), camera.target);
        // With the user control disabled, no target is picked up again.
        player.GetComponent<GTAThirdPersonUserControl>().enabled = false;
        camera.target = null;
        Host.Step();
        Assert.Null(camera.target);
    }

    [Fact]
    public void MouseYPitchesWithin50DegreesAndTheFieldOfViewComesBack()
    {
        CameraFollowChar camera = Camera(out GameObject player);
        // A pull of −100 is clamped to a 50° pitch, and +100 to 310°, which is −50°.
        CrossPlatformInputManager.SetAxis("Mouse Y", -100);
        Host.Step();
        Assert.Equal(50, camera.transform.eulerAngles.x, 2);
        CrossPlatformInputManager.SetAxis("Mouse Y", 100);
        Host.Step();
        // The axis is reset so that later steps don't keep pitching the camera.
        CrossPlatformInputManager.SetAxis("Mouse Y", 0);
        Assert.Equal(310, camera.transform.eulerAngles.x, 2);

        // Enabling the camera again brings the field of view back to 60.
        camera.GetComponent<UnityEngine.Camera>().fieldOfView = 30;
        camera.enabled = false;
        camera.enabled = true;
        Assert.Equal(60, camera.GetComponent<UnityEngine.Camera>().fieldOfView);
    }
}
