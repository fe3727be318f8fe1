/*
 * Shows a loading screen while scene 1 loads additively behind it, then hides the loading UI and
 * stops the analytics timing that Start began. Start also resets the restart and store prefs,
 * checks that the saved character is owned, and picks that character's spinner icon. Update spins
 * the icon every frame.
 */
using UnityEngine;
using System.Collections;

public class LoadingController : MonoBehaviour {
	public UILabel loadingLabel;
	private int loading;
	public bool isReinstall;
    public GameObject loadingUI;
    public UISprite loadingSprite;

	// Use this for initialization
	void Start () {
        Application.targetFrameRate = 60;
        
		AnalyticsController.StartLoadingTiming("LoadingScene", "MainGameScene");
		AnalyticsController.LogScreen("LoadingScene");
		
        //set playerprefs for control store, to pop up the AccountManagement Screen on every restart
		PlayerPrefs.SetString("UseGP", "No");
		
        PlayerPrefs.SetInt("isRestart", 0);

		
		//set default character if cant find character in database
		int characterId = PlayerPrefs.GetInt("CharacterID", 0);
		// If the saved ID is not an owned character, it falls back to character 0. Both the ID and
		// name prefs are rewritten, so later scenes read the same fallback.
		if (DatabaseController.GetRealCharIsGot(characterId) != 1)
		{
			characterId = 0;
			PlayerPrefs.SetInt("CharacterID", 0);
			PlayerPrefs.SetString("CharacterName", "Poi");
		}
	    loadingSprite.spriteName = "Gauge-Icon-" + characterId;
		
	    #region NEW LOADING
	    StartCoroutine(LoadingProcess());
	    #endregion
	}
	
	void Update()
	{
	    // Turns -5 degrees each frame, which is 300 degrees per second clockwise at the 60 fps
	    // target set in Start.
	    loadingSprite.transform.Rotate(0, 0, -5);
	}

	IEnumerator LoadingProcess ()
	{
        AsyncOperation async = Application.LoadLevelAdditiveAsync(1);
	    while (!async.isDone)
	        yield return null;
	    
        yield return new WaitForSeconds(1f);

	    yield return async;
        yield return new WaitForSeconds(0.5f);
	    // Only the loading UI is hidden, so the scene loaded additively stays visible underneath.
	    loadingUI.SetActive (false);

        AnalyticsController.StopLoadingTiming();
    }
    
	void LoadingText()
    {
        // The counter cycles 1, 2, 3, 0, so the label shows one to three dots and then goes blank.
        loading = loading < 3 ? loading+1 : 0;
        string value = string.Empty;
        for (int i = 0; i < loading; i ++)
        {
            if (i == 0)
                value = ".";
            else
                value += ".";
        }

        loadingLabel.text = value;
    }
}
