// Stand-ins for the outside plug-ins and services that src/ calls: the web-view plug-in (a browser;
// it keeps what it is given and loads nothing), the ad network with its UI and app settings (the
// video always plays through), the analytics mediator (records events) and the menu's UI kit.
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public int left, top, right, bottom;
    public bool visible;
    public string url;
    public int loads;

    public void Init(Action<string> callback, bool transparent) { }
    public void SetMargins(int left, int top, int right, int bottom) { this.left = left; this.top = top; this.right = right; this.bottom = bottom; }
    public void SetVisibility(bool visibility) { visible = visibility; }
    public void LoadURL(string url) { this.url = url; loads++; }
}

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();
    public bool exitAds;

    /// <summary>The video plays through.</summary>
    public void ShowRewardedVideo(Action onSuccess) { onSuccess(); }

    /// <summary>The ad closes; after an exit ad the application quits.</summary>
    public void ShowInterstitial() { if (exitAds) Application.Quit(); }
}

public class UIManager
{
    public static readonly UIManager Instance = new UIManager();
    public float bannerHeight = 150;
    public float ScreenSizeDelta = 1.5f;
}

public class AppInfo
{
    public static readonly AppInfo Instance = new AppInfo();
    public string AppUrl = "http://localhost/app";
}

public static class MediatorUnityAnalytics
{
    public static readonly List<string> Events = new List<string>();
    public static void BuyItem(string item) { Events.Add("BuyItem " + item); }
}

public class MButton : MonoBehaviour
{
    public delegate void ClickHandler(MButton button);
    public ClickHandler onClick;
    public void Click() { if (onClick != null) onClick(this); }
}

public class MLabel : MonoBehaviour { public string text; }
public class MSprite : MonoBehaviour { public float alpha = 1; }
