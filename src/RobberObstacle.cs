/*
 * A pooled shooter obstacle. While not Killer, it counts delayCount down and, at zero, moves
 * bulletObject 4 units along local z at `speed`. On arrival it hides the bullet, snaps it back,
 * plays the shot sound if SFX is 1, and restarts the delay from delayValue. Pausing freezes the
 * animator and all of this. Awake textures the bullet and calls the overridable ChangeTexture, and
 * each activation clears Killer.
 */
using UnityEngine;

public class RobberObstacle : PooledEntity {

    public GameObject bulletObject;
    private Vector3 nextPosition;
    private Vector3 startPosition;
    public float speed;
    public float delayCount;
    public float delayValue;
    public Texture[] texture;
    private Animator anim;
    private AudioSource audioSource;

    private bool isKiller;
    public bool Killer{
        get{ 
            return isKiller;
        }set{
            isKiller = value;
        }
    }

    void Awake(){
        bulletObject.GetComponent<Renderer>().material.SetTexture("_MainTex", texture[2]);
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        ChangeTexture();
    }

    void Start()
    {
        // Both ends of the shot path come from the bullet's authored local position in Start, so
        // the bullet must start at the muzzle in the prefab.
        nextPosition = startPosition = bulletObject.transform.localPosition;
        nextPosition.z = nextPosition.z + 4;
    }

    void Update()
    {
        if (PlayerController.instance.isPause)
        {
            anim.speed = 0f;
            return;
        }
        else if (anim.speed != 1f)
        {
        }

        anim.speed = 1f;

        // For example, with delayValue 2 the bullet fires after a 2-second wait. While Killer is
        // true, firing stops but the delay keeps counting down, so clearing Killer fires at once.
        if (delayCount <= 0 && !Killer)
        {
            bulletObject.SetActive(true);
            bulletObject.transform.localPosition = Vector3.MoveTowards(bulletObject.transform.localPosition, nextPosition, Time.deltaTime * speed);
            if(Vector3.Distance(bulletObject.transform.localPosition, nextPosition) < 0.1f)
            {
                bulletObject.SetActive(false);
                bulletObject.transform.localPosition = startPosition;
                // GetInt without a default returns 0 for an unset key, so the shot stays silent
                // until SFX is stored as 1.
                if(PlayerPrefs.GetInt("SFX") == 1){
                    audioSource.Play();
                }
                delayCount = delayValue;
            }
        }
        else
        {
            delayCount -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Virtual so subclasses can texture different children. It is called from Awake, so the named
    /// children must exist by then.
    /// </summary>
    public virtual void ChangeTexture()
    {
        transform.Find("PoliceThief").GetComponent<Renderer>().materials[0].SetTexture("_MainTex", texture[0]);
        transform.Find("PoliceThief").GetComponent<Renderer>().materials[1].SetTexture("_MainTex", texture[1]);
    }

	public override void OnActivated ()
	{
		// Each reuse from the pool re-arms firing.
		Killer = false;
	}

	public override void OnDeactivated ()
	{
	}

}
