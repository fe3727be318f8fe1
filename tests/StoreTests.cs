/*
 * Covers leaving the game scene for the character list (level 2) and coming back, the gatcha that
 * spends 100 coins on a character, dragging and selecting characters, in-app purchase and restore,
 * sharing, and analytics. Tests read state through QueueStoreHandler, DatabaseController and
 * PlayerPrefs. They read analytics through play.Hits, text lines beginning "screen", "event",
 * "timing", "social" or "transaction". The static switches StoreInventory.BillingPaysForTests and
 * SoomlaProfile.CancelsLoginForTests settle whether a purchase is paid and whether a login is
 * cancelled, so tests set them before acting.
 */
using System.Linq;
using Soomla.Profile;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>The scenes, the store, sharing and analytics.</summary>
public class StoreTests
{
	/// <summary>
	/// Builds a game seeded with the given prefs, opens the character list and checks that level 2
	/// is loaded; the caller disposes the result.
	/// </summary>
	static Play InList(params string[] prefs)
	{
		var play = new Play(1, Play.Played(prefs));
		play.Click("CharacterList");
		play.Wait(0.5f);
		Assert.Equal(2, Application.loadedLevel);
		return play;
	}

	[Fact]
	public void TheCharacterListIsReachedWithThePoolsCleardAndLeftByBackOrTheBackKey()
	{
		using (var play = Play.Started())
		{
			// Quitting from pause resets the score to 0 and shows the start popup.
			play.Step();
			play.Click("pauseButton");
			play.Click("PauseQuit");
			play.Wait(0.5f);
			Assert.Equal(0, play.Player.score);
			Assert.True(play.Screen.ContainsKey("startPopup"));
			play.Click("CharacterList");
			play.Wait(0.1f);
			Assert.Equal(2, Application.loadedLevel);
			// Entering the list leaves no queue member active and logs the scene-change timing.
			// The focus starts on Master Kai.
			Assert.DoesNotContain(Engine.Objects, go => go.GetComponent<QueueController>() != null && go.activeSelf);
			Assert.Contains(play.Hits, hit => hit.StartsWith("timing Loading/MainGameSceneToCharacterListScene/MainGameScene/"));
			Assert.Equal("Master Kai", CharacterCenterCollider.instance.characterCode);
			Assert.True(CharacterListController.instance.charPreviewFocus.activeSelf);
			play.Click("OpenGatcha");
			// Escape with the gatcha popup open keeps level 2; only once the popup is closed does
			// Escape return to level 1.
			play.Press(KeyCode.Escape);
			Assert.Equal(2, Application.loadedLevel);
			play.Click("CloseGatcha");
			play.Press(KeyCode.Escape);
			play.Wait(0.1f);
			Assert.Equal(1, Application.loadedLevel);
			Assert.True(play.Screen.ContainsKey("startPopup"));
			play.Click("CharacterList");
			play.Wait(0.1f);
			// The Back button also returns to level 1.
			play.Click("Back");
			play.Wait(0.1f);
			Assert.Equal(1, Application.loadedLevel);
		}
	}

	[Fact]
	public void TheGameOversGatchaButtonPlaysOnceForACharacterAndTheBackKeyClosesItsPopup()
	{
		// 150 coins pay for one gatcha, leaving 150 - 100 = 50.
		using (var play = Play.Started("soomla.balance.currency_coin", "150", "isGotList", "'31"))
		{
			play.GameOver();
			play.Click("gatchaPlay");
			play.Wait(0.5f);
			// The character named in the popup is marked got both in the data list and in the real
			// flags, which are indexed from id - 1.
			CharData got = DatabaseController.RetrieveDataFromName(play.Screen["gatchaCharacterName"]);
			Assert.True(got.isGot);
			Assert.Equal(1, DatabaseController.GetRealCharIsGot(got.id - 1));
			Assert.Equal(50, QueueStoreHandler.Coins);
			// PlayGatcha is set to No and the machine is hidden while the particle plays. Escape
			// closes the popup, brings the machine back and stops the particle.
			Assert.Equal("No", PlayerPrefs.GetString("PlayGatcha"));
			Assert.False(Play.Find("gatchaMachine").activeSelf);
			Assert.True(CharacterListController.instance.gatchaParticle.isPlaying);
			play.Press(KeyCode.Escape);
			Assert.False(Play.Find("getCharacterPopup").activeSelf);
			Assert.True(Play.Find("gatchaMachine").activeSelf);
			Assert.False(CharacterListController.instance.gatchaParticle.isPlaying);
			Assert.Equal(100.0, GooglePlayGames.PlayGamesPlatform.Instance.progress["achievement_20"]);
			Assert.False(GooglePlayGames.PlayGamesPlatform.Instance.progress.ContainsKey("achievement_21"));

			// After a restart the gatcha panel stays hidden and the balance stays 50, so the
			// button plays only once.
			play.Restart();
			play.Click("CharacterList");
			play.Wait(0.5f);
			Assert.False(Play.Find("gatchaPanel").activeSelf);
			Assert.Equal(50, QueueStoreHandler.Coins);
		}
	}

	[Fact]
	public void TheGatchaIsRefusedWithFewerThanAHundredCoins()
	{
		// 99 coins, one short: the panel is hidden, PlayGatcha changes nothing, and a single
		// character is still owned.
		using (var play = InList("soomla.balance.currency_coin", "99"))
		{
			Assert.False(Play.Find("gatchaPanel").activeSelf);
			play.Click("OpenGatcha");
			play.Click("PlayGatcha");
			Assert.Equal(99, QueueStoreHandler.Coins);
			Assert.False(play.Screen.ContainsKey("getCharacterPopup"));
			Assert.Single(DatabaseController.RetrieveDataList(), data => data.isGot);
		}
	}

	[Fact]
	public void DraggingFocusesACardAndTheSelectedOnePlaysTheNextRunsAfterARestartToo()
	{
		// The focused card first shows buyButton. Dragging by -1 focuses Walkman, whose card shows
		// no buy button.
		using (var play = InList("isGotList", "'5"))
		{
			Assert.True(play.Screen.ContainsKey("buyButton"));
			Assert.True(play.host.Drag(-1));
			Assert.Equal("Walkman", play.Screen["PreviewName"]);
			Assert.False(play.Screen.ContainsKey("buyButton"));
			// Selecting returns to level 1. Walkman plays this run and the one after a restart,
			// saved as CharacterID 2.
			play.Click("selectButton");
			play.Wait(0.5f);
			Assert.Equal(1, Application.loadedLevel);
			play.StartRun();
			Assert.Equal("Walkman", play.Player.characterName);
			play.Restart();
			Assert.Equal("Walkman", play.Player.characterName);
			Assert.Equal(2, PlayerPrefs.GetInt("CharacterID"));
		}
	}

	[Fact]
	public void ASecondVisitToTheListShowsOnlyTheFocusedPreview()
	{
		// On the second visit only one preview object is active, the focused Master Kai.
		using (var play = InList())
		{
			play.Click("Back");
			play.Wait(0.5f);
			play.Click("CharacterList");
			play.Wait(0.5f);
			Assert.Equal("Master Kai", play.Screen["PreviewName"]);
			Assert.Single(CharacterPreview.charGO.Values, preview => preview.activeSelf);
			Assert.True(CharacterListController.instance.charPreviewFocus.activeSelf);
		}
	}

	[Fact]
	public void BillingAnswersUnpaidSoBuyUnlocksNothing()
	{
		using (var play = InList())
		{
			// The offline price reads USD0.99. With billing unpaid, buying leaves Master Kai's
			// flag at 0 and the buy button in place.
			Assert.Equal("USD0.99", QueueStoreHandler.GetOfflinePrice("Master Kai"));
			play.Click("buyButton");
			Assert.Equal(0, DatabaseController.GetRealCharIsGot(1));
			Assert.True(play.Screen.ContainsKey("buyButton"));
		}
	}

	[Fact]
	public void APaidPurchaseUnlocksTheCharacterForGood()
	{
		using (var play = InList())
		{
			// With billing paying, the purchase unlocks the character, swaps buy for select,
			// writes the name to debugLabel and logs a transaction and a purchase event.
			StoreInventory.BillingPaysForTests = true;
			play.Click("buyButton");
			Assert.True(DatabaseController.RetrieveDataFromName("Master Kai").isGot);
			Assert.Equal(1, DatabaseController.GetRealCharIsGot(1));
			Assert.True(play.Screen.ContainsKey("selectButton"));
			Assert.Equal("Master Kai", play.Screen["debugLabel"]);
			Assert.Contains("transaction order.1/Master Kai/0.99/USD", play.Hits);
			Assert.Contains("event Market Purchased/Item Purchased/Master Kai/1", play.Hits);

			// The unlock survives a plain restart. After Restart(1, true) the character is still
			// got and firstTimeIAP_Restored is 1.
			play.Restart();
			Assert.Equal(1, DatabaseController.GetRealCharIsGot(1));
			play.Restart(1, true);
			Assert.True(DatabaseController.RetrieveDataFromName("Master Kai").isGot);
			Assert.Equal(1, PlayerPrefs.GetInt("firstTimeIAP_Restored"));
		}
	}

	[Fact]
	public void TheFirstStartsRestoreOwnsNoUnpaidBalanceOfTheDataFolder()
	{
		// A seeded Zeus balance of 1 with no purchase does not become ownership, while the first
		// start still sets firstTimeIAP_Restored.
		using (var play = new Play(1, "soomla.balance.Zeus", "1"))
		{
			CharData zeus = DatabaseController.RetrieveDataFromName("Zeus");
			Assert.False(zeus.isGot);
			Assert.Equal(0, DatabaseController.GetRealCharIsGot(zeus.id - 1));
			Assert.Equal(1, PlayerPrefs.GetInt("firstTimeIAP_Restored"));
		}
	}

	[Fact]
	public void SharingLogsInPostsAndChecksTheButton()
	{
		using (var play = Play.Started())
		{
			// Four steps give the score of 4 quoted in the post.
			for (int i = 0; i < 4; i++) play.Step();
			play.GameOver();
			// With login cancelled, two clicks post nothing. Once login is allowed, two clicks log
			// in and leave exactly one post.
			SoomlaProfile.CancelsLoginForTests = true;
			play.Click("fbButton");
			play.Wait(0.1f);
			play.Click("fbButton");
			play.Wait(0.1f);
			SoomlaProfile.CancelsLoginForTests = false;
			play.Click("fbButton");
			play.Click("fbButton");
			play.Wait(0.1f);
			Assert.True(SoomlaProfile.IsLoggedIn(Provider.FACEBOOK));
			Assert.StartsWith("FACEBOOK: I achieved the score of 4!", SoomlaProfile.posts.Single());
			// The Facebook button ends disabled and checked, and a social hit is logged; Twitter
			// then adds the second post.
			Assert.False(NGUIButtonController.instance.fbButton.isEnabled);
			Assert.True(play.Screen.ContainsKey("fbCheck"));
			Assert.Contains("social Facebook/Share/player", play.Hits);
			play.Click("twButton");
			play.Wait(0.1f);
			Assert.StartsWith("TWITTER: In OMFQ", SoomlaProfile.posts[1]);
			Assert.Equal(2, SoomlaProfile.posts.Count);
			Assert.True(play.Screen.ContainsKey("twCheck"));
		}
	}

	[Fact]
	public void AnalyticsGetsScreensEventsAndTimings()
	{
		using (var play = Play.Started())
		{
			// The 17 s pause counts toward the game duration, so the timing falls between 17000
			// and 23000.
			play.Click("pauseButton");
			play.Wait(17f);
			play.Click("Resume");
			// The score and coins set directly are reported as 0-50/50 and 0-5/5 events.
			play.Player.score = 50;
			play.Player.coinGet = 5;
			play.GameOver();
			Assert.Equal("screen LoadingScene", play.Hits[0]);
			Assert.Contains("screen MainGameScene", play.Hits);
			Assert.Contains("event PlayerStatistics/ScoreInOneGame/0-50/50", play.Hits);
			Assert.Contains("event PlayerStatistics/CoinsInOneGame/0-5/5", play.Hits);
			// The timing hit's last slash-separated field is the duration, parsed as a whole
			// number.
			long duration = long.Parse(play.Hits.Single(hit => hit.StartsWith("timing Game/GameDuration/MainGameScene/")).Split('/').Last());
			Assert.InRange(duration, 17000, 23000);
			Assert.True(Play.Find("AnalyticsController").GetComponent<GoogleAnalyticsV3>().sessionActive);
		}
	}
}
