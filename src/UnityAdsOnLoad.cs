using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Keeps the ad buttons hidden while no ad is ready to show.
/// </summary>
public class UnityAdsOnLoad : MonoBehaviour {

	public static UnityAdsOnLoad instance;
	public GameObject[] adsButtons;

	void Awake() {
		instance = this;
	}

	void Update() {
		if(!Advertisement.isReady()) {
			foreach(GameObject button in adsButtons)
				button.SetActive(false);
		}
	}
}
