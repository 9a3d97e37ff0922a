/*
 * Locks skill steps 2, 5, 7 and 10 behind levels 3, 5, 10 and 18. CheckLevel returns true when a
 * step is blocked, and it shows a notice naming the level needed.
 */
using UnityEngine;

public static class LimitSkillPointsOnLevelTable
{
    public static bool CheckLevel(int skillPoint)
    {
        // Adds one to CurrentLvl: with CurrentLvl 2, step 2 passes (3 >= 3), and with CurrentLvl 1
        // it is blocked.
        int currentLevel = AchievementsManager.CurrentLvl + 1;

        if (skillPoint == 2)
        {
            if (currentLevel >= 3) return false;

            ShowUIMessage(3);

            return true;
        }

        if (skillPoint == 5)
        {
            if (currentLevel >= 5) return false;

            ShowUIMessage(5);

            return true;
        }

        if (skillPoint == 7)
        {
            if (currentLevel >= 10) return false;

            ShowUIMessage(10);

            return true;
        }

        if (skillPoint == 10)
        {
            if (currentLevel >= 18) return false;

            ShowUIMessage(18);

            return true;
        }

        // Any other step is never blocked here.
        return false;
    }


    private static void ShowUIMessage(int level)
    {
        var text = XLocalization.Get(idMessage);

        var message = text.Replace("X", level.ToString());

        UINotification.ShowNotification(null, message, 3, true, null, UINotificationParameters.TopSmall);
    }

    private const string idMessage = "idSkillpointsLevelLimit";
}
