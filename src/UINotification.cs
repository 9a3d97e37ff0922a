using UnityEngine;
using UnityEngine.UI;

public enum UINotificationParameters
{
    TopSmall
}

/// <summary>
/// A text shown on screen for some seconds; ids are looked up in XLocalization, other texts shown
/// as they are.
/// </summary>
public class UINotification : MonoBehaviour
{
    public static UINotification ShowNotification(Sprite icon, string text, float seconds, bool closeOnClick, System.Action onClick, UINotificationParameters parameters)
    {
        UINotification notification = new GameObject("UINotification").AddComponent<UINotification>();
        notification.gameObject.AddComponent<Text>().text = XLocalization.Get(text);
        Destroy(notification.gameObject, seconds);
        return notification;
    }
}
