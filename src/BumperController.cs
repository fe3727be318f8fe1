/*
 * Sends a dog toward the sibling "Char" object while isGo is set, and switches the animator to
 * chase once it is within 0.1 units. Other code sets isGo, calls PlayBarkSound, and calls
 * RepositionDog to return it to its starting local position in idle.
 */
using UnityEngine;

public class BumperController : MonoBehaviour {

	static public BumperController instance;
	public bool isGo = false;
	public GameObject player;
	public AudioSource audioSource;
	public Animator anim;
	public float dogSpeed;
	private Vector3 originalPosition;

    // Use this for initialization
    void Awake () {
		instance = this;
		audioSource = GetComponent<AudioSource> ();
    }

	void Start ()
	{
		// The player is looked up under this object's parent, so the dog must share a parent with
		// "Char".
		player = transform.parent.transform.Find ("Char").gameObject;
		originalPosition = transform.localPosition;
	}

	// Update is called once per frame
	void Update () {
		if(PlayerController.instance.isPause)
		{
			return;
		}

		if(isGo == true)
		{
			// Moves at up to 40 units per second without overshooting the player.
			transform.position = Vector3.MoveTowards (transform.position, player.transform.position, Time.deltaTime * 40f);
			if(Vector3.Distance (transform.position, player.transform.position) < 0.1f)
			{
				isGo = false;
				anim.SetTrigger ("trigChase");
			}
		}
	}

	public void PlayBarkSound(){
		// The SFX preference defaults to 1, so the bark plays unless the setting was stored as
		// another value.
		if(PlayerPrefs.GetInt("SFX",1) == 1){
			audioSource.Play ();
		}
	}

	public void RepositionDog ()
	{
		transform.localPosition = originalPosition;
		anim.SetTrigger ("trigIdle");
	}
}
