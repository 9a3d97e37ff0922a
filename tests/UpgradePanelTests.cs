/*
 * Exercises one row of the upgrade panel, built by Program.BuildRow for a ParamsEdit type through
 * a setter for its count. A TextCurExpPoints counter and a freshly built player are created
 * alongside it. The Plus helper clicks the row's plus button and answers the price dialog if one
 * opened. The tests then check points, gold, the hero's maxima, the row's buttons and cooldown
 * text, and the notices for refusals. The first health step is expected to cost 306 gold and start
 * a five-second cooldown. Point ten costs 4320 and has no cooldown.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class UpgradePanelTests : SceneTest
{
    CharParameters_Kostil hero;
    GameObject row;

    static readonly Action<ParamsEditHealth, int> Health = (edit, count) => edit.count = count;

    /// <summary>The player, the panel's point count and a row, as the panel opens.</summary>
    void Open<T>(Action<T, int> setCount, int points = 1, int gold = 1000, int steps = 0) where T : Component
    {
        hero = Program.BuildPlayer();
        // Each step adds 0.1 to Max_health as a past purchase would. Nine steps give 1.9, and
        // health's maximum is reached at ten.
        for (int i = 0; i < steps; i++) hero.Max_health += 0.1f;
        hero.ExpirencePoints = points;
        hero.Money = gold;
        new GameObject("Points").AddComponent<TextCurExpPoints>();
        row = Program.BuildRow(typeof(T).Name, setCount);
        // One step lets the row and the points counter wake before the test clicks.
        Host.Step();
    }

    bool Shown(string part) { return row.transform.Find(part).gameObject.activeSelf; }
    static DialogWindow Dialog() { return UnityEngine.Object.FindObjectsOfType<DialogWindow>().FirstOrDefault(); }

    /// <summary>Clicks plus, then accept or discard if a dialog opened; tells whether one did.</summary>
    bool Plus(bool accept = true)
    {
        Click(row.transform.Find("ButtonPlus"));
        DialogWindow dialog = Dialog();
        // Unity's bool conversion gives false for a missing or destroyed dialog.
        bool shown = dialog;
        if (shown) Click(accept ? dialog.acceptButton : dialog.discardButton);
        // The extra frame lets work started by the click settle before the caller checks.
        Host.Step();
        return shown;
    }

    [Fact]
    public void HealthIsBoughtThroughThePriceDialogThenCoolsDown()
    {
        Open(Health);
        Assert.True(Plus(accept: false));
        Assert.Equal((1000, 1, 1f, true), (hero.Money, hero.ExpirencePoints, hero.Max_health, Shown("ButtonPlus")));
        // A canvas at sort order 5 is placed first, so the dialog's expected 6 shows that the
        // dialog sorts one above it.
        new GameObject("Hud").AddComponent<Canvas>().sortingOrder = 5;
        Click(row.transform.Find("ButtonPlus"));
        Assert.Equal("Upgrade for 306 gold?", Dialog().text.text);
        Assert.Equal(6, Dialog().GetComponent<Canvas>().sortingOrder);
        Click(Dialog().acceptButton);
        Host.Step();

        Assert.Null(Dialog());
        // 1000 - 306 = 694 gold, the single point is spent, and health's maximum and current value
        // both rise from 100 to 110.
        Assert.Equal((694, 0, 1.1f, 110f, 110f), (hero.Money, hero.ExpirencePoints, hero.Max_health, hero.clf.MaxHealth, hero.clf.CurrentHealth));
        Assert.False(Shown("ButtonPlus") || Shown("ButtonMinus"));
        Assert.Equal("00 : 05", row.transform.Find("TextTime").GetComponent<Text>().text);
        // The cooldown reads five seconds, so after 5.2 both buttons return and the timer text
        // hides.
        Seconds(5.2f);
        Assert.True(Shown("ButtonPlus") && Shown("ButtonMinus") && !Shown("TextTime"));
    }

    [Fact]
    public void SpeedUpgradeSpeedsUpTheAnimation()
    {
        Open<ParamsEditSpeed>((edit, count) => edit._count = count);
        Plus();
        Assert.Equal(1.1f, hero.Max_speed);
        // Max_speed 1.1 gives 1 + sqrt(0.05). The later speed of 5 gives 1 + sqrt(2), and both fit
        // 1 + sqrt((speed - 1) / 2).
        Assert.Equal(1 + Mathf.Sqrt(0.05f), hero.GetComponent<UnityStandardAssets.Characters.ThirdPerson.GTAThirdPersonCharacter>().m_AnimSpeedMultiplier, 5);
        Assert.Equal(694, hero.Money);
    }

    [Fact]
    public void StaminaUpgradeRaisesStaminaAndItsMaximum()
    {
        Open<ParamsEditStamina>((edit, count) => edit.count = count);
        Plus();
        Assert.Equal((1.1f, 1.1f, 1.1f, 0), (hero.Max_stamina, hero.tpc.staminaParam, hero.tpc.staminaMaxParam, hero.ExpirencePoints));
    }

    [Theory]
    [InlineData(0, 1000, 0, false, "No upgrade points left")]
    [InlineData(1, 1000, 1, false, "This upgrade opens at level 3")]
    [InlineData(1, 100, 0, true, "Not enough gold")]
    [InlineData(1, 9000, 10, false, "This skill is at its maximum")]
    public void RefusalsShowANoticeAndSpendNothing(int points, int gold, int steps, bool dialogShown, string notice)
    {
        Open(Health, points, gold, steps);
        Assert.Equal(dialogShown, Plus());
        Assert.Equal(notice, Notice());
        Assert.Equal((points, gold), (hero.ExpirencePoints, hero.Money));
        Assert.Equal(1 + steps / 10f, hero.Max_health, 4);
    }

    [Theory]
    [InlineData(1, 1999, false)]
    [InlineData(1, 2000, true)]
    [InlineData(4, 3999, false)]
    [InlineData(4, 4000, true)]
    [InlineData(6, 8999, false)]
    [InlineData(6, 9000, true)]
    [InlineData(9, 16999, false)]
    [InlineData(9, 17000, true)]
    public void LockedPointsOpenAtTheirLevel(int steps, int xp, bool open)
    {
        Open(Health, 1, 9000, steps);
        hero.AddExp(xp);
        Click(row.transform.Find("ButtonPlus"));
        Assert.Equal(open, (bool)Dialog());
    }

    [Fact]
    public void PointTenAppliesWithNoCooldown()
    {
        Open(Health, 1, 9000, 9);
        hero.AddExp(17000);
        Click(row.transform.Find("ButtonPlus"));
        // The first click's dialog is answered through Plus and the next is accepted directly.
        // Health still rises once, from 1.9 to 2.0, and gold drops by one price of 4320.
        Plus();
        Click(Dialog().acceptButton);
        Assert.Equal(2f, hero.Max_health, 4);
        Assert.Equal(9000 - 4320, hero.Money);
        Assert.True(Shown("ButtonPlus"));
    }

    [Fact]
    public void MinusTakesBackOnlyPointsSpentSinceThePanelOpened()
    {
        Open(Health);
        hero.ExpirencePoints = 0;
        Click(row.transform.Find("ButtonMinus"));
        // With no points and nothing bought since opening, minus leaves health at 1.
        Assert.Equal(1f, hero.Max_health);
        hero.ExpirencePoints = 1;
        Plus();
        // The cooldown timer is ended early so the minus button reappears.
        UnityEngine.Object.FindObjectsOfType<TimerCounterInGame>()[0].DeactiveTimer();
        Assert.True(Shown("ButtonMinus"));
        Click(row.transform.Find("ButtonMinus"));
        Assert.Equal(1, hero.ExpirencePoints);
        Assert.Equal(1f, hero.Max_health, 4);

        Restart();
        Open(Health, 1, 1000, 1);
        Click(row.transform.Find("ButtonMinus"));
        // A step made before the panel opened cannot be taken back, so health stays at 1.1.
        Assert.Equal(1.1f, hero.Max_health);
    }

    [Fact]
    public void ResetReturnsEveryStepAsAPoint()
    {
        Open(Health, 0);
        // 1.3 is three steps above 1 on each of the three skills, so resetting all three returns 9
        // points.
        hero.Max_health = hero.Max_speed = hero.Max_stamina = 1.3f;
        ParamsEditHealth.Reset();
        ParamsEditSpeed.Reset();
        ParamsEditStamina.Reset();
        Assert.Equal((9, 1f, 1f, 1f), (hero.ExpirencePoints, hero.Max_health, hero.Max_speed, hero.Max_stamina));
    }

    [Fact]
    public void ACooldownOutlivesARestart()
    {
        Open(Health);
        Plus();
        Seconds(2.2f);
        Restart();
        Open(Health, 0);
        // The cooldown goes on across the restart: 2.2 of 5 seconds had passed, the timer shows
        // three left, the buttons are still hidden 2.5 seconds later (4.7 in all), and they return
        // one second after that.
        Assert.Equal("00 : 03", row.transform.Find("TextTime").GetComponent<Text>().text);
        Assert.False(Shown("ButtonPlus") || Shown("ButtonMinus"));
        Seconds(2.5f);
        Assert.False(Shown("ButtonPlus"));
        Seconds(1);
        Assert.True(Shown("ButtonPlus") && Shown("ButtonMinus"));
    }

    [Fact]
    public void HeroParametersArePushedSavedAndGrownByLevels()
    {
        Open(Health, 0, 500);
        float raised = 0;
        hero.onChangeMax_strangth.AddListener(value => raised = value);
        hero.Max_strangth = 2;
        Assert.Equal((2f, 2f), (hero.tpc.strangthParam, raised));
        hero.Money = 300;
        Assert.Equal(300, AchievementsManager.CurrentGold);
        // 2500 XP is expected to reach level 2 with 4 points.
        hero.AddExp(2500);
        Assert.Equal((2, 4), (AchievementsManager.CurrentLvl, hero.ExpirencePoints));
        // After the O key and one step, experience reads 3000 and points 6.
        Host.Press(KeyCode.O);
        Host.Step();
        Assert.Equal((3000, 6), (hero.Expirence, hero.ExpirencePoints));
        hero.Max_speed = 9;
        hero.Max_health = 0.5f;
        hero.Max_stamina = 2;
        CharParameters_Kostil old = hero;

        Restart();
        hero = Program.BuildPlayer();
        hero.AddExp(1000);
        // The saved values come back limited: speed 9 reads 5, health 0.5 reads 1, while strength
        // 2 and stamina 2 are kept. The new hero's points reach 8 after adding 1000 XP.
        Assert.Equal((6, 8, 5f, 2f, 1f, 2f), (old.ExpirencePoints, hero.ExpirencePoints, hero.Max_speed, hero.Max_strangth, hero.Max_health, hero.tpc.staminaMaxParam));
        Assert.Equal(1 + Mathf.Sqrt(2), hero.tpc.m_AnimSpeedMultiplier, 5);
        Assert.Equal(100f, hero.clf.CurrentHealth);
    }
}
