/*
 * Builds a fresh scene in which a BaseQuest is the current quest of a GTAQuestSystem, and a
 * collider tagged Player is moved to trigger quest steps. The item test puts two findable items
 * under a FindSeveralItemsJob and expects each visit by the player to remove one item. The last
 * visit completes the quest with success and clears the current quest. The fight tests build an
 * OptimusFightQuest on an ally, then check enemy spawning once the player comes near, enemy
 * targeting, the enemy count, completion, and removal of survivors three seconds after the quest
 * object is gone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class QuestTests : SceneTest
{
    BaseQuest quest;
    Collider player;

    public QuestTests()
    {
        quest = new GameObject("Quest").AddComponent<BaseQuest>();
        new GameObject("Quests").AddComponent<GTAQuestSystem>().CurrentQuest = quest;
        // At x = 150 the player is away from the items at x = 5 and 10 and from the ally at the
        // origin until a test moves it.
        player = Add<Collider>("Player", new Vector3(150, 0, 0));
        player.gameObject.tag = "Player";
    }

    [Fact]
    public void FindingEveryItemCompletesTheQuest()
    {
        FindSeveralItemsJob job = Add<FindSeveralItemsJob>("Job", Vector3.zero, quest.transform);
        foreach (float x in new[] { 5f, 10f })
        {
            Collider item = Add<Collider>("Item", new Vector3(x, 0, 0), job.transform);
            item.isTrigger = true;
            item.gameObject.AddComponent<FindableItem>();
        }
        // This untagged collider sits on the first item, so the count of 2 after the step shows
        // that a collider without the Player tag picks nothing up.
        Add<Collider>("Dog", new Vector3(5, 0, 0));
        Host.Step();
        Assert.Equal(2, job.GetComponentsInChildren<FindableItem>().Length);

        player.transform.position = new Vector3(5, 0, 0);
        Host.Step();
        Assert.Single(job.GetComponentsInChildren<FindableItem>());
        Assert.False(quest.completed);
        player.transform.position = new Vector3(10, 0, 0);
        Host.Step();
        Assert.True(quest.completed && quest.success);
        Assert.Null(GTAQuestSystem.inst.CurrentQuest);
    }

    /// <summary>An ally with its quest, two random thugs and one boss from NpcAsset.</summary>
    OptimusFightQuest FightQuest()
    {
        // The holder stays inactive until both entries are listed, so its components wake with the
        // thug and boss entries already present.
        GameObject assets = Inactive("NpcAsset", typeof(NpcAsset));
        foreach (string key in new[] { "thug", "boss" })
            assets.GetComponent<NpcAsset>().npcs.Add(new NpcAsset.Npc { keyName = key, npcType = key, prefab = Character(key, new Vector3(1000, 0, 1000), true).transform });
        assets.SetActive(true);
        GameObject ally = Character("Ally", Vector3.zero, true).gameObject;
        // The ally is deactivated before the quest is added so the private enemies list can be set
        // by reflection first. Two random thugs plus one keyed boss make the three enemies counted
        // below.
        ally.SetActive(false);
        OptimusFightQuest fight = ally.AddComponent<OptimusFightQuest>();
        typeof(OptimusFightQuest).GetField("enemies", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(fight, new List<EnemyItem>
        {
            new EnemyItem { count = 2, isRandom = true, npcType = "thug" },
            new EnemyItem { count = 1, keyName = "boss" },
        });
        ally.SetActive(true);
        Host.Step();
        return fight;
    }

    /// <summary>
    /// Only objects with a TargetArrowNPC are counted, so the ally and the prefab characters, built
    /// without one, are left out.
    /// </summary>
    static AICharacter[] Enemies() { return Object.FindObjectsOfType<TargetArrowNPC>().Select(a => a.GetComponent<AICharacter>()).ToArray(); }

    [Fact]
    public void KillingTheSpawnedEnemiesCompletesTheFightQuest()
    {
        OptimusFightQuest fight = FightQuest();
        Assert.Equal(Color.red, fight.GetComponent<IndicateObjOnMap>().Mark.color);
        Assert.Equal(3, fight.CountEnemes);
        Seconds(1);
        Assert.Empty(Enemies());

        // At x = 50, rather than 150, the player is close enough for the three enemies to spawn;
        // each follows a point within 7.1 units of the ally.
        player.transform.position = new Vector3(50, 0, 0);
        Seconds(1);
        AICharacter[] enemies = Enemies();
        Assert.Equal(new[] { "thug(Clone)", "thug(Clone)", "boss(Clone)" }, enemies.Select(e => e.name));
        Assert.All(enemies, e => Assert.Equal((JoinArrow.ColorArrow.RED, Color.red), (e.GetComponent<TargetArrowNPC>().type, e.GetComponent<IndicateObjOnMap>().Mark.color)));
        Assert.All(enemies, e => Assert.InRange(Vector3.Distance(e.FollowPoint, fight.transform.position), 0, 7.1f));
        Assert.Null(fight.GetComponent<IndicateObjOnMap>());
        Assert.Equal(3, fight.CountEnemes);

        player.transform.position = new Vector3(10, 0, 0);
        Seconds(1);
        Assert.All(enemies, e => Assert.Equal(fight.transform, e.AttackTarget));
        Assert.Contains(fight.GetComponent<AICharacter>().AttackTarget, enemies.Select(e => e.transform));

        // Killing one of the three drops CountEnemes from 3 to 2 within a frame.
        enemies[0].GetComponent<CharLife>().TakeDamage(1000, null, 0);
        Host.Step();
        Assert.Equal(2, fight.CountEnemes);
        foreach (AICharacter enemy in enemies.Skip(1)) enemy.GetComponent<CharLife>().TakeDamage(1000, null, 0);
        Seconds(2.5f);
        Assert.True(quest.completed && quest.success);
        Assert.False(fight);
    }

    [Fact]
    public void EnemiesStillAliveGoThreeSecondsAfterTheQuest()
    {
        OptimusFightQuest fight = FightQuest();
        player.transform.position = new Vector3(50, 0, 0);
        Seconds(1);
        // With the quest object destroyed, all three enemies are still counted after 2.9 seconds
        // and none remain after 3.1.
        Object.Destroy(fight.gameObject);
        Seconds(2.9f);
        Assert.Equal(3, Enemies().Length);
        Seconds(0.2f);
        Assert.Empty(Enemies());
    }
}
