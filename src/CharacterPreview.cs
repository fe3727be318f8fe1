using UnityEngine;
using System.Collections.Generic;

public class CharacterPreview : MonoBehaviour {
	static public CharacterPreview instance;
	public static Dictionary<string, Texture> charTex = new Dictionary<string, Texture>();
	public static Dictionary<string, GameObject> charGO = new Dictionary<string, GameObject>();

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// The dictionaries are static; OnDestroy empties them, so each visit fills them with its own
		// objects.
		if (charGO.Count == 0) {
			int i =0;
			foreach (Transform t in transform)
			{
				// Child order must match characterTexture order, and each child needs a renderer
				// on its second child.
				t.GetChild(1).GetComponent<Renderer>().material.SetTexture("_MainTex", 
				                CharacterListController.instance.characterTexture[i]);
				charGO.Add(t.name, t.gameObject);
				t.gameObject.SetActive(false);
				i++;
			}
		}
	}

	void OnDestroy() {
		charGO.Clear();
	}
}
