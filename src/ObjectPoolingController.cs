/*
 * Keeps a single instance across scene loads. A later copy calls ResetPooling on the existing
 * instance and then destroys itself at once. Start builds empty lists for the child, sewer, bone,
 * trap, robber and uppercut pools when childPool is empty. The prefabs, obsParent and poolAmount
 * are set in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolingController : MonoBehaviour {
    
	static public ObjectPoolingController instance;

	public GameObject childPrefab;
	[HideInInspector]public List<ChildObstacle> childPool;
	public GameObject sewerPrefab;
	[HideInInspector]public List<SewerObstacle2> sewerPool;
    public GameObject bonePrefab;
    [HideInInspector]public List<BoneObstacle> bonePool;
	public GameObject trapPrefab;
	[HideInInspector]public List<TrapObstacle> trapPool;
	public GameObject robberPrefab;
	[HideInInspector]public List<RobberObstacle> robberPool;
	public GameObject uppercutPrefab;
	[HideInInspector]public List<UppercutObstacle> uppercutPool;
	public GameObject carPrefab;
	public List<CarMovementController> carPool;

	public GameObject[] obsParent = new GameObject[6];
	public int poolAmount;
	private GameObject obj;

	void Awake ()
	{
		// Only a second, different instance takes this branch; the first one falls through and
		// registers itself.
		if (instance != null && instance != this)
		{
			instance.ResetPooling ();
			// DestroyImmediate removes the duplicate during Awake, so its Start never runs.
			DestroyImmediate (gameObject);

		}else
		{   
			instance = this;
			// Keeps this object and its pools alive across scene loads; DontDestroyOnLoad requires
			// it to be a root object.
			DontDestroyOnLoad (gameObject);
		}
	}

	void Start ()
	{
		// These lists are public and serialized, so Unity supplies childPool as an empty list. A
		// count of zero marks the pools as not yet built.
		if(childPool.Count <= 0)
		{
			childPool = new List<ChildObstacle> ();
			sewerPool = new List<SewerObstacle2> ();
            bonePool = new List<BoneObstacle>();
			trapPool = new List<TrapObstacle>();
			robberPool = new List<RobberObstacle>();
			uppercutPool = new List<UppercutObstacle>();
			for (int i = 0; i < poolAmount; i++)
			{
			}
		}
	}

	public void ResetPooling(){
		for(int i=0;i < poolAmount;i++){
		}
	}
}
