/*
 * Drives the menus through Play: each test starts from given saved prefs, clicks buttons by name,
 * presses keys and advances time, then checks the screen map, PlayerPrefs and the player. The
 * prefs set where a test begins, for example with a run count just short of the rate reminder or
 * on a first play of the day.
 */
using UnityEngine;
using Xunit;

/// <summary>Pause and options, the back key, the rate reminder, the daily trial, and moving
/// between scenes.</summary>
public class MenuTests
{
	[Fact]
	public void PauseResumesAndTheOptionsAreKeptBetweenRuns()
	{
		using (var play = Play.Started())
		{
			play.Click("pauseButton");
			Assert.True(play.Player.isPause);
			Assert.True(play.Screen.ContainsKey("pausePopup"));
			play.Click("PauseOption");
			play.Click("Sound");
			play.Click("SFX");
			play.Click("Vibrate");
			play.Click("Camera");
			Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
			Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
			Assert.Equal("Off", PlayerPrefs.GetString("Vibration"));
			Assert.Equal("[Button-Vibrate-Off]", play.Screen["vibrateSprite"]);
			Assert.False(play.Screen.ContainsKey("soundSprite"));
			// The Camera option makes the player's second camera prefab the main camera.
			Assert.Same(play.Player.cameraPrefab[1], Camera.main);
			AudioSource buttonSound = Play.Find("ButtonSoundController").GetComponent<AudioSource>();
			Assert.True(buttonSound.plays > 0);
			int plays = buttonSound.plays;
			play.Wait(1f);
			// The back key on the options layer plays no button sound and keeps the pause popup.
			play.Press(KeyCode.Escape);
			Assert.Equal(plays, buttonSound.plays);
			Assert.True(play.Screen.ContainsKey("pausePopup"));
			play.Click("Resume");
			Assert.False(play.Player.isPause);

			// Restart saves PlayerPrefs and starts a new host on the same data folder, so the
			// sound settings must come back from the file, down to a music volume of 0.
			play.Restart();
			Assert.False(play.Screen.ContainsKey("soundSprite"));
			Assert.False(play.Screen.ContainsKey("sfxSprite"));
			Assert.Equal(0f, Play.Find("MusicSingleton").GetComponent<AudioSource>().volume);
		}
	}

	[Fact]
	public void TheBackKeyClosesPopupsInTurnAndTwoPressesQuit()
	{
		// A bare Play from played state stays on the main menu, where Option is; Started would
		// enter a run.
		using (var play = new Play(1, Play.Played()))
		{
			play.Click("Option");
			play.Click("HowToPlay");
			play.Press(KeyCode.Escape);
			Assert.True(Play.Find("optionPopup").activeSelf);
			Assert.False(Play.Find("htpPopup").activeSelf);
			play.Press(KeyCode.Escape);
			Assert.False(Play.Find("optionPopup").activeSelf);
			play.Press(KeyCode.Escape);
			Assert.Equal("[Confirm-Quit]", play.Screen["confirmationPopup"]);
			// The quit confirmation closes itself within two seconds, so only two presses in a row
			// quit.
			play.Wait(2f);
			Assert.False(play.Screen.ContainsKey("confirmationPopup"));
			play.Press(KeyCode.Escape);
			play.Press(KeyCode.Escape);
			Assert.True(play.host.Quit);
		}
	}

	[Fact]
	public void TheRateReminderComesAfterTenGameOversThenFifteenAfterLater()
	{
		// Starting ratePlayNumber at 9 makes this game over the tenth, and the tenth brings up the
		// reminder.
		using (var play = Play.Started("ratePlayNumber", "9"))
		{
			play.GameOver();
			Assert.True(play.Screen.ContainsKey("ratePopup"));
			play.Click("Later");
			Assert.Equal("Later", PlayerPrefs.GetString("rateState"));
			Assert.Equal(0, PlayerPrefs.GetInt("ratePlayNumber"));
			Assert.False(play.Screen.ContainsKey("ratePopup"));
			// Later resets the count to 0; setting it to 13 makes the loop's game overs 14 and 15,
			// and only 15 shows the popup.
			PlayerPrefs.SetInt("ratePlayNumber", 13);
			for (int gameOver = 14; gameOver <= 15; gameOver++)
			{
				play.Click("Retry");
				play.StartRun();
				play.GameOver();
				Assert.Equal(gameOver == 15, play.Screen.ContainsKey("ratePopup"));
			}
		}
	}

	[Fact]
	public void TheDailyTrialOffersTwoCharactersNotOwnedAndPlaysOneForThreeRuns()
	{
		// Without the trialLastDate that Played adds, the first game over offers the trial.
		using (var play = new Play(1, "First", "1"))
		{
			play.StartRun();
			play.GameOver();
			Assert.True(play.Screen.ContainsKey("trialSystemPopup"));
			string first = play.Screen["TrialName1"], second = play.Screen["TrialName2"];
			Assert.NotEqual(first, second);
			Assert.False(DatabaseController.RetrieveDataFromName(first).isGot);
			Assert.False(DatabaseController.RetrieveDataFromName(second).isGot);
			play.Click("TrialChar1");
			play.Wait(0.5f);
			for (int run = 0; run < 3; run++)
			{
				Assert.Equal(first, play.Player.characterName);
				play.StartRun();
				play.GameOver();
				// The third run ends without Retry, and there the used-up trial shows its popup
				// again.
				if (run < 2) play.Click("Retry");
				play.Wait(0.5f);
			}
			Assert.True(play.Screen.ContainsKey("trialSystemPopup"));
			Assert.False(play.Screen.ContainsKey("TrialName1"));
			Assert.Equal(second, play.Screen["TrialName2"]);
			play.Click("TrialExit");
			Assert.True(play.Screen.ContainsKey("gameOverPopup"));
			play.Click("Retry");
			play.Wait(0.5f);
			// Once the trial is left, the character goes back to Poi.
			Assert.Equal("Poi", play.Player.characterName);
		}
	}
}
