// The host's part: builds the player and one row of the hero's upgrade panel as a scene would,
// steps frames and clicks plus, then accepts the price in the dialog.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public static class Program
{
    public static void Main()
    {
        PlayerPrefs.DeleteAll();   // a new install
        CharParameters_Kostil hero = BuildPlayer();
        GameObject row = BuildRow<ParamsEditHealth>("HealthRow", (edit, count) => edit.count = count);

        hero.ExpirencePoints = 1;
        hero.Money = 1000;
        Console.WriteLine("before: gold {0}, points {1}, max health {2}", hero.Money, hero.ExpirencePoints, hero.Max_health);

        Host.Step(5);
        row.transform.Find("ButtonPlus").GetComponent<Button>().Click();
        DialogWindow dialog = UnityEngine.Object.FindObjectsOfType<DialogWindow>()[0];
        Console.WriteLine("dialog: " + dialog.text.text);
        dialog.acceptButton.Click();
        Host.Step();

        Console.WriteLine("after: gold {0}, points {1}, max health {2}", hero.Money, hero.ExpirencePoints, hero.Max_health);
        Console.WriteLine("cooldown: " + row.transform.Find("TextTime").GetComponent<Text>().text);
    }

    public static CharParameters_Kostil BuildPlayer()
    {
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<GTAThirdPersonCharacter>();
        player.AddComponent<CharLife>();
        player.AddComponent<CharInventory>();
        return player.AddComponent<CharParameters_Kostil>();
    }

    /// <summary>A row of the upgrade panel; it wakes once built, as a loaded scene does.</summary>
    public static GameObject BuildRow<T>(string name, Action<T, int> setCount) where T : Component
    {
        var row = new GameObject(name);
        row.SetActive(false);
        foreach (string child in new[] { "ButtonPlus", "ButtonMinus", "TextTime" })
        {
            var part = new GameObject(child);
            part.transform.parent = row.transform;
            if (child == "TextTime")
            {
                part.AddComponent<Text>();
                continue;
            }
            part.AddComponent<Button>();
            setCount(part.AddComponent<T>(), child == "ButtonPlus" ? 1 : -1);
        }
        row.AddComponent<BuySkillPoint>();
        row.AddComponent<LimitSkillPointsOnTimer>();
        row.SetActive(true);
        return row;
    }
}
