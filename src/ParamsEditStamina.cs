/*
 * Plus or minus button for the stamina stat. It moves the stat 0.1 per step from a floor of 1.0
 * and trades one upgrade point per step. Instances share the static step counter and count picks
 * the direction. Going up must pass the level table, the timer maximum and a gold confirm dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParamsEditStamina : MonoBehaviour
{
    private static int _currentCount;
    public int count = 1;
    void Start()
    {
        //Загружаем текущий параметр
        _currentCount = Mathf.RoundToInt((CharParameters_Kostil.inst.Max_stamina - 1) / 0.1f);
        //Добавляем событие на нажатие
        GetComponent<Button>().onClick.AddListener(Click);


    }

    void Click()
    {
        if (count == 1)
        {
            if (CharParameters_Kostil.inst.ExpirencePoints > 0)
            {
                // Both checks return true when they block the step and have already shown their
                // notice, so Click only returns.
                if (LimitSkillPointsOnLevelTable.CheckLevel(_currentCount + 1)) return;

                if (transform.parent.GetComponent<LimitSkillPointsOnTimer>().CheckMaxiMalSkillPoints(_currentCount + 1)) return;

                // The callback runs after the dialog closes, so the point and timer checks are
                // made again at that moment. Gold is charged only if the point count then changes.
                transform.parent.GetComponent<BuySkillPoint>().Buy(_currentCount + 1, () =>
                {

                    // Runs when the player accepts; on success, stamina rises by 0.1 and one point
                    // is spent.
                    if (CharParameters_Kostil.inst.ExpirencePoints > 0 && transform.parent.GetComponent<LimitSkillPointsOnTimer>().ActiveTimer(_currentCount + 1))
                    {
                        CharParameters_Kostil.inst.Max_stamina += (count / 10f);
                        CharParameters_Kostil.inst.ExpirencePoints -= count;

                        _currentCount++;
                    }

                }, null);

            }
            else
            {
                //Оправляем сообщение на экране
                UINotification.ShowNotification(null, XLocalization.Get("idNoSkillPoints"), 3, true, null, UINotificationParameters.TopSmall);
            }
        }
        else if (count == -1)
        {

            // Going down is allowed only above 1.0 and while the current points are below exp_zapas.
            if (_currentCount > 0 && TextCurExpPoints.exp_zapas - CharParameters_Kostil.inst.ExpirencePoints > 0) //Позиция нуля  
            {
                // On false, such as a step past the timer maximum, the stat and points stay as
                // they are.
                if (transform.parent.GetComponent<LimitSkillPointsOnTimer>().ActiveTimer(_currentCount - 1))
                {
                    CharParameters_Kostil.inst.Max_stamina += (count / 10f);
                    CharParameters_Kostil.inst.ExpirencePoints -= count;

                    _currentCount--;
                }
            }
        }
    }


    /// <summary>
    /// The refund comes from the stamina value, not from _currentCount: Max_stamina 1.2 gives 2
    /// points back.
    /// </summary>
    public static void Reset()
    {
        _currentCount = 0;
        int currentSkillPoint = Mathf.RoundToInt((CharParameters_Kostil.inst.Max_stamina - 1) / 0.1f);

        CharParameters_Kostil.inst.Max_stamina = 1;
        CharParameters_Kostil.inst.ExpirencePoints += currentSkillPoint;
    }
}
