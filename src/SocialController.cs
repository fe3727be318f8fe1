/*
 * Shares the player's score to Facebook or Twitter through Soomla Profile, from one object kept
 * across scene loads. The post methods run one request at a time behind isBusy. Before
 * initialization they record the target in initSequence and resume in onSoomlaProfileInitialized.
 * When logged out they log in and share from the login handler, otherwise they share at once.
 * Result callbacks clear isBusy, and finished or cancelled actions raise the static post events.
 */
using UnityEngine;
using Soomla.Profile;

public class SocialController : MonoBehaviour {
	
	public delegate void OnPostToFacebookHandler();
    /// <summary>
    /// onSocialActionFinished and onSocialActionCancelled invoke these events without a null check,
    /// so each needs a subscriber by the time a share completes.
    /// </summary>
    public static event OnPostToFacebookHandler OnPostToFacebook;

    public delegate void OnPostToTwitterHandler();
    public static event OnPostToTwitterHandler OnPostToTwitter;
	
	/// <summary>
	/// Which share to resume once initialization completes.
	/// </summary>
	public enum eInitSequence
	{
		DEFAULT,
		SHARE_FACEBOOK,
		SHARE_TWITTER
	};
	
	private bool isInit;
	/// <summary>
	/// Set by Start's initialization and by each post until a callback clears it; while true the
	/// post methods return without acting.
	/// </summary>
	private bool isBusy;
	private eInitSequence initSequence;
	
	private static SocialController instance;
	
	/// <summary>
	/// When false, Start skips initialization and every post call is ignored.
	/// </summary>
	public bool isUsingSocial = true;
	
	private string linkDesc		= string.Empty;
	private string link		 	= "http://www.studio-site.example/download";
	private string linkName 	= "OMFQ - Life of Poi";
	private string linkCaption = "http://www.studio-site.example/omfq";
	private string linkDescription = "I achieved the score of 100! Try to beat me if you can!";
	private string picture 		= "https://cdn.studio-site.example/share-icon.png";
	
	void Awake () {
        // The first copy survives scene loads; later copies are destroyed at once, and their
        // OnDestroy leaves instance alone.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
		{
            DestroyImmediate( gameObject );
		}
	}
	
	// Use this for initialization
	void Start () {
		if (isUsingSocial)
		{
			SoomlaProfile.Initialize();
			// Posts are refused until the initialized callback clears this.
			isBusy = true;
			SetSoomlaEvents(true);
		}
	}
	
	void OnDestroy () {
		SetSoomlaEvents(false);
        if (instance == this)
            instance = null;
	}
	
	void UpdateDescription () {
		linkDescription = "I achieved the score of " + PlayerController.instance.score.ToString() + "! Try to beat me if you can! ";
	}
	
	void onSoomlaProfileInitialized () {
		isInit = true;
		// Cleared before resuming, so the re-entered post method passes its isBusy guard.
		isBusy = false;
		Debug.Log("onSoomlaProfileInitialized");
		if (initSequence == eInitSequence.SHARE_FACEBOOK)
		{
			PostToFacebook();
		}
		else if (initSequence == eInitSequence.SHARE_TWITTER)
		{
			PostToTwitter();
		}
	}
	
	void SetSoomlaEvents (bool isSet) {
		if (isSet)
		{
			ProfileEvents.OnSoomlaProfileInitialized += onSoomlaProfileInitialized;
			ProfileEvents.OnLoginFailed += onLoginFailed;
			ProfileEvents.OnLoginCancelled += onLoginCancelled;
			ProfileEvents.OnSocialActionFinished += onSocialActionFinished;
            ProfileEvents.OnSocialActionFailed += onSocialActionFailed;
            ProfileEvents.OnSocialActionCancelled += onSocialActionCancelled;
		}
		else
		{
			ProfileEvents.OnSoomlaProfileInitialized -= onSoomlaProfileInitialized;
			ProfileEvents.OnLoginFailed -= onLoginFailed;
			ProfileEvents.OnLoginCancelled -= onLoginCancelled;
			ProfileEvents.OnSocialActionFinished -= onSocialActionFinished;
			ProfileEvents.OnSocialActionFailed -= onSocialActionFailed;
			ProfileEvents.OnSocialActionCancelled -= onSocialActionCancelled;
		}
	}

    void onLoginFailed(Provider provider, string message, string payload){		
		Debug.Log("onLoginFailed: error = " + message);
		// Both handlers are removed since the pending one is unknown; removing an unsubscribed
		// handler does nothing.
		ProfileEvents.OnLoginFinished -= onLoginFacebook;
		ProfileEvents.OnLoginFinished -= onLoginTwitter;
		isBusy = false;
	}
	
	public void onLoginCancelled(Provider provider, string payload) {
        Debug.Log("onLoginCancelled");
		ProfileEvents.OnLoginFinished -= onLoginFacebook;
		ProfileEvents.OnLoginFinished -= onLoginTwitter;
		isBusy = false;
    }

    /// <summary>
    /// Other providers only clear isBusy.
    /// </summary>
    public void onSocialActionFinished(Provider provider, SocialActionType action, string payload) {
        Debug.Log("onSocialActionFinished:  Provider = " + provider.ToString() + ". Action = " + action.ToString() + ".");	
		isBusy = false;
		if (provider == Provider.FACEBOOK)
		{
			OnPostToFacebook();	
		}
		else if (provider == Provider.TWITTER)
		{
			OnPostToTwitter();
		}
    }
	
	public void onSocialActionFailed(Provider provider, SocialActionType action, string message, string payload) {
        Debug.Log("onSocialActionFailed: Provider = " + provider.ToString() + ". Action = " + action.ToString() + ". Error = " + message + ".");
		isBusy = false;
    }
	
	public void onSocialActionCancelled(Provider provider, SocialActionType action, string payload) {
        Debug.Log("onSocialActionCancelled: Provider = " + provider.ToString() + ". Action = " + action.ToString() + ".");
		isBusy = false;
		// Cancelling raises the same event as finishing, so subscribers cannot tell the two apart.
		if (provider == Provider.FACEBOOK)
		{
			OnPostToFacebook ();
		}
		else if (provider == Provider.TWITTER)
		{
			OnPostToTwitter();
		}
    }
	
	void ShareImpl(Provider provider) {
		UpdateDescription();
		if (provider == Provider.FACEBOOK)
		{
			Debug.Log("Sharing to Facebook!");
			// linkDescription is passed twice.
			SoomlaProfile.UpdateStory(Provider.FACEBOOK, linkDescription, linkName, linkCaption, linkDescription, link, picture, string.Empty);
		}
		else if (provider == Provider.TWITTER)
		{
			Debug.Log("Sharing to Twitter!");
			SoomlaProfile.UpdateStatus(Provider.TWITTER, "In OMFQ - Life of Poi, " + linkDescription + " " + link, string.Empty);
		}
	}
	
	public static void PostToFacebook () {
        Debug.Log("Post to FB: " + instance.isBusy);
		if (instance.isUsingSocial && !instance.isBusy)
		{
			Debug.Log("Start to post to Facebook!");
			if (!instance.isInit)
			{
				instance.initSequence = eInitSequence.SHARE_FACEBOOK;
				SoomlaProfile.Initialize();
			}
			else if (!SoomlaProfile.IsLoggedIn(Provider.FACEBOOK))
			{
				// Subscribed on every login attempt; removed once the login holds, fails or is cancelled.
				ProfileEvents.OnLoginFinished += instance.onLoginFacebook;;
				SoomlaProfile.Login(Provider.FACEBOOK);
			}
			else
			{
				instance.ShareImpl(Provider.FACEBOOK);
			}
			// Set after all three branches, so another tap during initialization, login or sharing
			// is ignored.
			instance.isBusy = true;
		}
	}
	
	/// <summary>
	/// Unsubscribes itself and shares only once the login actually holds; the share's answer then
	/// clears isBusy.
	/// </summary>
	void onLoginFacebook (UserProfile userProfileJson, string payload) {
		Debug.Log("onLoginFacebook: isLoggedIn = " + SoomlaProfile.IsLoggedIn(Provider.FACEBOOK));
		if (SoomlaProfile.IsLoggedIn(Provider.FACEBOOK)) {
			ProfileEvents.OnLoginFinished -= onLoginFacebook;;
			ShareImpl(Provider.FACEBOOK);	
		}
		else
			isBusy = false;
	}
	
	/// <summary>
	/// Mirrors PostToFacebook step for step, with Twitter as the provider.
	/// </summary>
	public static void PostToTwitter () {
		Debug.Log("Post to TW: " + instance.isBusy);
		if (instance.isUsingSocial && !instance.isBusy)
		{
			Debug.Log("Start to post to Twitter!");
			if (!instance.isInit)
			{
				instance.initSequence = eInitSequence.SHARE_TWITTER;
				SoomlaProfile.Initialize();
			}
			else if (!SoomlaProfile.IsLoggedIn(Provider.TWITTER))
			{
				// Subscribed on every login attempt, like the Facebook path.
				ProfileEvents.OnLoginFinished += instance.onLoginTwitter;;
				SoomlaProfile.Login(Provider.TWITTER);
			}
			else
			{
				instance.ShareImpl(Provider.TWITTER);
			}
			instance.isBusy = true;
		}
	}
	
	/// <summary>
	/// Unsubscribes itself and shares only once the login actually holds; the share's answer then
	/// clears isBusy.
	/// </summary>
	void onLoginTwitter (UserProfile userProfileJson, string payload) {
		Debug.Log("onLoginTwitter: isLoggedIn = " + SoomlaProfile.IsLoggedIn(Provider.TWITTER));
		if (SoomlaProfile.IsLoggedIn(Provider.TWITTER)) {
			ProfileEvents.OnLoginFinished -= onLoginTwitter;;
			ShareImpl(Provider.TWITTER);	
		}
		else
			isBusy = false;
	}
}
