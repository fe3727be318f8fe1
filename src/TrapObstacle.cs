/*
 * A pooled trap that, when touched by an object named Player, hides its model, stops the player's
 * movement and throws the player's character up and back down over one second. It then restores
 * the character's height, re-enables movement and deactivates the model's parent. OnActivated
 * rearms the trap.
 */
using UnityEngine;

public class TrapObstacle : PooledEntity
{
	const float confuseTimeMax = 1.0f;

	const float maxPlayerY = 3.0f;

	public Texture trapTexture;
	public GameObject trapModel;
	Bounds trapModelBounds;
	/// <summary>
	/// Static and filled on the first OnActivated, so OnTriggerEnter relies on an activation having
	/// happened before.
	/// </summary>
	static PlayerController player = null;
	Transform playerXform;
	float oriPlayerY;

	bool isHit;

	float confuseTimeCount;

	AudioSource audioSource;

	void Start ()
	{
		trapModel.GetComponent<Renderer>().material.SetTexture ("_MainTex", trapTexture);
		audioSource = GetComponent<AudioSource> ();
	}

	void Update ()
	{
		if (PlayerController.instance.isPause) {
			return;
		}


		if (isHit)
		{
			confuseTimeCount += Time.deltaTime;
			if (confuseTimeCount <= confuseTimeMax)
			{
				// The character follows half a sine wave: at 0.5 s it is maxPlayerY (3) above its
				// start height, and at 1 s it is back at the start.
				float newY = oriPlayerY + Mathf.Sin(Mathf.PI * confuseTimeCount / confuseTimeMax) * (maxPlayerY);
				playerXform.position = new Vector3(playerXform.position.x, newY, playerXform.position.z);
			}
			else
			{
				playerXform.position = new Vector3(playerXform.position.x, oriPlayerY, playerXform.position.z);
				player.isMoveEnabled = true;
				trapModel.transform.parent.gameObject.SetActive(false);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Player" && !isHit)
		{
			if (PlayerPrefs.GetInt ("SFX") == 1) {
				audioSource.Play ();
			}

			playerXform = player.playerChar.transform;
			oriPlayerY = playerXform.position.y;

			player.isMoveEnabled = false;
			trapModel.SetActive(false);
			isHit = true;
		}
	}

	public override void OnActivated()
	{
		trapModel.SetActive(true);
		isHit = false;
		confuseTimeCount = 0.0f;

		if (player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		}
	}

	public override void OnDeactivated()
	{
		
	}
}
