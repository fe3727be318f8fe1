/*
 * Follows a whole run. It covers scoring steps with praise, the record sound and the cloud change;
 * the road and queue that keep being generated; the dog gauge that kills an idle player; a
 * pedestrian bump through game over to saved and reported scores; and restarting from game over.
 * Each test starts its own game with Play.Started and optional pref pairs. It then asserts on HUD
 * text, PlayerPrefs and the Play Games scores and achievement steps the run reported.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>A run from the first step to game over.</summary>
public class RunTests
{
	[Fact]
	public void StepsScorePraiseAndKeepTheRoadComing()
	{
		// HighScore is seeded at 20, so the record clip is checked once 20 steps reach it.
		using (var play = Play.Started("HighScore", "20", "CharacterID", "1", "CharacterName", "Master Kai", "isGotList", "'3"))
		{
			int grounds = StageGenerator.instance.groundCounter;
			for (int i = 0; i < 10; i++) play.Step();
			Assert.Equal("10", play.Screen["scoreLabel"]);
			Assert.Equal("[Appreciation-Nice]", play.Screen["appreciationSprite"]);
			for (int i = 0; i < 10; i++) play.Step();
			Assert.Same(SFXController.instance.recordClip[1], SFXController.instance.recordSound.clip);
			// At 50 points the praise turns Great and the cloud texture index becomes 1. By then
			// the ground counter has moved on by more than 10, the car obstacle is ahead and more
			// than 5 queue members are active.
			for (int i = 0; i < 30; i++) play.Step();
			Assert.Equal(50, play.Player.score);
			Assert.Equal("Appreciation-Great", play.Player.appreciationSprite.spriteName);
			Assert.Equal(1, CloudTransitionController.instance.textureIndex);
			Assert.True(StageGenerator.instance.groundCounter > grounds + 10);
			Assert.True(CarObstacle.instance.transform.position.z > 0f);
			Assert.True(Engine.Objects.Count(go => go.name.StartsWith("Queue-") && go.activeSelf) > 5);
			Assert.False(play.Player.isBump);
		}
	}

	[Fact]
	public void TheDogsGaugeFillsWarnsAndSendsTheDogThatBites()
	{
		using (var play = Play.Started())
		{
			// Without a first step the gauge stays at 0 for 3 s; it only fills once the player has
			// moved.
			play.Wait(3f);
			Assert.Equal(0f, play.Player.progressBar.value);
			play.Step();
			// 6.5 s later it is above 0.75, with the red warning and the bumper sound. Within 3
			// more seconds the dog bites, and the revive is still offered.
			play.Wait(6.5f);
			Assert.True(play.Player.progressBar.value > 0.75f);
			Assert.True(play.Player.warningRed.gameObject.activeSelf);
			Assert.True(BumperController.instance.audioSource.plays > 0);
			play.Wait(3f);
			Assert.Equal(eDeadCause.DEAD_DOG, play.Player.deadCause);
			Assert.True(play.Player.isBump);
			Assert.True(Play.Find("reviveOfferPopup").activeSelf);
		}
	}

	[Fact]
	public void BumpingEndsTheRunInTheGameOverScreenAndTheScoresAreKept()
	{
		using (var play = Play.Started())
		{
			// Three steps and the fatal move leave every saved score at 4.
			for (int i = 0; i < 3; i++) play.Step();
			play.Click(play.Blocked(-1) ? "leftButton" : "rightButton");
			play.Wait(1.5f);
			Assert.Equal(eDeadCause.DEAD_PEDESTRIAN, play.Player.deadCause);
			Assert.Equal(1, Handheld.vibrations);
			// NoThanks declines the revive. A second later the game-over popup shows the new top
			// score, and 4 has gone to prefs, the leaderboard and achievement_0's steps.
			play.Click("NoThanks");
			play.Wait(1f);
			Assert.Equal("New TopScore / 4", play.Screen["topLabel"]);
			Assert.True(play.Screen.ContainsKey("gameOverPopup"));
			Assert.Equal(4, PlayerPrefs.GetInt("HighScore"));
			Assert.Equal(4, PlayerPrefs.GetInt("LastScore"));
			Assert.Equal(4, PlayGamesPlatform.Instance.scores["leaderboard_top_score"]);
			Assert.Equal(4, PlayGamesPlatform.Instance.steps["achievement_0"]);

			play.Click("Retry");
			play.Wait(0.5f);
			Assert.Equal("Top: 4", play.Screen["topLabelTitle"]);
			// After Retry the best-score marker sits at z = 4 queue distances minus 5.
			Assert.Equal(4 * Scenes.QueueDistance - 5f, Play.Find("bestScoreLabel").transform.position.z, 3);
		}
	}

	[Fact]
	public void QuitThenPlayInTheNextFrameOrRetryAloneStartsTheNextRun()
	{
		using (var play = Play.Started())
		{
			// Each button is tried after its own game over. Quit needs Play clicked a frame later,
			// while Retry alone restarts; either way the run is on after 3 s without the start
			// popup.
			foreach (string button in new[] { "Quit", "Retry" })
			{
				play.GameOver();
				play.Click(button);
				Assert.False(play.Screen.ContainsKey("startPopup"));
				if (button == "Quit") { play.Wait(Host.FrameTime); play.Click("Play"); }
				play.Wait(3f);
				Assert.True(play.Player.isPlay);
				Assert.False(play.Screen.ContainsKey("startPopup"));
			}
			Assert.Equal(4, PlayerPrefs.GetInt("trialPlayNumber"));
		}
	}
}
