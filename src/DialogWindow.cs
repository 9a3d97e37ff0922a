using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message in front of every other window, with an accept and a discard button; either closes it.
/// </summary>
public class DialogWindow : BaseWindow
{
    public delegate void AcceptHadler();
    public delegate void DiscardHandler();

    public Text text;
    public Button acceptButton;
    public Button discardButton;

    public static DialogWindow Show(string message, AcceptHadler onAccept, DiscardHandler onDiscard)
    {
        DialogWindow window = new GameObject("DialogWindow").AddComponent<DialogWindow>();
        window.text = window.AddChild<Text>("Text");
        window.text.text = message;
        window.acceptButton = window.AddChild<Button>("ButtonAccept");
        window.acceptButton.onClick.AddListener(() =>
        {
            if (onAccept != null) onAccept();
            window.Close();
        });
        window.discardButton = window.AddChild<Button>("ButtonDiscard");
        window.discardButton.onClick.AddListener(() =>
        {
            if (onDiscard != null) onDiscard();
            window.Close();
        });
        return window;
    }

    T AddChild<T>(string childName) where T : Component
    {
        GameObject child = new GameObject(childName);
        child.transform.parent = transform;
        return child.AddComponent<T>();
    }
}
