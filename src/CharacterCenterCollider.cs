using UnityEngine;

/// <summary>
/// Sits in the middle of the character list; the character it touches is the focused one, which
/// Buy buys and Select chooses.
/// </summary>
public class CharacterCenterCollider : MonoBehaviour {

	public static CharacterCenterCollider instance;
	public string characterCode;
	public Character focusedChar;
	public UILabel debugLabel;
	public UILabel partLabel;
	public GameObject buyButton;
	public GameObject selectButton;

	void Awake() {
		instance = this;
	}

	void OnTriggerEnter(Collider other) {
		Character character = other.GetComponent<Character>();
		if(character == null)
			return;

		focusedChar = character;
		characterCode = character.charName;
		partLabel.text = character.GetPart();
		ToggleButton(DatabaseController.GetRealCharIsGot(character.id - 1) == 1);

		if(CharacterListController.instance.charPreviewFocus != null)
			CharacterListController.instance.charPreviewFocus.SetActive(false);
		CharacterListController.instance.charPreviewFocus = CharacterPreview.charGO[character.charName];
		CharacterListController.instance.charPreviewFocus.SetActive(true);
	}

	/// <summary>
	/// The select button: the next run is played as the focused character.
	/// </summary>
	public void SelectCharacter() {
		PlayerPrefs.SetInt("CharacterID", focusedChar.id - 1);
		PlayerPrefs.SetString("CharacterName", focusedChar.charName);
		PlayerPrefs.Save();
		NGUIButtonController.instance.GoToMainScreen();
	}

	/// <summary>
	/// An owned character can be chosen; one not owned shows the Buy button.
	/// </summary>
	public void ToggleButton(bool isGot) {
		buyButton.SetActive(!isGot);
		selectButton.SetActive(isGot);
	}
}
