/*
 * A pooled child obstacle. On activation it halves its x, places a wide trigger offset 8.8 units
 * toward the opposite x side, and clears the fall animation. When the player enters that trigger,
 * the child moves toward x ±0.1 at 8 units per second and plays the fall animation. Its collider
 * also turns into a solid 1-unit box.
 */
using UnityEngine;

public class ChildObstacle : PooledEntity {

	static public ChildObstacle instance;
	private Vector3 startPosition;
	private Vector3 nextPosition;
	public Texture childTex;
	public GameObject childGO;
	private bool isMove;
	private BoxCollider childCollider;
	public Animator kidAnim;

	// Use this for initialization
	void Awake () {
		instance = this;
		childCollider = GetComponent<BoxCollider>();
		childGO.GetComponent<Renderer>().material.SetTexture("_MainTex", childTex);
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerController.instance.isPause)
		{
			return;
		}

		if(isMove)
		{
			transform.position = Vector3.MoveTowards(transform.position, nextPosition, Time.deltaTime * 8f);
			if(Vector3.Distance(transform.position, nextPosition) < 0.1f)
			{
				transform.position = nextPosition;
				isMove = false;
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.name.Contains("Player"))
		{
			isMove = true;
			// After the player triggers it, the collider is a solid 1x1x1 box offset 1 in z, so
			// the player now hits it physically.
			childCollider.center = new Vector3(0f,0.8f,1f);
			childCollider.size = new Vector3(1f,1f,1f);
			childCollider.isTrigger = false;
			kidAnim.SetBool("boolFall", true);
		}
	}

	public override void OnActivated ()
	{
		startPosition = transform.position;
		// Halves world x on each activation. For example, a spawn at x 1 becomes 0.5, which
		// targets -0.1; any other x targets 0.1.
		startPosition.x = startPosition.x/2f;
		transform.position = startPosition;
		nextPosition = startPosition;
		nextPosition.x = startPosition.x == 0.5f?  -0.1f : 0.1f;

		// For example, x 0.5 puts the trigger center at local x -8.8 and x -0.5 puts it at +8.8.
		float colPlusX = startPosition.x > 0f? -8.8f : 8.8f;
		childCollider.center = new Vector3(colPlusX,0.8f,0f);
		childCollider.size = new Vector3(3f,1f,4.5f);
		childCollider.isTrigger = true;
		kidAnim.SetBool("boolFall", false);
	}

	public override void OnDeactivated ()
	{
	}

}
