/*
 * Plays UI click sounds and character cries through one AudioSource that persists across scenes
 * and is reached through the static instance. Awake keeps the first copy, destroys any later one,
 * and applies the configured volume. Both PlaySound overloads map an object name or a type string
 * to an index into soundClip and start that clip only when nothing is already playing. PlayCharCry
 * instead replaces whatever clip is playing.
 */
using UnityEngine;

public class ButtonSoundController : MonoBehaviour
{
    public static ButtonSoundController instance;
    public AudioClip[] soundClip;
    public AudioClip[] charCry;
    public float volume;

    private AudioSource audioSource;
    private int soundIndex;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            // A later copy is destroyed immediately and returns before touching instance, so the
            // first object stays the singleton.
            DestroyImmediate(gameObject);
            return;
        }

        instance = this;
        // DontDestroyOnLoad only applies to root objects, so the object is detached from its
        // parent first.
        transform.parent = null;
        DontDestroyOnLoad(gameObject);

        audioSource = GetComponent<AudioSource>();
        audioSource.volume = volume;
    }

    public void PlaySound(GameObject obj)
    {

        // A missing SFX key counts as enabled; only a stored value other than 1 mutes the sound.
        if (PlayerPrefs.GetInt("SFX") != 1 && PlayerPrefs.HasKey("SFX"))
        {
            return;
        }

        // Select button sound type
        if (obj.name.ToLower().Contains("pause") && !PlayerController.instance.isPlay)
        {
            // Pause objects make no sound while the player is not in play, so the later pause
            // branch only runs during play; names are compared in lower case, e.g. "BackButton"
            // gives index 1.
            return;
        }
        else if (obj.name.ToLower().Contains("back") || obj.name.ToLower().Contains("overlay"))
        {
            soundIndex = 1;
        }
        else if (obj.name.ToLower().Contains("pause"))
        {
            soundIndex = 2;
        }
        else
        {
            soundIndex = 0;
        }

        // Clicks that arrive while a sound is playing are dropped rather than cutting that sound
        // off.
        if (!audioSource.isPlaying)
        {
            audioSource.clip = soundClip[soundIndex];
            audioSource.Play();
        }
    }

    public void PlaySound(string type)
    {
        if (PlayerPrefs.GetInt("SFX") != 1 && PlayerPrefs.HasKey("SFX"))
        {
            return;
        }

        switch (type)
        {
            case "back": soundIndex = 1; break;
            case "pause": soundIndex = 2; break;
            default: soundIndex = 0; break;
        }
        if (!audioSource.isPlaying)
        {
            audioSource.clip = soundClip[soundIndex];
            audioSource.Play();
        }
    }

    public void PlayCharCry(int id)
    {
        if (PlayerPrefs.GetInt("SFX", 1) != 1)
        {
            return;
        }
        else {
            
            audioSource.clip = charCry[id];
            audioSource.Play();
        }
    }
}
