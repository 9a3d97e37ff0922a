using UnityEngine;

/// <summary>
/// The player's experience, level and gold, kept in PlayerPrefs. The level follows from experience,
/// one level per XpPerLevel, and counts from 0.
/// </summary>
public static class AchievementsManager
{
    public const int XpPerLevel = 1000;

    /// <summary>Raised once for each level gained, with that level.</summary>
    public static event System.Action<int> OnLevelUp;

    public static int CurrentXP { get { return PlayerPrefs.GetInt("AchievementsXP"); } }
    public static int CurrentLvl { get { return CurrentXP / XpPerLevel; } }
    public static int CurrentGold { get { return PlayerPrefs.GetInt("AchievementsGold"); } }

    public static void AddXP(int count)
    {
        int level = CurrentLvl;
        PlayerPrefs.SetInt("AchievementsXP", CurrentXP + count);
        PlayerPrefs.Save();
        while (level < CurrentLvl)
        {
            level++;
            if (OnLevelUp != null) OnLevelUp(level);
        }
    }

    /// <summary>A negative count takes gold.</summary>
    public static void AddGold(int count)
    {
        PlayerPrefs.SetInt("AchievementsGold", CurrentGold + count);
        PlayerPrefs.Save();
    }

    public static void RemoveGold(int count)
    {
        AddGold(-count);
    }
}
