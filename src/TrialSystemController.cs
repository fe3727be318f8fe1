/*
 * Runs the trial screen that shows two characters side by side. Start builds both models from
 * TrialDataController data. If one character was already chosen, it then hides that slot and
 * centres the other. Each model is loaded from Resources, given the shared material with its
 * character's texture, moved to the Player layer and parented under its slot. Choosing a character
 * records the choice, bumps the play counters and restarts the game; exit swaps the trial popup
 * for the game-over popup.
 */
using UnityEngine;

public class TrialSystemController : MonoBehaviour
{
    public Material modelMaterial;

    /// <summary>
    /// Each per-slot array is indexed by slot 0 or 1, and CreateModel, DisableChar and
    /// RearrangeChar all read them by that same index.
    /// </summary>
    public Transform[] charXforms = new Transform[2];

    public GameObject[] charGameobjects = new GameObject[2];

    public Renderer[] charRenderers = new Renderer[2];

    public UILabel[] charLabels = new UILabel[2];
    public UIButton[] charButtons = new UIButton[2];

    void Awake()
    {
    }

    void Start()
    {
        CreateModels();
        // When neither CHAR_1 nor CHAR_2 is reported, both slots stay visible.
        if (TrialDataController.GetAlreadyChosenChars() == TrialDataController.eTrialCharChosen.CHAR_1)
        {
            DisableChar(0);
            RearrangeChar(1);
        }
        else if(TrialDataController.GetAlreadyChosenChars() == TrialDataController.eTrialCharChosen.CHAR_2)
        {
            DisableChar(1);
            RearrangeChar(0);
        }
    }

    void CreateModels()
    {
        CreateModel(0);
        CreateModel(1);
    }

    void SetPosition(int charIdx, Transform modelXform)
    {
        Vector3 position = modelXform.position;
    }

    void CreateModel(int charNo)
    {
        CharData charData = TrialDataController.GetCharData(charNo);
        
        Debug.Log(charData.name);

        // A special character loads a prefab named after it under CharObject; every other
        // character shares the Normal prefab.
        if (charData.isSpecial)
        {
            charGameobjects[charNo] = (GameObject)Instantiate(Resources.Load<GameObject>("CharObject/" + charData.name));
        }
        else {
            charGameobjects[charNo] = (GameObject)Instantiate(Resources.Load<GameObject>("CharObject/Normal"));
        }

        
        // Uses the first Renderer found on the instance or its children. The texture is looked up
        // by character name, so textureDict must hold an entry for charData.name or the dictionary
        // indexer throws.
        GameObject subModelObj = charGameobjects[charNo].GetComponentInChildren<Renderer>().gameObject;
        charRenderers[charNo] = subModelObj.GetComponent<Renderer>();
        
        subModelObj.GetComponent<Renderer>().material = modelMaterial;
        subModelObj.GetComponent<Renderer>().material.SetTexture("_MainTex", PlayerController.textureDict[charData.name]);

        Utils.ChangeLayerRecursively(charGameobjects[charNo], "Player");
        
        charGameobjects[charNo].transform.parent = charXforms[charNo];
        // Zeroing local position and rotation snaps the model onto its slot transform, and the
        // scale of 200 applies in that parent's space.
        charGameobjects[charNo].transform.localPosition = Vector3.zero;
        charGameobjects[charNo].transform.localRotation = Quaternion.identity;
        charGameobjects[charNo].transform.localScale = Vector3.one * 200f;
        SetPosition(charData.id - 1, charGameobjects[charNo].transform);

        charLabels[charNo].text = charData.name;
    }

    public void DisableChar(int charNo)
    {
        charGameobjects[charNo].SetActive(false);
        charButtons[charNo].gameObject.SetActive(false);
        charLabels[charNo].gameObject.SetActive(false);
    }

    public void RearrangeChar(int charNo)
    {
        // Moves the slot transform rather than the model to local X 0, keeping Y and Z. Doing the
        // same for the button and label centres the remaining character.
        Vector3 localPosition = charGameobjects[charNo].transform.parent.localPosition;
        charGameobjects[charNo].transform.parent.localPosition = new Vector3(0, localPosition.y, localPosition.z);

        charButtons[charNo].transform.localPosition = new Vector3(0, charButtons[charNo].transform.localPosition.y, charButtons[charNo].transform.localPosition.z);

        charLabels[charNo].transform.localPosition = new Vector3(0, charLabels[charNo].transform.localPosition.y, charLabels[charNo].transform.localPosition.z);
    }

    public void OnButtonPlay()
    {
        // Increment Total Play
        TrialDataController.IncrementPlayNumber();
        TrialDataController.IncrementActivePlay();

    }

    public void OnChooseChar1()
    {
        // ChooseCharacter takes the slot index, 0 here and 1 in OnChooseChar2, and the choice is
        // recorded before the counters and the restart.
        TrialDataController.ChooseCharacter(0);        
        OnButtonPlay();
        NGUIButtonController.instance.RestartGame();
    }

    public void OnChooseChar2()
    {
        TrialDataController.ChooseCharacter(1);
        OnButtonPlay();
        NGUIButtonController.instance.RestartGame();
    }

    public void OnExit()
    {
        NGUIButtonController.instance.DisableGameObject(NGUIButtonController.instance.trialSystemPopup);
        NGUIButtonController.instance.EnableGameObject(NGUIButtonController.instance.gameOverPopup);
    }
}
