/*
 * Loads every prefab under Resources/CharObject once per run and caches the shared mesh of each
 * prefab's second child, keyed by prefab name, for lookup by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterMeshCollection : MonoBehaviour {

	public static CharacterMeshCollection instance;
	public static GameObject[] charObject;
	public static Dictionary<string,Mesh> charList = new Dictionary<string, Mesh>();

	// Use this for initialization
	void Awake () {
		instance = this;
		if(charObject == null)
		{
			charObject = Resources.LoadAll<GameObject>("CharObject");
			foreach(GameObject obj in charObject)
				charList.Add(obj.name,obj.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().sharedMesh);
		}
	}
	
	public Mesh GetMesh(string name)
	{
		// Throws KeyNotFoundException when no loaded prefab had this name.
		return charList[name];
	}
}
