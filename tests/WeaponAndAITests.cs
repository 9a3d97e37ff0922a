/*
 * Tests melee strikes and the AICharacter's combat and wandering with characters built by
 * SceneTest. Helpers read the held weapon, current health and AI component. Gunman also loads each
 * given weapon with the same bullet count. Most tests start an attack with AICharacter.Attack and
 * step time. They then check the weapon chosen, damage dealt, bullets spent, run speed, the fight
 * stance, the return to walking once the target is lost, and where a wanderer may put its follow
 * point.
 */
using System.Linq;
using CharacterAIBehaviour.Neutral;
using CharacterAIBehaviour.OnFixedUpdate;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class WeaponAndAITests : SceneTest
{
    static Weapon.WeaponID Held(GTAThirdPersonCharacter character) { return character.currentWeapon.weaponID; }
    static float Health(GTAThirdPersonCharacter character) { return character.GetComponent<CharLife>().CurrentHealth; }
    static AICharacter AI(GTAThirdPersonCharacter character) { return character.GetComponent<AICharacter>(); }

    [Fact]
    public void AMeleeStrikeHurtsAndPushesWhatIsAheadAndAlwaysCostsStamina()
    {
        GTAThirdPersonCharacter owner = Character("Owner", Vector3.zero, false);
        // The target stands 1.2 units ahead along z, which the unrotated owner faces.
        GTAThirdPersonCharacter target = Character("Target", new Vector3(0, 0, 1.2f), false);
        owner.strangthParam = 2;
        Host.Step();
        owner.currentWeapon.SingleAttack(owner.strangthParam);
        // With strength 2 the bare-handed strike takes health from 100 to 80 and stamina from 1 to
        // 0.9, and it pushes the target forward along z.
        Assert.Equal(80f, Health(target));
        Assert.Equal(0.9f, owner.staminaParam, 4);
        Assert.True(target.GetComponent<Rigidbody>().velocity.z > 0);

        // Turned 180 degrees the owner misses, yet stamina still drops to 0.8.
        owner.transform.eulerAngles = new Vector3(0, 180, 0);
        owner.currentWeapon.SingleAttack(owner.strangthParam);
        Assert.Equal(80f, Health(target));
        Assert.Equal(0.8f, owner.staminaParam, 4);
    }

    GTAThirdPersonCharacter Gunman(int bullets, params Weapon.WeaponID[] weapons)
    {
        GTAThirdPersonCharacter enemy = Character("Enemy", Vector3.zero, true, weapons);
        foreach (Weapon.WeaponID id in weapons) enemy.GetComponent<Inventory>().AddBullets(id, bullets);
        return enemy;
    }

    [Fact]
    public void AnEnemyTakesTheAutomaticFiresAtTheSpineThenWaitsFiveSeconds()
    {
        GTAThirdPersonCharacter enemy = Gunman(10, Weapon.WeaponID.pistol, Weapon.WeaponID.automatic);
        GTAThirdPersonCharacter target = Character("Target", new Vector3(0, 0, 10), false);
        target.GetComponent<Collider>().size = new Vector3(5, 2, 5);   // the aim scatters up to 2 units
        Host.Step();
        AI(enemy).Attack(target.transform);
        Host.Step();
        // Given a pistol and the automatic, the enemy holds the automatic, and one shot costs 10
        // health and one bullet.
        Assert.Equal(Weapon.WeaponID.automatic, Held(enemy));
        Assert.Equal((90f, 9), (Health(target), enemy.GetComponent<Inventory>().BulletsCount(Weapon.WeaponID.automatic)));
        // No second shot lands within 4.5 seconds, and one has landed by 5.5.
        Seconds(4.5f);
        Assert.Equal(90f, Health(target));
        Seconds(1);
        Assert.Equal(80f, Health(target));
    }

    [Fact]
    public void OutOfRangeAnEnemyRunsWithoutFiring()
    {
        GTAThirdPersonCharacter enemy = Gunman(10, Weapon.WeaponID.pistol);
        GTAThirdPersonCharacter target = Character("Target", new Vector3(0, 0, 40), false);
        Host.Step();
        AI(enemy).Attack(target.transform);
        Seconds(1);
        // At 40 units the enemy runs without firing, about 3 units forward after one second.
        Assert.Equal((100f, 10, AI(enemy).runSpeed), (Health(target), enemy.GetComponent<Inventory>().BulletsCount(Weapon.WeaponID.pistol), AI(enemy).CurrentSpeed));
        Assert.Equal(3, enemy.transform.position.z, 1);
    }

    [Theory]
    [InlineData(Weapon.WeaponID.knife)]
    [InlineData(Weapon.WeaponID.noWeapon)]
    public void WithNoBulletsAnEnemyFallsBackToTheKnifeOrBareHands(Weapon.WeaponID melee)
    {
        GTAThirdPersonCharacter enemy = Gunman(0, Weapon.WeaponID.pistol, melee);
        GTAThirdPersonCharacter target = Character("Target", new Vector3(0, 0, 5), false);
        Host.Step();
        // Holding a pistol with no bullets, the enemy switches to its melee option on the next
        // frame.
        enemy.TakeWeapon(Weapon.WeaponID.pistol);
        AI(enemy).Attack(target.transform);
        Host.Step();
        Assert.Equal(melee, Held(enemy));
    }

    [Theory]
    [InlineData(1f, 90f)]
    [InlineData(0.05f, 100f)]
    public void AnEnemyStrikesWithinReachWhenItHasStamina(float stamina, float health)
    {
        GTAThirdPersonCharacter enemy = Character("Enemy", Vector3.zero, true, Weapon.WeaponID.knife);
        GTAThirdPersonCharacter target = Character("Target", new Vector3(0, 0, 1.1f), false);
        Host.Step();
        enemy.staminaParam = stamina;
        AI(enemy).Attack(target.transform);
        Seconds(1);
        Assert.Equal((Weapon.WeaponID.knife, health), (Held(enemy), Health(target)));
    }

    [Fact]
    public void OnlyAFewEnemiesStrikeThePlayerAndTheOthersHoldTheStance()
    {
        GTAThirdPersonCharacter player = Character("Player", Vector3.zero, false);
        player.gameObject.tag = "Player";
        GTAThirdPersonCharacter[] enemies = new[] { new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 0, 1) }
            .Select(p => Character("Enemy", p, true)).ToArray();
        Host.Step();
        foreach (GTAThirdPersonCharacter enemy in enemies) AI(enemy).Attack(player.transform);
        // After three seconds the three adjacent attackers have taken 20 health in all, and only
        // the third shows the fight stance.
        Seconds(3);
        Assert.Equal(80f, Health(player));
        Assert.Equal(new[] { false, false, true }, enemies.Select(e => e.GetComponent<Animator>().GetBool("SwitchToFight")));

        enemies[0].GetComponent<CharLife>().TakeDamage(1000, null, 0);
        Seconds(0.5f);
        // With the first enemy dead, another strike lands within half a second.
        Assert.Equal(70f, Health(player));

        // Ten units behind the origin, the two survivors drop the stance and run.
        player.transform.position = new Vector3(0, 0, -10);
        Host.Step();
        Assert.All(enemies.Skip(1), e => Assert.Equal((false, AI(e).runSpeed), (e.GetComponent<Animator>().GetBool("SwitchToFight"), AI(e).CurrentSpeed)));
    }

    [Theory]
    [InlineData("dies")]
    [InlineData("goes inactive")]
    [InlineData("is destroyed")]
    public void WhenTheTargetIsLostTheEnemyReturnsToItsStateASecondLater(string lost)
    {
        GTAThirdPersonCharacter enemy = Gunman(10, Weapon.WeaponID.pistol);
        GTAThirdPersonCharacter target = Character("Target", new Vector3(0, 0, 5), false);
        Object.Destroy(target.transform.Find("Spine").gameObject);
        Host.Step();
        AI(enemy).Attack(target.transform);
        Host.Step();
        Assert.Equal(Weapon.WeaponID.pistol, Held(enemy));
        if (lost == "dies") target.GetComponent<CharLife>().TakeDamage(1000, null, 0);
        if (lost == "goes inactive") target.gameObject.SetActive(false);
        if (lost == "is destroyed") Object.Destroy(target.gameObject);
        // The attack state holds for 0.9 seconds after the loss and gives way to walking, with
        // bare hands, by 1.1.
        Seconds(0.9f);
        Assert.IsType<AttackStateAIBehaviour>(AI(enemy).CurrentState);
        Seconds(0.2f);
        Assert.IsType<WalkAIBehaviour>(AI(enemy).CurrentState);
        Assert.Equal(Weapon.WeaponID.noWeapon, Held(enemy));
    }

    [Fact]
    public void AWanderingCharacterWalksOnlyToOpenTerrain()
    {
        // The ground is named Terrain, 100 by 100 with its top at y = 0, and the wanderer is
        // expected to pick a point 10 units away on that surface.
        Collider ground = Add<Collider>("Terrain", new Vector3(0, -0.5f, 0));
        ground.size = new Vector3(100, 1, 100);
        AICharacter walker = AI(Character("Walker", Vector3.zero, true));
        Host.Step();
        Assert.Equal(10, Vector3.Distance(walker.FollowPoint, Vector3.zero), 3);
        Assert.Equal(0, walker.FollowPoint.y, 3);

        // Renamed Ground, the same collider gets no new point, so the follow point stays where the
        // walker stands.
        ground.name = "Ground";
        walker.FollowPoint = walker.transform.position;
        Host.Step();
        Assert.Equal(walker.transform.position, walker.FollowPoint);

        ground.name = "Terrain";
        foreach (float side in new[] { -5f, 5f })
        {
            // Walls on all four sides, 5 units away, also leave the follow point where the walker
            // stands.
            Add<Collider>("Wall", walker.transform.position + new Vector3(side, 0, 0)).size = new Vector3(1, 4, 12);
            Add<Collider>("Wall", walker.transform.position + new Vector3(0, 0, side)).size = new Vector3(12, 4, 1);
        }
        Host.Step();
        Assert.Equal(walker.transform.position, walker.FollowPoint);
    }
}
