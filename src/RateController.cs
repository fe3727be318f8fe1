/*
 * Handles a rate popup: each answer stores "Already", "Later" or "Never" under rateState and hides
 * the popup, and the static Remind shows it again through the instance set in Awake.
 */
using UnityEngine;

public class RateController : MonoBehaviour {

	public static RateController instance;
	public GameObject ratePopup;
	
	void Awake () {
		instance = this;
	}
	
	public void Rate () {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.VeltaRo.LifeOfPoi");
		PlayerPrefs.SetString("rateState", "Already");
		NGUIButtonController.instance.DisableGameObject(ratePopup);
	}
	
	public void Later () {
		PlayerPrefs.SetString("rateState", "Later");
		NGUIButtonController.instance.DisableGameObject(ratePopup);
	}
	
	public void No () {
		PlayerPrefs.SetString("rateState", "Never");
		NGUIButtonController.instance.DisableGameObject(ratePopup);
	}
	
	public static void Remind () {
		NGUIButtonController.instance.EnableGameObject(instance.ratePopup);
	}
}
