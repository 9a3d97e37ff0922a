/*
 * Prices one skill step in gold and confirms it through a dialog. Callers pass the step number;
 * the accept callback checks gold, runs OnAccept, and removes the gold only when OnAccept changed
 * the upgrade-point count.
 */
using UnityEngine;

public class BuySkillPoint : MonoBehaviour
{
    private GameObject _plus;
    private GameObject _minus;

    [SerializeField]
    private float _a = 4;
    [SerializeField]
    private float _q = 3;
    [SerializeField]
    private float _b = 2;
    [SerializeField]
    private float _c = 300;
    [SerializeField]
    private int _maxSkillPoint = 10;
    [SerializeField]
    private string msgNoMoney = "idNoMoney";
    [SerializeField]
    private string msgDescription = "idUpgradeSkillPoints";


    void Start()
    {
        _plus = transform.Find("ButtonPlus").gameObject;
        _minus = transform.Find("ButtonMinus").gameObject;
    }




    public bool Buy(int skillPoint, DialogWindow.AcceptHadler OnAccept = null, DialogWindow.DiscardHandler OnDiscard = null)
    {
        var coins = GetCoin(skillPoint);

        // The localized text has a literal X that is replaced with the price.
        var message = XLocalization.Get(msgDescription).Replace("X", coins.ToString());

        DialogWindow.Show(message, () =>
        {
            if (AchievementsManager.CurrentGold < coins)
            {
                UINotification.ShowNotification(null, msgNoMoney, 3, true, null, UINotificationParameters.TopSmall);

                if (OnDiscard != null) OnDiscard.Invoke();
                return;
            }

            // The gold is removed only when OnAccept has spent a point, so an upgrade that the
            // timer refuses costs nothing.
            int points = CharParameters_Kostil.inst.ExpirencePoints;
            //Вызов внешнего ивента в который включается +1 к навыку 
            if (OnAccept != null) OnAccept.Invoke();
            if (CharParameters_Kostil.inst.ExpirencePoints != points) AchievementsManager.RemoveGold(coins);


        }, OnDiscard);

        // Returns true in every case; the real outcome comes later through the dialog callbacks.
        return true;
    }

    private int GetCoin(int x)
    {
        // Cubic price a·x^q + b·x + c, cut to int; with the default fields, step 3 costs 4·27 + 6
        // + 300 = 414 gold.
        return (int)(_a * Mathf.Pow(x, _q) + _b * x + _c);
    }
}
