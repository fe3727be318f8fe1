/*
 * Runs the intersection. A timer alternates trafficLight between false for 5 seconds and true for
 * 3, and each flip changes the light texture and fires the animator trigger. The flip waits while
 * a car is turning through, as flagged by isCarExist. Awake sets the intersection texture and
 * takes the signage and snowman meshes from TextureAtlasManager.trees. Objects staying in its
 * trigger with "Dynamic" in their name are disabled, or their parent is when they are tagged
 * "SpecialObstacle".
 */
using UnityEngine;

public class CarObstacle : MonoBehaviour {

	static public CarObstacle instance;
	public bool trafficLight;
	public float trafficTimer;
	private float redCountDown = 5;
	private float greenCountDown = 3;
	public Transform trafficLightGO;
	public Texture[] trafficTexture;
    public Texture intersectionTexture;
	public Animator anim;
	public GameObject signage;
	public GameObject snowman;
	/// <summary>
	/// Static so CarMovementController can set and clear it; Start resets it to false.
	/// </summary>
	public static bool isCarExist = false;

	void Awake(){
		instance = this;
		this.GetComponent<Renderer> ().material.SetTexture ("_MainTex", intersectionTexture);

		MeshFilter signageMesh = signage.GetComponent<MeshFilter>();
		// Signage uses the last entry of trees and the snowman uses index 8, so trees needs at
		// least nine entries.
		signageMesh.mesh = TextureAtlasManager.instance.trees [TextureAtlasManager.instance.trees.Count - 1].mesh;
		signageMesh.mesh.uv = TextureAtlasManager.instance.trees [TextureAtlasManager.instance.trees.Count - 1].uv;

		MeshFilter snowmanMesh = snowman.GetComponent<MeshFilter> ();
		snowmanMesh.mesh = TextureAtlasManager.instance.trees [8].mesh;
		snowmanMesh.mesh.uv = TextureAtlasManager.instance.trees [8].uv;
	}

	// Use this for initialization
	void Start ()
	{
		trafficTimer = redCountDown;
		trafficLight = false;
		isCarExist = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(PlayerController.instance.isPause)
		{
			return;
		}
		// Starting from 5, the timer drops to 0 or below after about 5 seconds, and the next
		// unpaused frame flips the light and reloads the timer.
		if(trafficTimer > 0f)
		{
			trafficTimer -= Time.deltaTime;
		}
		else
		{
			// While a car turns, the timer stays at or below zero, so the light flips on the first
			// frame after isCarExist clears.
			if(isCarExist)
			{
				return;
			}

			trafficLight = !trafficLight;
			anim.SetTrigger("trigChange");
			if(trafficLight)
			{
				trafficTimer = greenCountDown;
				trafficLightGO.GetComponent<Renderer>().material.SetTexture("_MainTex", trafficTexture[1]);
			}
			else
			{
				trafficTimer = redCountDown;
				trafficLightGO.GetComponent<Renderer>().material.SetTexture("_MainTex", trafficTexture[0]);
			}
		}
	}

	void OnTriggerStay (Collider other)
	{
		if(other.gameObject.name.Contains("Enemy"))
		{
			float length = transform.position.z - other.transform.position.z;
		}
		if(other.gameObject.name.Contains("Dynamic"))
		{
			// Tagged objects disable their parent so the whole group disappears together.
			if (other.gameObject.tag == "SpecialObstacle") {
				other.transform.parent.gameObject.SetActive (false);
			} else {
				other.gameObject.SetActive (false);
			}
		}
	}
}
