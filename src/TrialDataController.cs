/*
 * Keeps a daily trial offer of two characters that are neither owned nor achievement rewards,
 * saved in PlayerPrefs. Awake makes a persistent single instance, loads the saved state, and
 * rerolls the pair when the stored short date differs from today. Static methods then read and
 * update that instance: whether to show the offer popup, which slot was picked, and how many plays
 * the picked character has left. Slots are stored by character id and restored by treating id
 * minus one as an index into the database list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class TrialDataController : MonoBehaviour {

    /// <summary>
    /// Most static methods dereference this without a null check; only ClearCurrentChar tests it.
    /// </summary>
    private static TrialDataController instance = null;

    private const string keyTrialLastDate = "trialLastDate";
    private const string keyTrialPlayNumber = "trialPlayNumber";
    private const string keyTrialActivePlay = "trialActivePlay";
    private const string keyTrialCharChosen = "trialCharChosen";
    private const string keyTrialChar_1 = "trialChar_1";
    private const string keyTrialChar_2 = "trialChar_2";
    private const string keyTrialCurrentId = "trialCurrentId";

    public int playNumber = 0;
    public int activePlay = 0;
    public eTrialCharChosen trialCharChosen = eTrialCharChosen.NONE;
    /// <summary>
    /// Trial slot in use, 0 or 1, or -1 for none; not a character id.
    /// </summary>
    public int currentCharId = -1;
    public string currentDateStr = string.Empty;

    //for testing
    public bool isTest = false;
    /// <summary>
    /// A value above 0 replaces that slot's random pick with the database entry at that index.
    /// </summary>
    public int[] testingTrialCharList = new int[2] { 0, 0 };

    public CharData[] trialCharList = new CharData[2];

    void Awake() {
        // Marked persistent before the duplicate check, so the first instance survives scene loads
        // and later copies are destroyed.
        DontDestroyOnLoad(gameObject);

        if (instance == null)
            instance = this;
        else if (instance != this)
            DestroyImmediate(gameObject);

        Load();
        CheckDate();
    }

    void OnDestroy() {
        if (instance == this)
            instance = null;
    }

    private void PopulateUnlockedList() {
        List<CharData> unlockedCharList = new List<CharData>();

        int idx1 = 0;
        int idx2 = 0;

        CharData[] charDataList = DatabaseController.RetrieveDataList();
        for (int i = 0; i < charDataList.Length; ++i) {
            if (charDataList[i].isGot == false && charDataList[i].isAchievement == false)
                unlockedCharList.Add(charDataList[i]);
        }

        // With one candidate, both slots get the same character and the state starts as CHAR_1,
        // leaving one pick before BOTH. With none, the state is BOTH, IsNeedToShowPopup stays
        // false, and the slots remain null after Reset.
        if (unlockedCharList.Count == 1) {
            trialCharChosen = eTrialCharChosen.CHAR_1;
            PlayerPrefs.SetInt(keyTrialCharChosen, (int)trialCharChosen);
        }
        else if (unlockedCharList.Count == 0) {
            trialCharChosen = eTrialCharChosen.BOTH;
            PlayerPrefs.SetInt(keyTrialCharChosen, (int)trialCharChosen);
        }

        if (unlockedCharList.Count > 0) {
            idx1 = UnityEngine.Random.Range(0, unlockedCharList.Count);
            idx2 = UnityEngine.Random.Range(0, unlockedCharList.Count);

            //ensure that the second character index doesn't equal to the first one (when more than one)
            while (unlockedCharList.Count > 1 && idx2 == idx1)
                idx2 = UnityEngine.Random.Range(0, unlockedCharList.Count);

            if (testingTrialCharList[0] > 0)
                trialCharList[0] = charDataList[testingTrialCharList[0]];
            else
                trialCharList[0] = unlockedCharList[idx1];

            if (testingTrialCharList[1] > 0)
                trialCharList[1] = charDataList[testingTrialCharList[1]];
            else
                trialCharList[1] = unlockedCharList[idx2];

            // Stored by id; Load turns these back into indices by subtracting one.
            PlayerPrefs.SetInt(keyTrialChar_1, trialCharList[0].id);
            PlayerPrefs.SetInt(keyTrialChar_2, trialCharList[1].id);
        }
    }

    private void CheckDate() {
        // In test mode the trial is reset and rerolled on every launch, and the stored date is the
        // empty string left by Reset.
        if (isTest) {
            Reset();
            PlayerPrefs.SetString(keyTrialLastDate, currentDateStr);
            PopulateUnlockedList();
            PlayerPrefs.Save();
        }
        else {
            DateTime dateTime = DateTime.Now;
            // ToShortDateString follows the current culture; any mismatch, including the empty
            // string on first run, starts a new trial day.
            string dateStr = dateTime.ToShortDateString();
            if (currentDateStr.Equals(dateStr, StringComparison.Ordinal) == false) {
                Reset();
                currentDateStr = dateStr;
                PlayerPrefs.SetString(keyTrialLastDate, currentDateStr);
                PopulateUnlockedList();
                PlayerPrefs.Save();
            }
        }
    }

    private void Load() {
        playNumber = PlayerPrefs.GetInt(keyTrialPlayNumber, 0);
        activePlay = PlayerPrefs.GetInt(keyTrialActivePlay, 0);
        trialCharChosen = (eTrialCharChosen)PlayerPrefs.GetInt(keyTrialCharChosen, 0);
        currentCharId = PlayerPrefs.GetInt(keyTrialCurrentId, -1);
        currentDateStr = PlayerPrefs.GetString(keyTrialLastDate, string.Empty);

        CharData[] charDataList = DatabaseController.RetrieveDataList();
        // Assumes each id equals its position in the database list plus one; a missing key gives
        // 1, so index 0.
        int idx1 = PlayerPrefs.GetInt(keyTrialChar_1, 1) - 1;
        int idx2 = PlayerPrefs.GetInt(keyTrialChar_2, 1) - 1;
        if (testingTrialCharList[0] > 0)
            trialCharList[0] = charDataList[testingTrialCharList[0]];
        else
            trialCharList[0] = charDataList[idx1];

        if (testingTrialCharList[1] > 0)
            trialCharList[1] = charDataList[testingTrialCharList[1]];
        else
            trialCharList[1] = charDataList[idx2];
    }

    /// <summary>
    /// Clears the fields and writes the counters without calling Save; callers save after
    /// rerolling. The character id keys are left unchanged.
    /// </summary>
    private void Reset() {
        playNumber = 0;
        activePlay = 0;
        trialCharChosen = eTrialCharChosen.NONE;
        currentCharId = -1;
        currentDateStr = string.Empty;
        trialCharList[0] = null;
        trialCharList[1] = null;

        PlayerPrefs.SetInt(keyTrialPlayNumber, instance.playNumber);
        PlayerPrefs.SetInt(keyTrialActivePlay, instance.activePlay);
        PlayerPrefs.SetInt(keyTrialCharChosen, (int)instance.trialCharChosen);
        PlayerPrefs.SetInt(keyTrialCurrentId, instance.currentCharId);
    }
    //------------------------------------------------------------------------------------
    //Check if popup is necessary or not
    public enum eTrialCharChosen {  NONE, CHAR_1, CHAR_2, BOTH }
    /// <summary>
    /// True when at most one slot was picked, playNumber is 1 or a multiple of 5 (including 0), and
    /// the TRIAL purchasable is in IsGotList.
    /// </summary>
    public static bool IsNeedToShowPopup() {
        if (instance.trialCharChosen != eTrialCharChosen.BOTH) {
            if (instance.playNumber == 1 || instance.playNumber % 5 == 0) {
                if (DatabaseController.IsGotList.IndexOf((uint)ePurchaseable.TRIAL) != -1) {
                    return true;
                }
            }
        }

        return false;
    }

    //return which one that already chosen
    public static eTrialCharChosen GetAlreadyChosenChars() {
        return instance.trialCharChosen;
    }

    //Get current char id
    public static int GetCurrentCharId() {
        // Maps the active slot to its character's id, or returns -1 when no trial is active.
        if (instance.currentCharId == -1)
            return -1;

        return instance.trialCharList[instance.currentCharId].id;
    }

    //Choosing character
    public static void ChooseCharacter(int charId) {
        // The first pick stores CHAR_1 or CHAR_2 as slot plus one; any later pick, even of the
        // same slot, marks BOTH.
        if (charId == 0 || charId == 1) {
            instance.currentCharId = charId;
            instance.activePlay = 0;

            if (instance.trialCharChosen != eTrialCharChosen.NONE)
                instance.trialCharChosen = eTrialCharChosen.BOTH;
            else
                instance.trialCharChosen = (eTrialCharChosen)(charId + 1);

            PlayerPrefs.SetInt(keyTrialActivePlay, instance.activePlay);
            PlayerPrefs.SetInt(keyTrialCurrentId, instance.currentCharId);
            PlayerPrefs.SetInt(keyTrialCharChosen, (int)instance.trialCharChosen);
            PlayerPrefs.Save();
        }
        else if (charId == -1) {
            Debug.Log("ERROR: Please use \"ClearCurrentChar()\" method to disable current character!");
        }
        else {
            Debug.Log("ERROR: Char index out of bounds!");
        }
    }

    //Clear current char data
    public static void ClearCurrentChar() {
        if (instance) {
            instance.currentCharId = -1;
            instance.activePlay = 0;

            PlayerPrefs.SetInt(keyTrialActivePlay, instance.activePlay);
            PlayerPrefs.SetInt(keyTrialCurrentId, instance.currentCharId);
            PlayerPrefs.Save();
        }
    }

    public static void IncrementPlayNumber() {
        instance.playNumber += 1;
        PlayerPrefs.SetInt(keyTrialPlayNumber, instance.playNumber);
        PlayerPrefs.Save();
    }

    public static void IncrementActivePlay() {
        // Plays count only while a slot is active; activePlay goes 1, 2, 3, and the fourth
        // increment ends the trial by clearing the slot and count.
        if (instance.currentCharId > -1) {
            instance.activePlay += 1;

            if (instance.activePlay > 3) {
                instance.activePlay = 0;
                instance.currentCharId = -1;
            }

            PlayerPrefs.SetInt(keyTrialActivePlay, instance.activePlay);
            PlayerPrefs.SetInt(keyTrialCurrentId, instance.currentCharId);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// id is a slot index, 0 or 1, not a character id.
    /// </summary>
    public static CharData GetCharData(int id) {
        return instance.trialCharList[id];
    }

    //Check 2 random chars if the purchases are already been made.
    public static void CheckCharValidity(string nameToCompare) {
        // Rebuilds the candidate list, then replaces the first not-yet-picked slot whose character
        // name matches nameToCompare; picked slots are never replaced.
        List<CharData> unlockedCharList = new List<CharData>();

        CharData[] charDataList = DatabaseController.RetrieveDataList();
        for (int i = 0; i < charDataList.Length; ++i) {
            if (charDataList[i].isGot == false && charDataList[i].isAchievement == false)
                unlockedCharList.Add(charDataList[i]);
        }

        if (instance.trialCharChosen != eTrialCharChosen.CHAR_1 && instance.trialCharChosen != eTrialCharChosen.BOTH) {
            if (instance.trialCharList[0].name.CompareTo(nameToCompare) == 0) {
                instance.ChangeCharOfIdx(0, unlockedCharList.ToArray());
                return;
            }
        }

        if (instance.trialCharChosen != eTrialCharChosen.CHAR_2 && instance.trialCharChosen != eTrialCharChosen.BOTH) {
            if (instance.trialCharList[1].name.CompareTo(nameToCompare) == 0) {
                instance.ChangeCharOfIdx(1, unlockedCharList.ToArray());
                return;
            }
        }
    }

    /// <summary>
    /// Draws until an entry differs from both slots' current ids, then stores it in slot idx. With
    /// an empty list the slot is kept, but its id is still written and saved.
    /// </summary>
    private void ChangeCharOfIdx(int idx, CharData[] lockedCharList) {
        int rnd = UnityEngine.Random.Range(0, lockedCharList.Length);

        int otherCharIdx;
        if (idx == 0)
            otherCharIdx = 1;
        else
            otherCharIdx = 0;

        if (lockedCharList.Length > 0) {
            while (trialCharList[idx].id == lockedCharList[rnd].id || trialCharList[otherCharIdx].id == lockedCharList[rnd].id) {
                rnd = UnityEngine.Random.Range(0, lockedCharList.Length);
            }

            trialCharList[idx] = lockedCharList[rnd];
        }

        if (idx == 0)
            PlayerPrefs.SetInt(keyTrialChar_1, trialCharList[0].id);
        else if (idx == 1)
            PlayerPrefs.SetInt(keyTrialChar_2, trialCharList[1].id);

        PlayerPrefs.Save();
    }
}
