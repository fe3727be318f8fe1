using UnityEngine;

/// <summary>
/// The gacha machine of the character list scene; its parent is the machine's panel.
/// </summary>
public class GatchaController : MonoBehaviour {

	public static GatchaController instance;

	void Awake() {
		instance = this;
	}
}
