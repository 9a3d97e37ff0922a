using UnityEngine;
using UnityEngine.Events;


/// <summary>
/// Counts Counter down once per real second, ignoring timeScale, then raises onTimerOff and
/// destroys itself.
/// </summary>
public class TimerCounterInGame : MonoBehaviour
{
    public int Counter; //Update с интервалом 1 секунда
    public UnityEvent onTimerOff;
    public EventUpdateTimer onUpdateTimer;

    //Накопленное время для отсчета секунд
    private float _elapsedTime;

    //Событие обновления таймера, передает оставшееся время
    [System.Serializable]
    public class EventUpdateTimer : UnityEvent<float> { }	

    void Update()
    {
        // Unscaled time lets the countdown keep running while the game is paused.
        _elapsedTime += Time.unscaledDeltaTime;

        if (_elapsedTime >= 1)
        {
            // The fraction over one second is dropped, so each tick can run slightly more than a
            // second.
            _elapsedTime = 0;

            Counter--;


            //Изменить пользовательский интерфейс


            if (Counter <= 0) //объект уничтожается а когда он отключается
            {
                // Only onTimerOff fires at zero; onUpdateTimer never gets the value 0 here.
                onTimerOff.Invoke(); //Для прекращения

                enabled = false;

                Destroy(gameObject);
            }
            else
            {


                onUpdateTimer.Invoke(Counter);
            }
        }
    }

    [ContextMenu("ResetTimer")]
    private void ResetTimer()
    {
        // This context-menu reset raises the events but leaves the object and its counter in
        // place.
        onUpdateTimer.Invoke(0);
        onTimerOff.Invoke();

    }

    //ДЛЯ СБРОСА ТАЙМЕРА
    public void DeactiveTimer()
    {
        Counter = 0;

        onUpdateTimer.Invoke(Counter);
        onTimerOff.Invoke(); //Для прекращения

        enabled = false;

        Destroy(gameObject);

    }
}
