/*
 * Drives a collectible bone. While it has not been picked up, it spins by `rotation` each frame
 * and bobs up and down. Each time it is enabled, it picks at random whether it is the increasing
 * kind and swaps its mesh and particle texture to match. On contact with the object named
 * "Player", it plays the particle at its own x, reports the kind to PlayerController and eases
 * toward an offset point. Once PlayerController.instance.isBoneBark is false, it disables itself
 * and resets to local (0, 0.9, 0).
 */
using UnityEngine;

public class BoneMovementController : MonoBehaviour {

	public Vector3 rotation;
	public float startLocalPositionY;
	private Vector3 gotPosition;
    public Mesh[] meshs;
	private MeshFilter meshFilter;
	private bool isGot = false;
	private bool isBark = false;

	private bool isIncrease;
	public ParticleSystem particle;
	public Texture[] boneParticleTexture;

	// Use this for initialization
	void Awake () {
		meshFilter = this.GetComponent<MeshFilter> ();
	}

	void Start ()
	{
		// This is the base height for the bob. It is recorded once in Start, so later re-enables
		// reuse the first value.
		startLocalPositionY = this.transform.localPosition.y;
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerController.instance.isPause)
		{
			return;
		}

		transform.Rotate(rotation);
		if(isGot)
		{
			// Slerp with factor deltaTime*5 covers a fraction of the remaining distance each
			// frame, so the bone eases into gotPosition instead of moving at a fixed speed.
			transform.localPosition = Vector3.Slerp (transform.localPosition, gotPosition, Time.deltaTime * 5f);
			// For the other kind, isBoneBark is not set on pickup, so unless it is already true
			// the bone vanishes on the next unpaused frame.
			if (!PlayerController.instance.isBoneBark)
			{
				gameObject.SetActive (false);
				gameObject.transform.localPosition = new Vector3 (0f, 0.9f, 0f);
				isGot = false;
			}
		}
		else
		{
			// PingPong(Time.time*0.2, 0.8) rises from 0 to 0.8 and back. So y bobs between
			// startLocalPositionY and 0.8 above it, taking 4 seconds up and 4 seconds down.
			transform.localPosition = new Vector3(this.transform.localPosition.x, Mathf.PingPong(Time.time*0.2f, 0.8f) + startLocalPositionY, this.transform.localPosition.z);
		}
	}

	void OnTriggerEnter (Collider other)
	{
        if (other.name == "Player")
        {
			Vector3 partPos = particle.transform.position;
			partPos.x = transform.position.x;
			particle.gameObject.transform.position = partPos;
			particle.Play();

            PlayerController.instance.ChangeIncrement(isIncrease);

            // Bones right of local x 1 fly off to x -3 and the others to x +2. Both rise 3 and
            // move -8 in local z.
            if (transform.localPosition.x > 1f)
            {
                gotPosition = transform.localPosition + new Vector3(-3, 3, -8);
            }
            else
            {
                gotPosition = transform.localPosition + new Vector3(2, 3, -8);
            }

            isGot = true;
            if(isIncrease){
                PlayerController.instance.isBoneBark = true;
                SFXController.instance.PlaySFX("dogBone");
                PlayerController.PickedBoneObstacle();
            }else{
                SFXController.instance.PlaySFX("blueBone");
            }
        }
	}

	void OnEnable(){
		// Range(0,10) yields 0..9, so 4..9 (six of ten) make the increasing kind and 0..3 make the
		// other. Index 0 selects the mesh and texture of the increasing kind, index 1 the other.
		int num = Random.Range (0, 10);//number greater than 3, the bone = increase
		int rand;
		if(num>3){
			isIncrease = true;
			rand = 0;
			particle.GetComponent<Renderer>().material.SetTexture("_MainTex", boneParticleTexture[0]);
		}else{
			isIncrease = false;
			rand = 1;
			particle.GetComponent<Renderer>().material.SetTexture("_MainTex", boneParticleTexture[1]);
		}

        meshFilter.mesh = meshs[rand];
	}

	void OnDisable(){
		// Clears the pickup state so a re-enabled bone bobs again instead of resuming the glide.
		isGot = false;
		gotPosition = Vector3.zero;
	}
}
