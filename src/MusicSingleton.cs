/*
 * Keeps one background-music player alive across scenes and saves the music and sound-effect
 * on/off choices in PlayerPrefs. When a scene creates a later copy, it hands its own clip to the
 * surviving instance and destroys itself, so a scene can change the track just by containing a
 * copy. SetAudioClip picks a track from the character name and restarts playback only when the
 * track actually changes.
 */
using UnityEngine;

public class MusicSingleton : MonoBehaviour {

	public static MusicSingleton instance = null;

    public AudioClip[] clip;
	int audioIndex = 0;

    public UISprite soundSprite;
	AudioSource audioSource;
    
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        
        if (instance != null && instance != this)
        {
            // If the copy has no clip, or the same clip, the current track keeps playing without a
            // restart.
            if (instance.audioSource.clip != audioSource.clip && audioSource.clip != null)
            {
                instance.audioSource.clip = audioSource.clip;
                instance.audioSource.Play();
            }
            Destroy(gameObject);
        }
        else
        {
            //set default music volume at start
            if (PlayerPrefs.HasKey("Sound"))
            {
                // Music is either 0.2 or silent, and a missing Sound key counts as on.
                audioSource.volume = (PlayerPrefs.GetInt("Sound") == 1) ? 0.2f : 0f;
            }
            else
            {
                audioSource.volume = 0.2f;
            }

            instance = this;
            transform.parent = null;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void ToggleSFXVolume()
    {
        // A missing SFX key counts as on, so the first toggle writes 0 (off). The click sound
        // plays only when switching back on.
        int onOff = (PlayerPrefs.GetInt("SFX") == 1 || !PlayerPrefs.HasKey("SFX")) ? 0 : 1;
        PlayerPrefs.SetInt("SFX", onOff);
        if (onOff == 1)
            SFXController.instance.soundON.Play();
    }
    
    public void ToggleMusicVolume()
    {
        // The current volume decides the state, not the Sound pref, so any nonzero volume counts
        // as on.
        if (audioSource.volume != 0)
        {
            audioSource.volume = 0;
            PlayerPrefs.SetInt("Sound", 0);
        }
        else
        {
            SFXController.instance.soundON.Play();
            audioSource.volume = 0.2f;
            PlayerPrefs.SetInt("Sound", 1);
        }
    }

	public void SetAudioClip (string characterName)
	{
		switch (characterName)
		{
		case "Jack Pumpkin": 	audioIndex = 1;
			break;
		case "Dracula": 		audioIndex = 1;
			break;
		case "Zombie": 			audioIndex = 1;
			break;
		case "Skelly": 			audioIndex = 1;
			break;
		case "Rocker": 			audioIndex = 2;
			break;
		case "Supa Man": 		audioIndex = 3;
			break;
		default: 				audioIndex = 0;
			break;
		}
		
		// clip must hold at least four entries, because index 3 can be chosen.
		if (audioSource.clip != clip[audioIndex])
		{
			audioSource.clip = clip[audioIndex];
			audioSource.Play();
		}
	}
}
