using UnityEngine;
using System.Collections;

/// <summary>
/// The intro before a run: shows the chosen character, then Ready and Go, and hands the run to
/// PlayerController.
/// </summary>
public class CinematicController : MonoBehaviour {

	public static CinematicController instance;
	public UISprite readyGoSprite;
	public float introDuration = 1.5f;
	private GameObject introCharacter;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Keeps a copy of the spawned character, with its skin texture, for the intro.
	/// </summary>
	public void SetCharacter(GameObject character, Texture texture) {
		introCharacter = Instantiate(character);
		introCharacter.name = "IntroChar";
		introCharacter.transform.parent = transform;
		introCharacter.transform.localPosition = Vector3.zero;
		foreach(Transform child in introCharacter.transform) {
			if(child.name != "Control" && child.name != "ball")
				child.GetComponent<Renderer>().material.SetTexture("_MainTex", texture);
		}
		introCharacter.SetActive(false);
	}

	/// <summary>
	/// Started by name from PlayerController.StartCor. The first run's Ready and Go come after the
	/// tutorial instead.
	/// </summary>
	public IEnumerator StartGame() {
		introCharacter.SetActive(true);
		yield return new WaitForSeconds(introDuration);
		introCharacter.SetActive(false);
		PlayerController.instance.StartGame();

		if(!TutorialController.isFirst) {
			readyGoSprite.SetDimensions(658, 130);
			readyGoSprite.spriteName = "Start-Ready";
			readyGoSprite.gameObject.SetActive(true);
			yield return new WaitForSeconds(1f);
			readyGoSprite.SetDimensions(580, 206);
			readyGoSprite.spriteName = "Start-Go";
		}

		// CinematicsEnd deactivates this object, which ends this coroutine.
		PlayerController.instance.CinematicsEnd();
	}
}
