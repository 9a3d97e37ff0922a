using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// Cooldown after each skill point; while it runs the plus and minus buttons are hidden and the
/// remaining time is shown.
/// </summary>
public class LimitSkillPointsOnTimer : MonoBehaviour
{
    [SerializeField]
    private string isMessagelimitSkillPoint = "idMaxSkill";//Если номер очка прокачки привысил кол-ва, то появляеся это сообщение

    private GameObject _plus;
    private GameObject _minus;

    private Text _textTime;
    //Статическая переменная для усатановки шаблона
    private const string sTemplateTime = "{0:00} : {1:00}"; //00:00

    private bool _isWorkingTimer;

    //Для сохранениия состояния
    private float _delaySeconds;

    void Awake()
    {
        _plus = transform.Find("ButtonPlus").gameObject;
        _minus = transform.Find("ButtonMinus").gameObject;
        _textTime = transform.Find("TextTime").GetComponent<Text>();



        //ПРОВЕРЯЕМ ЕСТЬ ЛИ ТАЙМЕР
        if (PlayerPrefs.HasKey(gameObject.name + "_timer"))
        {
            // Time spent with the game closed is not subtracted; the countdown continues from the
            // value saved at OnDestroy.
            int leftSeconds = PlayerPrefs.GetInt(gameObject.name + "_timer");//это название объекта + _timer

            SetStateUITimeLimit(true);
            UpdateTime(leftSeconds); //Обновляем отображение времени в пользовательском интерфейсе (UI).

            //Добавляем на сцену класс таймера
            TimerCounterInGame timer = new GameObject().AddComponent<TimerCounterInGame>();
            timer.Counter = leftSeconds;
            timer.onTimerOff = new UnityEngine.Events.UnityEvent();
            timer.onTimerOff.AddListener(DeActiveTimer);

            timer.onUpdateTimer = new TimerCounterInGame.EventUpdateTimer();
            timer.onUpdateTimer.AddListener(UpdateTime);

            // The key is deleted once loaded; OnDestroy writes it again if the timer is still
            // running.
            PlayerPrefs.DeleteKey(gameObject.name + "_timer");

        }
        else
        {

            SetStateUITimeLimit(false);
        }

    }

    void OnDestroy()
    {
        //СОХРАНЕНИЕ СОСТОЯНИЯ ТАЙМЕРА. ОСТАВШИВЕЕСЯ ВРЕМЯ
        if (_isWorkingTimer)
        {
            // The remaining time is cut down to whole seconds.
            PlayerPrefs.SetInt(gameObject.name + "_timer", (int)_delaySeconds);
            PlayerPrefs.Save();
        }
    }

    [SerializeField]
    private float _a = 0.1f;
    [SerializeField]
    private float _q = 3;
    [SerializeField]
    private float _b = 5;
    [SerializeField]
    private int _maxSkillPoint = 10;
    [SerializeField]
    private float _c;

    private void UpdateTime(float delaySeconds)
    {
        _delaySeconds = delaySeconds; //Для сохранения состояния

        //Расчет минут
        int minutes = (int)(delaySeconds / 60);
        //Расчет секунд
        int seconds = (int)delaySeconds - (minutes * 60);

        // For 125 seconds this shows "02 : 05".
        _textTime.text = string.Format(sTemplateTime, minutes, seconds);
    }

    //Хотим по достижению максимального очка прокачки выдавать сообщение
    public bool CheckMaxiMalSkillPoints(int skillPoint)
    {
        // Returns true when the point is past the maximum, meaning the purchase is blocked.
        if (skillPoint > _maxSkillPoint) //Если превышен максимум очков прокачки
        {
            //Выдаем сообщение
            UINotification.ShowNotification(null, isMessagelimitSkillPoint, 3, true, null, UINotificationParameters.TopSmall);
            return true;
        }

        return false;
    }

    public bool ActiveTimer(int skillPoint) //Смотрим параметр превышает ли максмальную колличество прокачки
    {
        // Returns false above the maximum, so the caller does not apply the upgrade.
        if (skillPoint > _maxSkillPoint) return false;

        // Reaching the maximum point applies the upgrade without starting a cooldown.
        if (skillPoint == _maxSkillPoint) return true;

        SetStateUITimeLimit(true);

        int seconds = GetSeconds(skillPoint);

        //Для отображения времени!!!!!!!!!
        UpdateTime(seconds);

        // The timer lives on its own new GameObject and calls back here until it ends.
        TimerCounterInGame timer = new GameObject().AddComponent<TimerCounterInGame>();
        timer.Counter = GetSeconds(skillPoint);
        timer.onTimerOff = new UnityEngine.Events.UnityEvent();
        timer.onTimerOff.AddListener(DeActiveTimer);

        timer.onUpdateTimer = new TimerCounterInGame.EventUpdateTimer();
        timer.onUpdateTimer.AddListener(UpdateTime);

        return true;
    }

    //Когда таймер закончил свою работу
    public void DeActiveTimer()
    {
        SetStateUITimeLimit(false);
    }

    private void SetStateUITimeLimit(bool state)
    {
        _isWorkingTimer = state;

        _plus.SetActive(!state);
        _minus.SetActive(!state);
        _textTime.gameObject.SetActive(state);
    }

    private int GetSeconds(int x)
    {
        // With the defaults and _c = 0, point 5 waits 0.1*125 + 5*5 = 37 seconds.
        return (int)(_a * Mathf.Pow(x, _q) + _b * x + _c);
    }
}
