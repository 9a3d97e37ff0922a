/*
 * Opens a web page in an inset web view at start and can reload it; the back handler returns to
 * the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;

public class SOLDEDEXWebView : MonoBehaviour {

	public WebViewObject wvo;

	// Use this for initialization
	void Start () {
		int w = (int)(Screen.width * 0.01f);

		// Top margin scales 70 per 720 pixels of screen height, so a height of 1080 gives 105.
		int h = (Screen.height*70) / 720;

		wvo.Init ((msg) => {
			Debug.Log (string.Format ("CallFromJS[{0}]", msg));
		}, false);


		// The bottom margin adds the banner height divided by ScreenSizeDelta.
		wvo.SetMargins(w,h, w,w + (int)(UIManager.Instance.bannerHeight/UIManager.Instance.ScreenSizeDelta));
		wvo.SetVisibility (true);

		reload ();
	}


	void Update()
	{
		
	}
		
	public void reload()
	{
		wvo.LoadURL ("http://webview-host.example/lottery?app_key="+Application.bundleIdentifier + "&self_url="+GetAppUrl());
	}

	string GetAppUrl()
	{
		return AppInfo.Instance.AppUrl;
	}

	public void BackButton_OnClick()
	{
		SceneManager.LoadScene ("Menu");
	}
}
