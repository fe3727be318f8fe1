using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;

/// <summary>
/// Signs in to Google Play Games and posts the leaderboard score and the achievements, which the
/// game names by their index in achievementIds.
/// </summary>
public class GooglePlayController : MonoBehaviour {

	public static GooglePlayController instance;
	public bool isConnected;
	public string leaderboardId;
	public string[] achievementIds;

	void Awake() {
		if(instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start() {
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
			isConnected = success;
		});
	}

	public void PostScoreLeaderBoard(int score) {
		if(isConnected)
			Social.ReportScore(score, leaderboardId, (bool success) => {});
	}

	public void IncrementalAchievement(int index, int steps) {
		if(isConnected)
			PlayGamesPlatform.Instance.IncrementAchievement(achievementIds[index], steps, (bool success) => {});
	}

	public void UnlockAchievement(int index, float progress) {
		if(isConnected)
			Social.ReportProgress(achievementIds[index], progress, (bool success) => {});
	}

	/// <summary>
	/// Unlocks each character achievement (DatabaseCommonController.achievementList) whose target
	/// number of owned characters is reached.
	/// </summary>
	public void CheckAchievementCharacter() {
		int owned = DatabaseController.IsGotList.FindAll(isGot => isGot == 1).Count;
		List<int> achievements = DatabaseCommonController.instance.achievementList;
		for(int i = 0; i < achievements.Count; i++) {
			if(owned >= DatabaseCommonController.instance.achievementTarget[i])
				UnlockAchievement(achievements[i], 100f);
		}
	}
}
