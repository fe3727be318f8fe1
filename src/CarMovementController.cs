/*
 * Moves one of a pair of cars (carNo 1 and 2) along -z at 25 units per second. A car may make a
 * 90-degree turn after entering the intersection trigger "Obstacle1". The static isMove is shared
 * by every car and holds them at the light, though car 2 keeps going while it is not turning.
 * ResetCar respawns a car: it picks a mesh range by stage, decides whether car 2 runs this time,
 * and places car 2 8 units past car 1 in z.
 */
using UnityEngine;

public class CarMovementController : MonoBehaviour {

	private Vector3 startPosition;
	private Vector3 targetPosition;
	private Quaternion startRotation;
	private Quaternion targetRotation;
	/// <summary>
	/// Each car keeps its own speed; its SetTurn, turn point and ResetCar change it.
	/// </summary>
	private float speed = 25f;
	/// <summary>
	/// Static, so one car setting it false halts all cars except car 2 while car 2 is going
	/// straight.
	/// </summary>
	public static bool isMove = true;
	public int carNo;
	/// <summary>
	/// Static and written only by car 1 in ResetCar; car 2 reads it to decide whether to park and
	/// hide.
	/// </summary>
	public static bool isSingleCar;
	public bool isTurn;
	private int randInt;
	public MeshFilter carMesh;
	private int randMesh;
	public Renderer[] rickshawRen;
	public Texture2D[] rickshawTex;
	public GameObject rickshawObj;
	public CarMovementController otherCar;

	// Use this for initialization
	void Start ()
	{
		for(int i=0;i<rickshawRen.Length;i++)
		{
			rickshawRen[i].material.SetTexture("_MainTex", rickshawTex[i]);
		}

		speed = 25f;
		startPosition = this.transform.position;
		// Spawns at the current ground segment's z from StageGenerator, replacing the scene z.
		startPosition.z = StageGenerator.instance.currentGroundPositionZ;
		startRotation = this.transform.rotation;
		targetRotation = startRotation;

		this.transform.position = startPosition;
	}

	// Update is called once per frame
	void Update () {
		if(PlayerController.instance.isPause)
		{
			return;
		}

		// A turning car only advances while isMove is true, whatever its carNo.
		if(isMove || (carNo == 2 && !isTurn))
		{
			if(!isTurn)
			{
				// The target is always 5 units further down -z, so the car advances
				// speed*deltaTime each frame.
				transform.position = Vector3.MoveTowards (this.transform.position, new Vector3(transform.position.x, transform.position.y, transform.position.z - 5f), Time.deltaTime * speed);
			}
			else
			{
				// Marks the intersection busy so CarObstacle holds the light until the car leaves
				// "Obstacle1".
				CarObstacle.isCarExist = true;
				// The first leg ends at the point set by SetTurn. Within 0.1 of it, the car
				// rotates 90 degrees and heads for a point 30 units down -x at 15 units per
				// second.
				if(Vector3.Distance (transform.position, targetPosition) < 0.1f)
				{
					transform.Rotate(0,90,0);
					speed = 15f;
					targetPosition = new Vector3(transform.position.x - 30f, transform.position.y, transform.position.z);
				}
				else
				{
					transform.position = Vector3.MoveTowards (this.transform.position, targetPosition, Time.deltaTime * speed);
				}
			}
		}
		else
		{
			// Only car 1 releases the shared stop, and only once CarObstacle.trafficLight is
			// false.
			if(carNo == 1 && !CarObstacle.instance.trafficLight)
			{
				isMove = true;
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		// randInt comes from Range(1,10), which is 1..9, so 5..9 (five of nine) make car 1 turn.
		if(carNo == 1 && other.name == "Obstacle1" && randInt > 4)
		{
			SetTurn();

			// Car 2 turns with it only when a pair is running and car 2 is within 10 units.
			if(!isSingleCar && Vector3.Distance(otherCar.transform.position, this.transform.position) < 10f)
			{
				otherCar.SetTurn();
			}

			if(CarObstacle.instance.trafficLight)
			{
				isMove = false;
			}
		}
	}
	/// <summary>
	/// The first turning leg is 4.5 units down -z for car 1 and 12.5 for car 2, at 6 units per
	/// second. Any other carNo keeps the old targetPosition.
	/// </summary>
	public void SetTurn(){
		this.isTurn = true;
		speed = 6f;
		if(carNo == 1)
		{
			targetPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z - 4.5f);
		}
		else if(carNo == 2)
		{
			targetPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z - 12.5f);
		}
	}

	void OnTriggerExit (Collider other)
	{
		// A turning car leaving "Obstacle1" clears the busy flag and respawns. Any car leaving
		// "RecycleCollider" respawns too.
		if(isTurn && other.name == "Obstacle1")
		{
			CarObstacle.isCarExist = false;
			ResetCar();
		}
		else if(other.name == "RecycleCollider")
		{
			ResetCar();
		}
	}

	public void ResetCar ()
	{
		randInt = Random.Range (1,10);

		int start;
		int bonusTime = 3;
		// Range(start, start+bonusTime) excludes the top. The default gives indices 0..2, case 2
		// gives 3..5 and case 7 gives 6..8. Case 4 gives -1..2, where -1 means the rickshaw. Case
		// 6 gives Range(9,9), which returns 9.
		switch (StageGenerator.instance.buildingIndex) {
		case 2:
			start = 3; //Snowy - snowman
			break;
		case 4:
			start = -1; //Festive - rickshaw
			bonusTime = 4;
			break;
		case 6:
			start = 9; //Car castle - only cars
			bonusTime= 0;
			break;
		case 7:
			start = 6; //Cinema - taxi
			break;
		default:
			start = 0;
			break;
		}
		randMesh = Random.Range (start, start+bonusTime);
		if (randMesh == -1) {
			carMesh.gameObject.SetActive (false);
			rickshawObj.SetActive (true);
		} else {
			rickshawObj.SetActive (false);
			carMesh.gameObject.SetActive (true);
			// The mesh and its UVs come from the TextureAtlasManager.cars entry at that index.
			carMesh.mesh = TextureAtlasManager.instance.cars [randMesh].mesh;
			carMesh.mesh.uv = TextureAtlasManager.instance.cars [randMesh].uv;
		}

		if(carNo == 1)
		{
			// Range(0,10) > 5 holds for 6..9, so car 2 joins in four of ten resets.
			int rand = Random.Range(0,10);
			if(rand > 5)
			{
				isSingleCar = false;
			}
			else
			{
				isSingleCar = true;
			}

			this.transform.rotation = startRotation;
			startPosition = new Vector3(startPosition.x, transform.position.y, StageGenerator.instance.currentGroundPositionZ);
            
			this.transform.position = startPosition;

			// If a pair is wanted and car 2 is inactive, car 2 is enabled and reset at once, so it
			// places itself relative to car 1. If car 2 is still active, car 1 disables itself
			// instead.
			if(!isSingleCar && !otherCar.gameObject.activeSelf)
			{
				otherCar.gameObject.SetActive(true);
				otherCar.ResetCar();
			}
			else if(otherCar.gameObject.activeSelf)
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			// Car 2 always re-enables car 1. With no pair, car 2 parks at (3000, y, 3000) and
			// disables itself; otherwise it spawns 8 units past car 1 in z.
			otherCar.gameObject.SetActive(true);
			if(isSingleCar)
			{
				transform.position = new Vector3(3000f, transform.position.y, 3000f);
				gameObject.SetActive(false);
			}
			else
			{
				this.transform.rotation = startRotation;
				startPosition = new Vector3(startPosition.x, transform.position.y, otherCar.transform.position.z + 8f);
				this.transform.position = startPosition;
			}
		}

		// Every reset ends going straight at 25 units per second.
		isTurn = false;
		speed = 25f;
	}
}
