using UnityEngine;

/// <summary>
/// The character list scene: the preview textures and the preview of the focused character.
/// </summary>
public class CharacterListController : MonoBehaviour {

	public static CharacterListController instance;
	public Texture[] characterTexture;
	public GameObject charPreviewFocus;
	public ParticleSystem gatchaParticle;

	void Awake() {
		instance = this;
	}

	public void ResetRestart() {
		PlayerPrefs.SetInt("isRestart", 0);
	}

	public void StopGatchaParticle() {
		gatchaParticle.Stop();
	}
}
