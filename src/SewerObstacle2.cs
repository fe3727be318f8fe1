/*
 * Makes a pooled sewer character rise 0.8 units and sink back again and again, with a wait between
 * moves and a puff of smoke before each rise. SetObstacle picks the next target and speed. Update
 * moves the character there and then runs the wait timer, and when the timer runs out it calls
 * SetObstacle to flip direction. OnActivated puts the character back at its start and restarts the
 * cycle, and nothing in Update runs while the player is paused.
 */
using UnityEngine;

public class SewerObstacle2 : PooledEntity {

	GameObject sewerCharacter;
	Vector3 charNewPosition;
	Vector3 charStartPosition;

	bool isMove,isShowUp;
	bool isTimer;
	bool isPop;


	public GameObject coin;

	public float timerValue, timer;

	public float speed;

	public Texture smokeTexture;
	public Texture sewermanTexture;

	ParticleSystem smokeParticle;

	void Awake ()
	{
		sewerCharacter = transform.Find ("SewerMan").gameObject;
		sewerCharacter.GetComponent<Renderer> ().material.SetTexture ("_MainTex", sewermanTexture);

		smokeParticle = transform.Find ("Smoke").GetComponent<ParticleSystem> ();
		smokeParticle.GetComponent<Renderer> ().material.SetTexture ("_MainTex", smokeTexture);
		smokeParticle.GetComponent<Renderer> ().material.shader = Shader.Find ("Custom/CurvedWorld");
		charStartPosition = sewerCharacter.transform.localPosition;
	}

	private void Start()
	{
		SetObstacle ();
	}

	void Update ()
	{
		if (PlayerController.instance.isPause) {
			return;
		}

		if(isTimer)
		{
			timer -= Time.deltaTime;
			if(timer <= 0.0f)
			{
				isTimer = false;
				SetObstacle ();
				timer = timerValue;
			}
			else if(timer <= 1.5f && !isShowUp && !isPop)
			{
				isPop = true;
				smokeParticle.Play ();
			}
			return;
		}

		if(isMove)
		{
			sewerCharacter.transform.localPosition = Vector3.MoveTowards (sewerCharacter.transform.localPosition, charNewPosition, Time.deltaTime * speed);
			if (Vector3.Distance (sewerCharacter.transform.localPosition, charNewPosition) <= 0.01f) {
				if(isShowUp)
				{
					isPop = false;
					smokeParticle.Stop ();
				}
				sewerCharacter.transform.localPosition = charNewPosition;
				isTimer = true;
			}
		}
	}

	void SetObstacle ()
	{		
		isMove = true;
		// This toggles direction. A target equal to the start sends the character up 0.8 at speed
		// 8 (about 0.1 s), and any other target sends it back to the start at speed 10.
		if(charNewPosition == charStartPosition)
		{
			charNewPosition = sewerCharacter.transform.localPosition;
			charNewPosition.y += 0.8f;
			speed = 8.0f;
			isShowUp = true;
		}
		else
		{
			charNewPosition = charStartPosition;
			speed = 10.0f;
			isShowUp = false;
		}
	}

	public override void OnActivated()
	{
		coin.SetActive (true);
		sewerCharacter.transform.localPosition = charStartPosition;
		SetObstacle ();
	}

	public override void OnDeactivated()
	{
		
	}
}
