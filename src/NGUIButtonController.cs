/*
 * Handles the menu buttons and the back key (Escape) across the game's scenes. Awake registers the
 * instance. Only in a level whose name contains "queue" or "loading" does it match the sound,
 * effects and vibration icons to PlayerPrefs and subscribe to the social post events; OnDestroy
 * removes those handlers under the same name test. Update sends Escape to the topmost open popup
 * and runs a press-twice-to-quit timer. The public methods are button callbacks that toggle
 * objects, switch settings through MusicSingleton and PlayerPrefs, load scenes by index and start
 * purchases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Soomla.Profile;

public class NGUIButtonController : MonoBehaviour
{
	
	public static NGUIButtonController instance;

	public GameObject gameOverPopup;
	public UISprite soundSprite;
	public UISprite vibrateSprite;
	public UISprite sfxSprite;
	public GameObject freeCoinObject;
	
	public GameObject trialSystemPopup;

	public UIButton fbButton;
	public UIButton twButton;
    
    public UISprite fbCheck;
    public UISprite twCheck;

	public UILabel versionLabel;
    public UISprite confirmationPopup;
    public GameObject optionPopup;
    public GameObject htpPopup;
    public GameObject startPopup;
    public GameObject creditPopup;
    public GameObject pausePopup;
    public GameObject signInPopup;
    public GameObject signFailedPopup;
    public GameObject getCharacterPopup;
	public GameObject characterPopup;
	public GameObject showGatchaPopup;
    public GameObject gatchaMachine;
    public GameObject getCharacter;
	public GameObject charPart;
    public GameObject reviveOfferPopup;
	public GameObject resumePopup;

    // variable for back to close program
	bool quitTimer;
	float timerValue;
	/// <summary>
	/// An alpha of about 0.75 shows the quit confirmation, and hideColor makes it fully
	/// transparent.
	/// </summary>
	Color showColor = new Color(0,0,0,0.7529412f);
	Color hideColor = new Color(0,0,0,0);
	/// <summary>
	/// The number of seconds the player has to press back a second time to quit.
	/// </summary>
	float timerLimit = 1.5f;
    int quitCount;

	// Use this for initialization
	void Awake()
	{
        instance = this;
        
		//if coming from loading screen, set to false
		if (Application.loadedLevelName.Contains ("queue") || Application.loadedLevelName.Contains ("loading"))
		{
            // Sound On or Off Sprite
            if (!PlayerPrefs.HasKey("Sound") || PlayerPrefs.GetInt("Sound") == 1)
            {
                soundSprite.enabled = true;
            }
            else
            {
                soundSprite.enabled = false;
            }
            
            // check if user already post to facebook or tweeter
            SocialController.OnPostToFacebook += OnPostFacebookSuccess;
            SocialController.OnPostToTwitter += OnPostTwitterSuccess;
            
            // Both social buttons start enabled and unchecked, and a successful post event marks
            // them later.
            CheckSocialButton(Soomla.Profile.Provider.FACEBOOK, false);
    		CheckSocialButton(Soomla.Profile.Provider.TWITTER, false);
            
            // SFX On or Off Sprite
            if (PlayerPrefs.GetInt("SFX") == 1 || !PlayerPrefs.HasKey("SFX"))
                sfxSprite.enabled = true;
            else
                sfxSprite.enabled = false;               
            
            // Vibrate On or Off State
            if (PlayerPrefs.GetString("Vibration") == "On" || !PlayerPrefs.HasKey("Vibration"))
                vibrateSprite.spriteName = "Button-Vibrate";
            else
                vibrateSprite.spriteName = "Button-Vibrate-Off";
            
		}
	}
	
	void Start ()
	{
		//set current apps version
		if (versionLabel != null)
		versionLabel.text = "Ver " + Application.version;
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            // Back button from MainGameScene
			if (Application.loadedLevel == 0 || Application.loadedLevel == 1)
			{
                if (optionPopup.activeSelf)
                {
                    // Closing the options during play returns to the pause popup, not straight to
                    // the running game.
                    optionPopup.SetActive(false);
                    if (PlayerController.instance.isPlay)
                    pausePopup.SetActive(true);
                    ButtonSoundController.instance.PlaySound("back");
                }
                else if (htpPopup.activeSelf)
                {
                    htpPopup.SetActive(false);
                    optionPopup.SetActive(true);
                    if (!PlayerController.instance.isPlay)
                    startPopup.SetActive(true);
                    ButtonSoundController.instance.PlaySound("back");
                }
                else if (creditPopup.activeSelf)
                {
                    creditPopup.SetActive(false);
                    optionPopup.SetActive(true);
                    if (!PlayerController.instance.isPlay)
                    startPopup.SetActive(true);
                    ButtonSoundController.instance.PlaySound("back");
                }
                else if (signInPopup.activeSelf)
                {
                    signInPopup.SetActive(false);
                    ButtonSoundController.instance.PlaySound("back");
                }
                else if (signFailedPopup.activeSelf)
                {
                    signFailedPopup.SetActive(false);
                    ButtonSoundController.instance.PlaySound("back");
                }
				else if (PlayerController.quitAble)
				{
                    quitCount ++;
                    
                    // The first press shows the confirmation and starts the 1.5 s window, and a
                    // second press inside it quits. For example, presses at 0 s and 1 s quit the
                    // game. Presses at 0 s and 2 s only show the prompt again, because the timer
                    // reset the count at 1.5 s.
                    if (quitCount == 1)
                    {
					    timerValue = timerLimit;
					    quitTimer = true;
					    confirmationPopup.color = showColor;
					}
					else if (quitCount == 2)
					{
					    Application.Quit();
					}
				}
			}
			else if (!GatchaController.instance.transform.parent.gameObject.activeSelf)
			{
			    GoToMainScreen ();
			    CharacterListController.instance.ResetRestart ();
                ButtonSoundController.instance.PlaySound("back");
			}
			else if (getCharacterPopup.activeSelf)
			{
				characterPopup.SetActive (false);
				showGatchaPopup.SetActive (false);
				gatchaMachine.SetActive (true);
				getCharacter.SetActive (false);
				charPart.SetActive (false);
				getCharacterPopup.SetActive (false);
				CharacterListController.instance.StopGatchaParticle ();
				GooglePlayController.instance.CheckAchievementCharacter ();
			}
		}
		
		// Counts the quit window down each frame. At zero it hides the prompt and resets the press
		// count, so the next press starts over.
		if (quitTimer) {
			timerValue -= Time.deltaTime;
			if (timerValue <= 0)
			{
				confirmationPopup.color = hideColor;
		        quitCount = 0;
				quitTimer = false;
			}
		}
		
	}
	
	void OnDestroy ()
	{
        // This must use the same level-name test as Awake, so handlers are removed only where they
        // were added.
        if (Application.loadedLevelName.Contains ("queue") || Application.loadedLevelName.Contains ("loading"))
		{
            SocialController.OnPostToFacebook -= OnPostFacebookSuccess;
            SocialController.OnPostToTwitter -= OnPostTwitterSuccess;
        }
	}
	
	/// <summary>
	/// When isCheck is true, the provider's button is disabled and its check mark shown. When
	/// false, the button is enabled and the mark hidden. Providers other than Facebook and Twitter
	/// are ignored.
	/// </summary>
	void CheckSocialButton (Soomla.Profile.Provider provider, bool isCheck)
	{
        if (isCheck)
        {
            if (provider == Soomla.Profile.Provider.FACEBOOK)
            {
                fbButton.isEnabled = false;
                fbCheck.gameObject.SetActive (true);
            }
            else if (provider == Soomla.Profile.Provider.TWITTER)
            {
                twButton.isEnabled = false;
                twCheck.gameObject.SetActive (true);
            }
        }
        else
        {
            if (provider == Soomla.Profile.Provider.FACEBOOK)
            {
                fbButton.isEnabled = true;
                fbCheck.gameObject.SetActive (false);
            }
            else if (provider == Soomla.Profile.Provider.TWITTER)
            {
                twButton.isEnabled = true;
                twCheck.gameObject.SetActive (false);
            }
        }
	}
	
	void OnPostFacebookSuccess ()
	{
        CheckSocialButton(Soomla.Profile.Provider.FACEBOOK, true);
		// Logs the share together with the username from the profile stored for that provider.
		AnalyticsController.LogSocial("Facebook", "Share", SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK).Username);
	}
	void OnPostTwitterSuccess ()
	{
        CheckSocialButton(Soomla.Profile.Provider.TWITTER, true);
		AnalyticsController.LogSocial("Twitter", "Share", SoomlaProfile.GetStoredUserProfile(Provider.TWITTER).Username);
	}

	public void ToggleGameObjectWhileCoin (GameObject go)
	{
	    // For example, 99 coins leaves the object as it is, while 100 or more toggles it.
	    if (QueueStoreHandler.Coins >= 100)
	       go.SetActive (!go.activeSelf);
    }

	public void ToggleGameObjectWhilePlay (GameObject go)
	{
		if (PlayerController.instance.isPlay)
		    go.SetActive (true);
    }
    
	public void ToggleGameObjectWhileGameObjectActive (GameObject go, GameObject goActive)
	{
		// Toggles only while goActive is active; otherwise nothing changes.
		if (goActive.activeSelf)
	    go.SetActive (!go.activeSelf);
    }
	
    public void DisableSprite (GameObject go)
    {
        go.GetComponent<UISprite>().spriteName = "Default";
    }
	
	public void ToggleGameObject (GameObject go)
	{
		go.SetActive (!go.activeSelf);
	}
	
	public void DisableGameObject (GameObject go)
	{
		go.SetActive (false);
	}
	
	public void EnableGameObject (GameObject go)
	{
		go.SetActive (true);
	}
	
	public void RestartGame ()
	{
        // isRestart 1 tells the reloaded level 1 that this is a restart, and QuitGame writes 0 for
        // the same level.
        PlayerPrefs.SetInt("isRestart", 1);
		Application.LoadLevel (1);
	}
	
	public void QuitGame ()
	{
        PlayerPrefs.SetInt("isRestart", 0);
		AnalyticsController.StopTiming("Game", "GameDuration", "MainGameScene", false);
		Application.LoadLevel (1);
		// Turns the back-to-quit path in Update back on once the game is left.
		PlayerController.quitAble = true;
		TrialDataController.ClearCurrentChar();
	}
	
	/// <summary>
	/// The icon and the music volume each flip their own state. They stay in step only if both
	/// start from the Sound setting that Awake reads.
	/// </summary>
	public void ToggleSoundIcon ()
	{
		if (soundSprite.enabled == false)
		{
		    soundSprite.enabled = true;
		}
		else
		{
            soundSprite.enabled = false;
        }
        MusicSingleton.instance.ToggleMusicVolume ();
	}
	
	public void ToogleSFXIcon ()
	{
		if (sfxSprite.enabled == false)
		{
		    sfxSprite.enabled = true;
		}
		else
		{
            sfxSprite.enabled = false;
        }
        MusicSingleton.instance.ToggleSFXVolume ();
	}
	
	public void ToggleFreeCoin ()
	{
	    freeCoinObject.SetActive (!freeCoinObject.activeSelf);
	}
	
    public void ToggleVibrate ()
    {
        // A missing key reads as empty rather than "Off", so the first toggle writes "Off"; this
        // matches vibration defaulting to on. The phone vibrates only when switching on.
        string vibrate = (PlayerPrefs.GetString("Vibration") == "Off") ? "On" : "Off";
        PlayerPrefs.SetString("Vibration", vibrate);
        if (vibrate == "On")
            Handheld.Vibrate();
    }

    public void ToggleVibrateIcon ()
    {
        // Reads the pref, so it must run after ToggleVibrate to show the new state.
        vibrateSprite.spriteName = (PlayerPrefs.GetString("Vibration") == "Off") ? "Button-Vibrate-Off" : "Button-Vibrate";
    }

	public void GoToListPage ()
	{
		// The pool manager survives scene loads, so its entities are deactivated before the
		// character list loads.
		ObjectPoolManager.DeactivateAllEntity ();
		AnalyticsController.StartLoadingTiming("MainGameScene", "CharacterListScene");
		Application.LoadLevel (2);
	}

	public void PlayGatcha ()
	{
		PlayerPrefs.SetString("PlayGatcha", "Yes");
	}

	public void GoToMainScreen ()
	{
		AnalyticsController.StartLoadingTiming("CharacterListScene", "MainGameScene");
		Application.LoadLevel (1);
	}

	public void ToggleCamera ()
	{
		PlayerController.instance.ToggleCamera ();
		PlayerController.instance.SetCamera ();
	}
	
	public void FacebookClick ()
	{
        SocialController.PostToFacebook();
    }
    
    public void TwitterClick ()
    {
        SocialController.PostToTwitter();
    }

    // for buying character in center and it is buying single character
    public void BuyCharacter ()
    {
        #region buy char in list scene
		// Buys whichever character is currently centred in the list scene.
		string characterCode = CharacterCenterCollider.instance.characterCode;
        #endregion

		// Buy with Queue Store
		QueueStoreHandler.BuyGood(characterCode);
    }
    
    public void UsePowerUp (string type)
    {
        switch (type)
        {
            case "Coin":    PowerUpController.ChooseCoin ();
                   break;
            case "Whistle": PowerUpController.ChooseWhistle ();
                   break;
            case "Bubble":  PowerUpController.ChooseBubble ();
                   break;
            // Any other string clears the chosen power-up.
            default:        PowerUpController.type = ePowerUpType.POWER_UP_NONE;
                   break;
        }
    }
}
