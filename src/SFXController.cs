/*
 * Plays sound effects on separate audio sources, each gated by the SFX preference, which Awake
 * sets to 1 (on) when missing. Power-up sounds use one source and named effects another.
 */
using UnityEngine;

public class SFXController : MonoBehaviour {
	
	public static SFXController instance;
	
	public AudioSource soundON;
	public AudioSource recordSound;
	public AudioSource miscSound;
	public AudioSource stepSound;
	public AudioSource powerUpSound;
	
	public AudioClip bump, carBump, normalWalk;
	public AudioClip dogBoneSFX, blueBoneSFX, dogCaught, bulletShot;
	public AudioClip whistleSound, bubbleSound;
	public AudioClip[] recordClip;
	
	void Awake () {
		instance = this;
		
		if (!PlayerPrefs.HasKey("SFX")) {
			PlayerPrefs.SetInt("SFX", 1);	
		}
	}
	
	/// <summary>
	/// Any other type, such as the coin power-up, leaves the previous clip in place and replays it.
	/// </summary>
	public void PowerUpSFX (ePowerUpType type) {
		if (type == ePowerUpType.POWER_UP_WHISTLE) {
			powerUpSound.clip = whistleSound;	
		} else if (type == ePowerUpType.POWER_UP_BUBBLE){
			powerUpSound.clip = bubbleSound;	
		}
		
		if (PlayerPrefs.GetInt("SFX") == 1) {
			powerUpSound.Play();	
		}
	}
	
	public void PlaySFX (string clipName) {
		// An unknown name leaves the clip from the previous call, which then plays again.
		switch(clipName) {
			case "bump":
				miscSound.clip = bump;
				break;
			case "bumpCar":
				miscSound.clip = carBump;
				break;
			case "blueBone":
				miscSound.clip = blueBoneSFX;
				break;
			case "dogBone":
				miscSound.clip = dogBoneSFX;
				break;
			case "dogCaught":
				miscSound.clip = dogCaught;
				break;
			case "bullet":
				miscSound.clip = bulletShot;
				break;
		}
		
		if (PlayerPrefs.GetInt("SFX") == 1) {
			miscSound.Play();	
		}
	}
	
	public void PlayButtonSound (GameObject obj) {
		// Just forwards to ButtonSoundController.
		ButtonSoundController.instance.PlaySound(obj);
	}
}
