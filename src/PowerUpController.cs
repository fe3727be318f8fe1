/*
 * Runs one scene-wide power-up shop and its effects. The static Choose methods deduct a price,
 * record the bought power-up in the static type, and switch on its object: a spinning coin
 * barrier, a whistle button or a pulsing bubble barrier. Update refreshes the shop buttons on the
 * frame the popup opens, counts down the whistle's dog stop and animates the barriers. Every
 * static member goes through instance, so Awake must have run first.
 */
using UnityEngine;
using System.Collections;

public class PowerUpController : MonoBehaviour {
	/// <summary>
	/// Set in Awake; DogStop and the static Choose methods dereference it and throw if no
	/// controller has woken yet.
	/// </summary>
	public static PowerUpController instance = null;
	
	/// <summary>
	/// No shown code resets this, so the last bought power-up keeps driving Update's coin rotation
	/// and ActivateWhistle's sound.
	/// </summary>
	public static ePowerUpType type;
	
	public GameObject powerupPopup;
	public UIButton coinButton;
	
	public UIButton whistleButton;
	
	public UIButton bubbleButton;
	
	public UILabel coinLabel;
	public UILabel coinLabel2;
	public UILabel whistleLabel;
	public UILabel bubbleLabel;
	public UISprite coinSprite;
	public UISprite coinButtonIcon;
	public UISprite coinButtonIcon2;
	public UISprite coinIcon;
	public UISprite whistleSprite;
	public UISprite whistleButtonIcon;
	public UISprite whistleButtonIcon2;
	public UISprite whistleIcon;
	public UISprite bubbleSprite;
	public UISprite bubbleButtonIcon;
	public UISprite bubbleButtonIcon2;
	public UISprite bubbleIcon;
	
	/// <summary>
	/// True for five seconds after ActivateWhistle; other code reads it through DogStop.
	/// </summary>
	private bool dogStop = false;
	private float dogTimer = 0.0f;
	/// <summary>
	/// Holds last frame's popup state so Update can catch the closed-to-open edge.
	/// </summary>
	private bool popupOpen = false;
	
	public GameObject dogWhistleButton;
	
	public GameObject coinBarrier;
	public GameObject bubbleBarrier;
	public Animation barrierAnimation;
	/// <summary>
	/// Renderer.material gives this renderer its own material instance, so Update's colour changes
	/// touch only the bubble barrier.
	/// </summary>
	private Material barrierMat;
	
	public Color disabledColor;
	private Color labelDisabledColor = new Color(0.5f, 0.5f, 0, 1f);
	
	/// <summary>
	/// Update overwrites this every frame while the bubble barrier is active, so the inspector
	/// value only holds until then.
	/// </summary>
	public Color barrierOn = new Color(1, 1, 1, 0.5f);
	public Color barrierOff = new Color(1, 1, 1, 0);
	
	public static bool DogStop {
		get{return instance.dogStop;}
	}
	
	void Awake () {
		instance = this;
	}
	// Use this for initialization
	void Start () {
		barrierMat = bubbleBarrier.GetComponent<MeshRenderer>().material;

		// The popup is shown just for SetButtons and hidden again, so it starts closed with
		// buttons already matching the balance.
		powerupPopup.SetActive(true);
		SetButtons();
		powerupPopup.SetActive(false);
	}

	/// <summary>
	/// The buttons follow the balance: set at Start and each time the popup opens.
	/// </summary>
	void SetButtons () {
		// Everything is first re-enabled and whitened, so a balance that has grown since the last
		// opening re-enables buttons; the checks below only disable. With 160 coins, coin and
		// whistle stay enabled and bubble is disabled.
		coinButton.isEnabled = whistleButton.isEnabled = bubbleButton.isEnabled = true;
		foreach (UIWidget widget in new UIWidget[] { coinLabel, coinLabel2, coinSprite, coinButtonIcon, coinButtonIcon2, coinIcon,
			whistleLabel, whistleSprite, whistleButtonIcon, whistleButtonIcon2, whistleIcon, bubbleLabel, bubbleSprite, bubbleButtonIcon, bubbleButtonIcon2, bubbleIcon })
			widget.color = Color.white;
		// The thresholds 30, 150 and 200 match the costs deducted in ChooseCoin, ChooseWhistle and
		// ChooseBubble, so change them together.
		if (QueueStoreHandler.Coins < 30) {
			coinButton.isEnabled = false;
			coinButton.SetState(UIButtonColor.State.Disabled, true);
			coinLabel.color = disabledColor;
			coinLabel2.color = disabledColor;
			coinSprite.color = disabledColor;
			coinButtonIcon.color = disabledColor;
			coinButtonIcon2.color = disabledColor;
			coinIcon.color = disabledColor;
		}
		
		if (QueueStoreHandler.Coins < 150) {
			whistleButton.isEnabled = false;
			whistleButton.SetState(UIButtonColor.State.Disabled, true);
			whistleLabel.color = disabledColor;
			whistleSprite.color = disabledColor;
			whistleButtonIcon.color = disabledColor;
			whistleButtonIcon2.color = disabledColor;
			whistleIcon.color = disabledColor;
		}
		
		if (QueueStoreHandler.Coins < 200) {
			bubbleButton.isEnabled = false;
			bubbleButton.SetState(UIButtonColor.State.Disabled, true);
			bubbleLabel.color = disabledColor;
			bubbleSprite.color = disabledColor;
			bubbleButtonIcon.color = disabledColor;
			bubbleButtonIcon2.color = disabledColor;
			bubbleIcon.color = disabledColor;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// True only on the frame the popup goes from inactive to active, not on every frame it
		// stays open.
		if (powerupPopup.activeSelf && !popupOpen) SetButtons();
		popupOpen = powerupPopup.activeSelf;

		if (dogStop) {
			// Counts down in scaled seconds; from ActivateWhistle's 5.0 this ends after five
			// seconds of game time.
			dogTimer -= Time.deltaTime;
			if (dogTimer <= 0) {
				dogStop = false;	
			}
		}
		
		if (type == ePowerUpType.POWER_UP_COIN) {
			// Three degrees per frame, so the spin speed follows the frame rate.
			coinBarrier.transform.Rotate(new Vector3(0, 3, 0));	
		}
		
		if (bubbleBarrier.activeSelf) {
			// PingPong runs 0 to 1.2 and back over 2.4 seconds, so the target alpha swings from
			// -0.2 to 1.0; Lerp by deltaTime eases the material toward it.
			barrierOn = new Color(1, 1, 1, Mathf.PingPong(Time.time, 1.2f) - 0.2f);
			barrierMat.color = Color.Lerp(barrierMat.color, barrierOn, Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Deducts without checking the balance; the buttons disabled by SetButtons are the only shown
	/// guard keeping coins at 30 or more.
	/// </summary>
	public static void ChooseCoin () {
		type = ePowerUpType.POWER_UP_COIN;
		QueueStoreHandler.DecreaseCoin(30);
		PlayerController.instance.UpdateCoinLabel();
		instance.coinBarrier.SetActive(true);
	}
	
	/// <summary>
	/// Buying only shows the whistle button; the dog stop starts when ActivateWhistle runs.
	/// </summary>
	public static void ChooseWhistle () {
		type = ePowerUpType.POWER_UP_WHISTLE;
		QueueStoreHandler.DecreaseCoin(150);
		PlayerController.instance.UpdateCoinLabel();
		instance.dogWhistleButton.SetActive(true);
	}
	
	public static void ChooseBubble () {
		type = ePowerUpType.POWER_UP_BUBBLE;
		QueueStoreHandler.DecreaseCoin(200);
		PlayerController.instance.UpdateCoinLabel();
		instance.bubbleBarrier.SetActive(true);
	}
	
	/// <summary>
	/// Calling again while active restarts the timer at five seconds rather than adding to it.
	/// </summary>
	public void ActivateWhistle () {
		dogStop = true;
		dogTimer = 5.0f;
		SFXController.instance.PowerUpSFX(type);
		instance.dogWhistleButton.SetActive(false);
	}
	
	public void BarrierCrash () {
		StartCoroutine(Crash());	
	}
	
	/// <summary>
	/// Must be started as a coroutine, as BarrierCrash does; calling it directly runs nothing. The
	/// wait is in scaled time.
	/// </summary>
	public IEnumerator Crash () {
		barrierAnimation.gameObject.SetActive(true);	
		barrierAnimation["Take 001"].speed = 3;
		barrierAnimation.Play();
		yield return new WaitForSeconds (0.4f);
		barrierAnimation.gameObject.SetActive(false);	
	}
}
