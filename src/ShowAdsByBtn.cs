using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Button that plays a rewarded ad and grants gold only from the success callback.
/// </summary>
public class ShowAdsByBtn : MonoBehaviour {
	
	//УПРАВЛЯЕМ	
	void Start () {
		GetComponent<Button>().onClick.AddListener(Click);
	}
	//ПОСЛЕ НАЖАТИЯ ПОКАЗЫВАЕМ РЕКЛАМУ
	void Click() {
		AdsManager.Instance.ShowRewardedVideo(ADHandleReplaySuccess);
	}
	//ЕСЛИ ПОЛУЧИЛИ РЕКЛАМНЫИ ПРИЗ: ПЕРЕКЧИСЛЯЕМ ДЕНЬГИ, СКРЫВАЕМ СПЛЫВАЮЩЕЕ ОКНО
	void ADHandleReplaySuccess()
	{
		// Adds 1000 gold through the Money setter, which also raises onChangeMoney and saves.
		CharParameters_Kostil.inst.Money += 1000;
		// Hides the parent popup, so this button must sit directly under the popup object.
		transform.parent.gameObject.SetActive(false);
	}
	
	void Update () {
	
	}
}
