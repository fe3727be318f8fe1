/*
 * Every third call to CountingDown resets the counter and marks an ad as unseen. While an ad is
 * unseen and one is ready, the ads button is shown. ShowAds plays an ad with the game paused and
 * marks it as seen once any result comes back. Awake initializes the Unity Ads SDK where it is
 * supported and sets the static instance.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsSingleton : MonoBehaviour
{
    public static int counterForAds = counterReset;
    private const int counterReset = 3;
    public static UnityAdsSingleton instance;
    public GameObject adsButton;
    public UILabel adsLabel;
    public static bool isSaw = true;

    void Awake() {
        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        instance = this;
    }

    public void CountingDown() {
        counterForAds--;
        if (counterForAds <= 0) {
            ResetCounter();
            isSaw = false;
        }
        if (!isSaw && Advertisement.isReady())
        {
            NGUIButtonController.instance.EnableGameObject(adsButton);
        }
    }

    public void ShowAds()
    {
        ShowOptions options = new ShowOptions();
        options.pause = true;
        options.resultCallback = delegate(ShowResult result) {
            isSaw = true;
        };

        Advertisement.Show(null, options);
    }

    private void ResetCounter()
    {
        counterForAds = counterReset;
    }
}
