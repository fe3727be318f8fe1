/*
 * Checks the rewards around a run, all driven through a Play object: coins picked up on the
 * street, the free-coin gift and gatcha button on the game-over screen, the revive offer after the
 * first death, the ad offer on every third game over and the HUD animations. Each test builds its
 * own Play in a using block, so its scene and prefs end with the test. It acts only by clicks,
 * steps and simulated waits, then reads object states, screen text and store balances. Bump is the
 * shared helper that turns a lane check into a death.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Coins, revives, ads and the HUD's effects.</summary>
public class RewardTests
{
	/// <summary>Steps into the occupied lane and waits for the death to settle.</summary>
	static void Bump(Play play)
	{
		// Blocked(-1) is paired with the left button. When it is true, pressing left walks into
		// the obstacle; otherwise pressing right does.
		play.Click(play.Blocked(-1) ? "leftButton" : "rightButton");
		// 1.5 seconds is long enough for the death to register and its popup to be up, which
		// callers assert right after.
		play.Wait(1.5f);
	}

	[Fact]
	public void StreetCoinsAreBankedAtDeathAndTheFreeGiftComesEveryTwelveHours()
	{
		// The 30 starting coins go on the Coin power-up, so the balance reads 0 mid-run and any
		// later coins come from the street.
		using (var play = new Play(1, Play.Played("soomla.balance.currency_coin", "30")))
		{
			play.Click("PowerUp");
			play.Click("Coin");
			play.StartRun();
			Assert.True(PowerUpController.instance.coinBarrier.activeSelf);
			// One queue distance ahead of the player is where the sewer obstacle and its coins are
			// placed.
			StageGenerator.instance.currentQueuePositionZ = play.Player.transform.position.z + Scenes.QueueDistance;
			StageGenerator.instance.SetSewerObstacle();
			GameObject sewer = Engine.Objects.First(go => go.GetComponent<SewerObstacle2>() != null && go.activeSelf);
			// Stepping to the sewer's side picks up 2 coins. They are counted and shown in the
			// label, but not banked until game over.
			play.Click(sewer.transform.position.x < 0 ? "leftButton" : "rightButton");
			play.Wait(0.5f);
			Assert.Equal(2, play.Player.coinReceive);
			Assert.Equal("2", play.Player.coinLabel.text);
			Assert.Equal(0, QueueStoreHandler.Coins);
			play.GameOver();
			Assert.Equal(2, QueueStoreHandler.Coins);
			Assert.True(play.Screen.ContainsKey("freeCoinObject"));
			Assert.False(Play.Find("gatchaPlay").activeSelf);
			// The gift adds 100 (2 + 100 = 102) and swaps the gift button for the gatcha button.
			play.Click("freeCoinObject");
			Assert.Equal(102, QueueStoreHandler.Coins);
			Assert.Equal("102", play.Player.coinLabel.text);
			Assert.True(Play.Find("gatchaPlay").activeSelf);
			Assert.False(Play.Find("freeCoinObject").activeSelf);

			// After a restart the gift stays hidden, so the wait between gifts carries over.
			play.Restart();
			Assert.Equal(102, QueueStoreHandler.Coins);
			Assert.False(Play.Find("freeCoinObject").activeSelf);
		}
	}

	[Fact]
	public void TheFirstDeathOffersARevivePlacedByTheDeadCauseAndTheSecondEndsTheRun()
	{
		using (var play = Play.Started())
		{
			// One scoring step first, so the run is under way before the bump.
			play.Step();
			Bump(play);
			Assert.True(play.Screen.ContainsKey("reviveOfferPopup"));
			// Only the ad revive is active here; the coin option stays hidden.
			Assert.False(Play.Find("reviveByCoin").activeSelf);
			float lane = play.Player.transform.position.x;
			play.Click("reviveByAd");
			Assert.Equal(1, Advertisement.shown);
			// The revive puts the player on the mirrored lane: a death at x = 1 resumes at x = -1.
			Assert.Equal(-lane, play.Player.transform.position.x);
			// A countdown from 3 drops by one each second, and the player stays bumped until about
			// three seconds have passed.
			Assert.Equal("3", play.Screen["resumeCountLabel"]);
			play.Wait(1f);
			Assert.Equal("2", play.Screen["resumeCountLabel"]);
			Assert.True(play.Player.isBump);
			play.Wait(2.1f);
			Assert.False(play.Player.isBump);
			Assert.True(play.Player.isPlay);

			// The second death gets no revive offer, and the game-over popup follows within a
			// second.
			Bump(play);
			Assert.False(play.Screen.ContainsKey("reviveOfferPopup"));
			play.Wait(1f);
			Assert.True(play.Screen.ContainsKey("gameOverPopup"));
		}
	}

	[Fact]
	public void EveryThirdGameOverOffersAnAdWhileOneIsReady()
	{
		using (var play = new Play(1, Play.Played()))
		{
			for (int run = 1; run <= 3; run++)
			{
				play.StartRun();
				play.GameOver();
				// Only the third game over shows adsButton; runs 1 and 2 go straight on to Retry.
				Assert.Equal(run == 3, play.Screen.ContainsKey("adsButton"));
				if (run < 3) { play.Click("Retry"); play.Wait(0.5f); }
			}
			play.Click("adsButton");
			Assert.True(UnityAdsSingleton.isSaw);
			Assert.False(Play.Find("adsButton").activeSelf);
		}
	}

	[Fact]
	public void HudEffectsSlideCycleAndHide()
	{
		using (var play = new Play(1, Play.Played("soomla.balance.currency_coin", "100")))
		{
			// Four idle seconds on the start screen hide the tap hint.
			play.Wait(4f);
			Assert.False(Play.Find("TapHint").activeSelf);
			play.StartRun();
			// The Dash text captured at run start must differ 0.2 s later, so it cycles.
			string dash = play.Screen["Dash"];
			play.Wait(0.2f);
			Assert.NotEqual(dash, play.Screen["Dash"]);
			// Ten steps bring up the praise sprite. Half a second later it has slid past x = 300,
			// and three seconds after appearing it is hidden.
			for (int i = 0; i < 10; i++) play.Step();
			Transform praise = play.Player.appreciationSprite.transform;
			Assert.True(praise.gameObject.activeSelf);
			play.Wait(0.5f);
			Assert.True(praise.localPosition.x > 300f);
			play.Wait(2.5f);
			Assert.False(praise.gameObject.activeSelf);

			play.GameOver();
			// The gatcha button's bounce tween is off again after half a second and back on within
			// two more.
			var bounce = Play.Find("gatchaPlay").GetComponent<TweenPosition>();
			Assert.True(bounce.enabled);
			play.Wait(0.5f);
			Assert.False(bounce.enabled);
			play.Wait(2f);
			Assert.True(bounce.enabled);
		}
	}
}
