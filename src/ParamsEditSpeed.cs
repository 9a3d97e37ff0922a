using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plus or minus button for max speed; _count is 1 for plus and -1 for minus, and one step is 0.1.
/// </summary>
public class ParamsEditSpeed : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance of this class, plus and minus alike.
    /// </summary>
    private static int _currentCount;
    [SerializeField]
    public int _count = 1;
    void Start()
    {
        // Converts the stored value to steps: 1.5 becomes 5 steps.
        _currentCount = Mathf.RoundToInt((CharParameters_Kostil.inst.Max_speed - 1) / 0.1f);
        //Добавляем событие на нажатие
        GetComponent<Button>().onClick.AddListener(Click);
    }

    private void Click()
    {
        //нажали на увеличения прокачки 
        if (_count == 1)
        {
            //Смотрим есть ли у нас очки для выполнения операции
            if (CharParameters_Kostil.inst.ExpirencePoints > 0)
            {
                // A true result from CheckLevel means the step is locked by level, and a message
                // has already been shown.
                if (LimitSkillPointsOnLevelTable.CheckLevel(_currentCount + 1)) return;


                // Past the maximum the click stops here, before any gold is asked for.
                if (transform.parent.GetComponent<LimitSkillPointsOnTimer>().CheckMaxiMalSkillPoints(_currentCount + 1)) return;//ЕСЛИ ПОШЛО БОЛЬШЕ ЧЕМ 10 ВЫДАЕТСЯ СООБЩЕНИЕ

                transform.parent.GetComponent<BuySkillPoint>().Buy(_currentCount + 1, () =>
                {

                    // Runs when the player accepts; if no point is left or the timer refuses, the
                    // speed and gold stay the same.
                    if (CharParameters_Kostil.inst.ExpirencePoints > 0 && transform.parent.GetComponent<LimitSkillPointsOnTimer>().ActiveTimer(_currentCount + 1))
                    {
                        CharParameters_Kostil.inst.Max_speed += (_count / 10f);//Попытываем максимальную скорость
                        CharParameters_Kostil.inst.ExpirencePoints -= _count;//Тратим 1 очко прокачки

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
        else if (_count == -1)
        {

            // Going down is allowed only above 1.0 and while the current points are below exp_zapas.
            if (_currentCount > 0 && TextCurExpPoints.exp_zapas - CharParameters_Kostil.inst.ExpirencePoints > 0) //Позиция нуля  
            {
                // Lowering a step also starts a cooldown, timed for the lower step number.
                if (transform.parent.GetComponent<LimitSkillPointsOnTimer>().ActiveTimer(_currentCount - 1))
                {
                    CharParameters_Kostil.inst.Max_speed += (_count / 10f);//Попытываем максимальную скорость
                    CharParameters_Kostil.inst.ExpirencePoints -= _count;//Тратим 1 очко прокачки

                    _currentCount--;
                }

            }

        }
    }

    public static void Reset()
    {
        _currentCount = 0;
        // Returns every step above 1.0 as points: 1.3 gives back 3 points.
        int currentSkillPoint = Mathf.RoundToInt((CharParameters_Kostil.inst.Max_speed - 1) / 0.1f);

        // Through the setter this also resets the animation speed, raises the event and saves.
        CharParameters_Kostil.inst.Max_speed = 1;
        CharParameters_Kostil.inst.ExpirencePoints += currentSkillPoint;
    }
}
