/*
 * Runs a confirmation prompt: confirming sets the ads manager's exit flag and shows an
 * interstitial, while cancelling hides this object.
 */
using UnityEngine;

public class MExit : MonoBehaviour {

	public MButton accessBtn;
	public MButton cancelBtn;
	public MLabel text;
	public GameObject back;

	void Start() {
		text.text = "Are you sure?";

        accessBtn.onClick = delegate(MButton a)
        {
            AdsManager.Instance.exitAds = true;
            AdsManager.Instance.ShowInterstitial();
        };

        cancelBtn.onClick = delegate(MButton a)
        {
            // Only deactivates this object; no other state is reset.
            gameObject.SetActive(false);
        };

        // Sets the back object's sprite to half opacity.
        back.GetComponent<MSprite>().alpha = 0.5f;
	}
	
	void Update () {
	
	}
}
