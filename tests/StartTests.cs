/*
 * Checks what happens before and at the start of a run: the scene loaded at start-up and the
 * fallback character, the intro and Ready/Go sequence with the road laid ahead, the first-run
 * tutorial that masks the blocked side, and the keyboard shortcuts. Tests seed prefs through
 * Play's constructor. Passing "First", "1" skips the tutorial, while new Play() with no prefs
 * shows it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Start-up, the intro, the first-run tutorial, the debug keys.</summary>
public class StartTests
{
	[Fact]
	public void StartUpLoadsTheMainSceneBesideTheLoadingSceneAndFallsBackToPoi()
	{
		// Saved character 5, "Comedian", loads as Poi instead, with CharacterID reset to 0 and
		// gauge icon 0.
		using (var play = new Play(1, "CharacterID", "5", "CharacterName", "Comedian"))
		{
			// Level 1 is loaded, while the loading controller object remains and its UI is hidden.
			Assert.Equal(1, Application.loadedLevel);
			Assert.NotNull(Play.Find("LoadingController"));
			Assert.False(Play.Find("LoadingUI").activeSelf);
			Assert.Equal("Poi", play.Player.characterName);
			Assert.Equal(0, PlayerPrefs.GetInt("CharacterID"));
			Assert.Equal("Gauge-Icon-0", play.Player.playerIcon.spriteName);
		}
	}

	[Fact]
	public void PlayRunsTheIntroThenReadyGoAndLaysTheRoadAhead()
	{
		using (var play = new Play(1, "First", "1"))
		{
			Transform body = play.Player.transform.Find("Char/Body");
			Assert.Equal("Poi", body.GetComponent<Renderer>().material.mainTexture.name);
			// The road is ready before Play: ten ground pieces are active, and the ground front is
			// more than 40 ahead of the player.
			Assert.Equal(10, Engine.Objects.Count(go => go.name.StartsWith("Ground-") && go.GetComponent<BuildingController>() != null && go.activeSelf));
			Assert.True(StageGenerator.instance.currentGroundPositionZ > play.Player.transform.position.z + 40);

			play.Click("Play");
			Assert.True(Play.Find("IntroChar").activeInHierarchy);
			Assert.False(play.Player.isPlay);
			// 1.6 s after Play, the intro ends and play begins with Ready, the dark green
			// background and Cloud0. 1.1 s later it shows Go with score 0 and the cinematic off,
			// and a second after that the sprite is gone.
			play.Wait(1.6f);
			Assert.True(play.Player.isPlay);
			Assert.Equal("[Start-Ready]", play.Screen["readyGoSprite"]);
			Assert.Equal(new Color(0f, 28f / 255f, 8f / 255f).g, Camera.main.backgroundColor.g);
			Assert.Equal("Cloud0", Camera.main.transform.Find("Cloud").GetComponent<Renderer>().material.mainTexture.name);
			play.Wait(1.1f);
			Assert.Equal("[Start-Go]", play.Screen["readyGoSprite"]);
			Assert.Equal("0", play.Screen["scoreLabel"]);
			Assert.False(CinematicController.instance.gameObject.activeSelf);
			play.Wait(1f);
			Assert.False(play.Screen.ContainsKey("readyGoSprite"));
		}
	}

	[Fact]
	public void TheTutorialMasksTheBlockedSideForFiveStepsThenShowsReadyGoOnce()
	{
		using (var play = new Play())
		{
			play.Click("Play");
			play.Wait(1.6f);
			Assert.True(TutorialController.isFirst);
			Assert.Equal("[Hand-Cursor]", play.Screen["handCursor"]);
			Assert.Equal("[Mask]", play.Screen["leftMask"]);
			// host.Click returns false for the masked left button.
			Assert.False(play.host.Click("leftButton"));
			for (int i = 0; i < 5; i++)
			{
				// Each of the five moves presses whichever button is enabled, the free side. None
				// of them bumps, and none scores, so the score stays 0.
				play.Click(Play.Find("leftButton").GetComponent<UIButton>().isEnabled ? "leftButton" : "rightButton");
				play.Wait(0.4f);
				Assert.False(play.Player.isBump);
			}
			Assert.Equal(0, play.Player.score);
			// A full mask then covers the screen. It refuses a click at once but takes one after 1
			// s, which starts Ready/Go and saves First = 1.
			Assert.True(Play.Find("fullMask").activeSelf);
			Assert.False(play.host.Click("Mask"));
			play.Wait(1f);
			play.Click("Mask");
			Assert.Equal("[Start-Ready]", play.Screen["readyGoSprite"]);
			play.Wait(1f);
			Assert.Equal("[Start-Go]", play.Screen["readyGoSprite"]);
			Assert.Equal(1, PlayerPrefs.GetInt("First"));

			// After a restart the tutorial is not repeated.
			play.Restart();
			Assert.False(TutorialController.isFirst);
		}
	}

	[Fact]
	public void DebugKeysStartTheGameStepAndReloadTheLevel()
	{
		using (var play = new Play(1, "First", "1"))
		{
			// P starts the game and hides the start popup; within 2.8 s play begins.
			play.Press(KeyCode.P);
			Assert.False(Play.Find("startPopup").activeSelf);
			play.Wait(2.8f);
			Assert.True(play.Player.isPlay);
			// The keys move like the buttons: D or right arrow when the left side is blocked, A or
			// left arrow otherwise. Two free moves score 2.
			play.Press(play.Blocked(-1) ? KeyCode.D : KeyCode.A);
			play.Wait(0.4f);
			play.Press(play.Blocked(-1) ? KeyCode.RightArrow : KeyCode.LeftArrow);
			play.Wait(0.4f);
			Assert.Equal(2, play.Player.score);
			// S returns to the start popup with score 0 within 0.1 s, and Play then starts again.
			play.Press(KeyCode.S);
			play.Wait(0.1f);
			Assert.Equal(0, play.Player.score);
			Assert.True(Play.Find("startPopup").activeSelf);
			play.Click("Play");
			play.Wait(2.8f);
			Assert.True(play.Player.isPlay);
		}
	}
}
