/*
 * Two animated characters trade alternating punches until an object named Player enters the
 * trigger. Then one of them, picked at random, uppercuts the other, who rises away, and the
 * puncher repeats the uppercut every 2 s after showing a warning. If UppercutArea reports the
 * player inside when a strike lands, the player dies or loses a bubble power-up. The Killer
 * setter, or a strike that lands, ends the loop, and OnActivated rearms everything.
 */
using UnityEngine;
using System;
using System.Collections;

public class UppercutObstacle : PooledEntity 
{		
	public static UppercutObstacle instance;
	private float timerCount;
	private float timerValue = 1.25f;

	/// <summary>
	/// Index into anim of the character that flies away; the other character does the uppercuts.
	/// </summary>
	int victim; 
	public int Victim { get { return victim; } }

	int lastPuncher;

	float speed;
	float playerSpeed;

	Vector3 playerPosition,victimPosition;

	Vector3 char1Position, char2Position;

	public Texture[] texture;
	
	bool isTimer = true;

	bool isLoopingUppercut, isKiller;
	/// <summary>
	/// Setting this also ends the looping uppercut. While isKiller is true, DoLoopingUppercut stops
	/// right after hiding the warning.
	/// </summary>
	public bool Killer{set{ isKiller = value; isLoopingUppercut = false;}}

	public Animator  warningGO;
	public UppercutArea uppercutArea;

	Animator playerChar;

	public ParticleSystem particleSystem;

	[NonSerialized]
	public Animator[] anim = new Animator[2];

	Material char1Mat, char2Mat;

	void Awake ()
	{
		instance = this;
		anim[0] = transform.Find ("DynamicObstacle1").GetComponent<Animator> ();
		anim[1] = transform.Find ("DynamicObstacle2").GetComponent<Animator> ();

		char1Mat = anim [0].transform.Find ("Human").GetComponent<Renderer> ().material;
		char2Mat = anim [1].transform.Find ("Human").GetComponent<Renderer> ().material;

		char1Position = anim [0].transform.localPosition;
		char2Position = anim [1].transform.localPosition;

		warningGO.gameObject.SetActive (false);
	}

	void Update () 
	{
		if (PlayerController.instance.isPause) {
			anim [0].speed = 0.0f;
			anim [1].speed = 0.0f;
			return;
		}
		else {
			anim [0].speed = 1.0f;
			anim [1].speed = 1.0f;
		}

		if(isTimer)
		{
			if(timerCount >= 0.0f)
			{
				timerCount -= Time.deltaTime;
			}
			else
			{
				if(lastPuncher == 1)
				{
					ExchangePunch (anim[1], anim[0]);
					lastPuncher = 0;
				}
				else
				{
					ExchangePunch (anim[0], anim[1]);
					lastPuncher = 1;
				}
				timerCount = timerValue;
			}
		}

		else
		{
			// The target is recomputed 20 units above the victim every frame, so the victim keeps
			// rising until its y reaches 30 (30 + 20 = 50). Speed stays 0 for the first 0.8 s
			// after the uppercut.
			if(victimPosition.y < 50)
			{
				victimPosition = new Vector3(anim[victim].transform.position.x,anim[victim].transform.position.y + 20.0f,anim[victim].transform.position.z);
				anim[victim].transform.position = Vector3.MoveTowards (anim[victim].transform.position, victimPosition, Time.deltaTime * speed);
			}
		}

		CheckForLoopingUppercut();
	}

	void CheckForLoopingUppercut()
	{
		if (!isLoopingUppercut)
		{
			// Applies the same rise to the player's character once a landed strike has set
			// playerChar. It only moves after the death path sets playerSpeed to 20.
			if (playerChar != null && playerPosition.y < 50)
			{
				playerPosition = new Vector3(playerChar.transform.position.x,playerChar.transform.position.y + 20.0f,playerChar.transform.position.z);
				playerChar.transform.position = Vector3.MoveTowards(playerChar.transform.position, playerPosition, Time.deltaTime * playerSpeed);
			}
		}
		else
		{
			if (timerCount >= 0.0f)
			{
				timerCount -= Time.deltaTime;
			}
			else
			{
				// In looping mode a new sequence starts every 2 s: a 1 s warning followed by a 0.7
				// s strike.
				warningGO.gameObject.SetActive (true);
				warningGO.SetTrigger ("pop");
				StartCoroutine(DoLoopingUppercut());
				timerCount = 2.0f;
			}
		}
	}

    private const float cLoopUppercutTime = 2f;
    IEnumerator DoLoopingUppercut()
	{
        yield return new WaitForSeconds(1);

        warningGO.gameObject.SetActive (false);

		if (isKiller)
		{
			yield break;
		}

		if (victim == 0)
		{
			anim[1].SetTrigger ("trigUppercut");
		}
		else
		{
			anim[0].SetTrigger ("trigUppercut");
		}

		yield return new WaitForSeconds(0.7f);

		// The hit is judged from UppercutArea 0.7 s after the uppercut trigger. Clearing
		// isLoopingUppercut hands over to the player-lift branch, and isKiller blocks further
		// strikes.
		if (uppercutArea.isPlayerInArea)
		{
			playerChar = uppercutArea.player.playerChar;
			isLoopingUppercut = false;
			isKiller = true;

			if (PowerUpController.type == ePowerUpType.POWER_UP_BUBBLE)
			{
				PlayerController.instance.DeadBubble ("Uppercut");
			}
			else
			{
				// There is no death if the game is not in play or the player is already bumped.
				// playerSpeed is only raised here, so on the bubble path the character is not
				// lifted.
				if(PlayerController.instance.isPlay && !uppercutArea.player.isBump)
	            {
	                uppercutArea.player.deadCause = eDeadCause.DEAD_UPPERCUT;
	                uppercutArea.player.StartCoroutine("Dead", 1);
	                playerSpeed = 20f;
					AnalyticsController.LogEvent("PlayerStatistics", "DeadBy", "Uppercut", 1L);
				}
			}
		}
	}

	void ExchangePunch (Animator punch,Animator hit)
	{
		punch.SetTrigger ("trigPunch");
		hit.SetTrigger ("trigHit");

		punch.speed = hit.speed = 1.0f;
	}

	void UppercutPunch (Animator upperCut,Animator flyAway)
	{
		upperCut.SetTrigger ("trigUppercut");
		flyAway.SetTrigger ("trigFly");

		flyAway.speed = upperCut.speed = 1.5f;
	}

	IEnumerator OnTriggerEnter (Collider other)
	{
		// Only an entry while punches are being traded starts the uppercut, since isTimer is
		// cleared here. SetUpper does the same setup but skips the Player check and the particles.
		if (other.name == "Player" && isTimer) {
			victim = UnityEngine.Random.Range(0, 2);
			if(victim == 0)
			{
				warningGO.transform.position = anim [1].transform.position + Vector3.up * 2.5f;
				UppercutPunch (anim[1], anim[0]);
			}
			else
			{
				warningGO.transform.position = anim [0].transform.position + Vector3.up * 2.5f;
				UppercutPunch (anim[0], anim[1]);
			} 
				
			isTimer = false;
			isLoopingUppercut = true;
			timerCount = 2.0f;

			yield return new WaitForSeconds (0.8f);
			particleSystem.Play ();

			speed = 20.0f;
		}
	}

	public IEnumerator SetUpper ()
	{
		victim = UnityEngine.Random.Range(0, 2);
		if(victim == 0)
		{
			warningGO.transform.position = anim [1].transform.position + Vector3.up * 2.5f;
			UppercutPunch (anim[1], anim[0]);
		}
		else
		{
			warningGO.transform.position = anim [0].transform.position + Vector3.up * 2.5f;
			UppercutPunch (anim[0], anim[1]);
		} 

		isTimer = false;
		isLoopingUppercut = true;
		timerCount = 2.0f;

		yield return new WaitForSeconds (0.8f);

		speed = 20.0f;
	}

	public override void OnActivated()
	{
		int index = 0;
		// Texture pairs depend on the building: building 4 uses entries 2 and 3, building 6 uses 4
		// and 5, and all others, as well as any object whose name contains Samurai, use 0 and 1.
		switch (StageGenerator.instance.buildingIndex)
		{
			case 4:
				index = 2;
				break;
			case 6:
				index = 4;
				break;
			default:
				index = 0;
				break;
		}

		if (transform.name.Contains ("Samurai")) {
			index = 0;
		}


		char1Mat.SetTexture ("_MainTex", texture [index]);
		char2Mat.SetTexture ("_MainTex", texture [index + 1]);
		 
		anim [0].transform.localPosition = char1Position;
		anim [1].transform.localPosition = char2Position;

		isTimer = true;
		victimPosition.y = 0;
		playerPosition.y = 0;
		speed = 0;
		playerSpeed = 0;
		isLoopingUppercut = false;
		uppercutArea.isPlayerInArea = false;
		uppercutArea.player = null;
		playerChar = null;
	}

	public override void OnDeactivated()
	{
		isKiller = false;
	}
}
