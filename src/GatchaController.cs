using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The gacha of the character list scene; its parent is the gacha's panel, which holds the machine
/// and the get-character popup. A play costs 100 coins and gives one character not yet got.
/// </summary>
public class GatchaController : MonoBehaviour {

	public static GatchaController instance;
	public UILabel characterLabel;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// The list opens with the panel shown: it plays once when the game over's gacha button sent
	/// the player here, otherwise the panel is hidden until it is opened.
	/// </summary>
	void Start() {
		if (PlayerPrefs.GetString("PlayGatcha", "No") == "Yes") {
			PlayerPrefs.SetString("PlayGatcha", "No");
			Play();
		} else {
			transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Refused, and nothing taken, with fewer than 100 coins or when every character is got. A
	/// character made of parts gets one part, and is got with its last.
	/// </summary>
	public void Play() {
		List<CharData> notGot = new List<CharData>();
		foreach (CharData charData in DatabaseController.RetrieveDataList()) {
			if (!charData.isGot && !charData.isAchievement)
				notGot.Add(charData);
		}
		if (QueueStoreHandler.Coins < 100 || notGot.Count == 0)
			return;

		QueueStoreHandler.DecreaseCoin(100);
		CharData got = notGot[Random.Range(0, notGot.Count)];
		bool isWhole = got.charPart <= 1 || got.charPartGot + 1 >= got.charPart;
		if (isWhole) {
			DatabaseController.SetIsGot(got.name, true);
			DatabaseController.UpdateIsGotListValue(got.id - 1, 1);
		} else {
			DatabaseController.SetCharPartGot(got.name, got.charPartGot + 1);
		}

		NGUIButtonController.instance.gatchaMachine.SetActive(false);
		NGUIButtonController.instance.getCharacterPopup.SetActive(true);
		NGUIButtonController.instance.getCharacter.SetActive(isWhole);
		NGUIButtonController.instance.charPart.SetActive(!isWhole);
		characterLabel.text = got.name;
		CharacterListController.instance.gatchaParticle.Play();
	}
}
