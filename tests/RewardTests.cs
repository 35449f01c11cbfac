/*
 * Drives the run scene through Session objects that share one save folder per test, so a later
 * session loads what an ended earlier one left. Saved state from earlier games is written during a
 * menu or shop session, and that session is ended before the run opens. The tests do not wait for
 * the random layout. They move pooled or hidden objects (letters, mystery triggers, a steam pipe)
 * onto the frog's path, advance time with wait commands, and read the outcome from GlobalSettings,
 * the shown texts and the log.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static Check;

/// <summary>
/// The run's rewards and extras (scene 2): bonus letters, mystery frogs, the secret room, flies for a video,
/// sharing, the frog sale offer and achievements.
/// </summary>
public class RewardTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own new folder under the
	/// temp path.
	/// </summary>
	string saveDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	/// <summary>A hop that ends the run; the game-over screen is up when it returns.</summary>
	const string HopAndDie = "tap\nwait 0.15\ntap\nwait 4";

	/// <summary>
	/// Each call opens the run scene again over the same folder, so a Run() after End shows what
	/// the earlier run saved.
	/// </summary>
	Session Run() { return new Session(2, saveDir); }

	/// <summary>What earlier games left, set at the menu before the run starts.</summary>
	void Before(Action saved)
	{
		Session menu = new Session(1, saveDir);
		// The callback runs while the menu session is open, and ending the session afterwards puts
		// its changes in place before the caller opens the run.
		saved();
		menu.End();
	}

	/// <summary>
	/// The layout puts letters out from score 10 on (GamePlay.CheckAddRandomLetter); here the pooled letters come, one after
	/// another, where the frog sits, each carrying the letter the word needs next.
	/// </summary>
	static void CatchLetters(Session run, int from, int count)
	{
		// Skip and Take pick letters by their order in Runtime.Objects, so from and count index
		// into the pool. ToList fixes the choice before any wait lets the scene change. Each
		// letter is set on the frog, and a 0.1 s wait lets the catch happen before the next one
		// moves.
		foreach (GameObject letter in Runtime.Objects.Where(o => o.name == "letterMaster(Clone)").Skip(from).Take(count).ToList())
		{
			letter.transform.position = run.Find("playerFrog").transform.position;
			run.Do("wait 0.1");
		}
	}

	static string[] CornerRow()
	{
		// Gives the texture name of each corner letter in pool order; a lit name marks a place
		// whose letter was caught.
		return Runtime.Objects.Where(o => o.name == "miniLetterMaster(Clone)")
			.Select(o => o.GetComponent<Renderer>().material.mainTexture.name).ToArray();
	}

	[Fact]
	public void CaughtLettersLightTheirPlaceInTheCornerRow()
	{
		Session run = Run();
		run.Do("tap popupButtonOk");
		CatchLetters(run, 0, 2);
		// Two catches light the first two places, and the other three keep exactly the dim names
		// listed.
		Assert.Equal(new[] { "litTextures[0]", "litTextures[1]", "dimTextures[2]", "dimTextures[2]", "dimTextures[3]" }, CornerRow());
		Assert.Equal(0, GlobalSettings.GetGemCount());
		Assert.Empty(run.Exceptions);
	}

	[Fact]
	public void TheFifthLetterGivesItsGemOnce()
	{
		Session run = Run();
		run.Do("tap popupButtonOk");
		CatchLetters(run, 0, 5);
		// Five catches complete the word and give one gem.
		Assert.Equal(1, GlobalSettings.GetGemCount());
		run.Do("wait 1");
		// A sixth letter, caught after a second's wait, adds no gem and no second earning, and the
		// row starts over with its first place lit.
		CatchLetters(run, 5, 1);
		Assert.Equal(1, GlobalSettings.GetGemCount());
		Assert.Equal(1, GlobalSettings.GetTimesEarnedGemLetters());
		Assert.Equal("litTextures[0]", CornerRow()[0]);
	}

	[Fact]
	public void ATapOnAShownMysteryTriggerUnlocksThatFrog()
	{
		Session run = Run();
		run.Do("tap popupButtonOk");
		// Until it is placed, the trigger waits far to the left, below x -500.
		Assert.True(run.Find("mysterySkinnyTrigger").transform.position.x < -500);
		// The end of a park places it one time in ten (GamePlay.AddParkGround): here ahead of the frog.
		run.Find("mysterySkinnyTrigger").transform.position = new Vector3(6, 1, 0);
		run.Do("tap mysterySkinnyTrigger");
		Assert.Contains("popupTextLarge: SKINNY\npopupTextMystery: YOU FOUND SKINNY!\n", run.Show());
		Assert.True(GlobalSettings.IsFrogOwned(39));
		run.Do("tap popupButtonOk");
		Assert.DoesNotContain("SKINNY", run.Show());
		Assert.Empty(run.Exceptions);
	}

	[Fact]
	public void AnOwnedMysteryFrogIsNotUnlockedAgain()
	{
		Session run = Run();
		run.Do("tap popupButtonOk");
		// A building places the UFO (GamePlay.AddBuilding); it stays in the sky after the first tap.
		run.Find("mysteryUfoGroupTrigger").transform.position = new Vector3(6, 2, 0);
		run.Do("tap mysteryUfoGroupTrigger");
		Assert.Contains("popupTextMystery: YOU FOUND XENO!\n", run.Show());
		// After OK closes the popup, a second tap on the same trigger shows no XENO popup, and
		// frog 42 stays owned.
		run.Run("tap popupButtonOk\ntap mysteryUfoGroupTrigger");
		Assert.DoesNotContain("XENO", run.Show());
		Assert.True(GlobalSettings.IsFrogOwned(42));
	}

	[Fact]
	public void AFallIntoASecretPipeLeadsThroughTheRoomAndOutAgain()
	{
		// Turning off the chute tutorial beforehand keeps its popup from stopping the fall.
		Before(GlobalSettings.DisableParachuteTutorial);
		Session run = Run();
		run.Do("tap popupButtonOk");
		Transform frog = run.Find("playerFrog").transform;
		run.Run("tap\nwait 0.5");
		// Secret pipes come from score 20, one pipe in ten (GamePlay.GetIsAddingSecretPipe): here one under the falling frog.
		run.Find("steamPipeMaster(Clone)").GetComponent<SteamPipe>().InitSteamPipe(frog.position + new Vector3(0.3f, -1, 0), 0, true);
		run.Do("wait 1.5");
		// Above y 20 the frog is in the room, and flies are laid out there too.
		Assert.True(frog.position.y > 20);
		Assert.Contains(Runtime.Objects, o => o.name == "flyMaster(Clone)" && o.transform.position.y > 20);
		// The test allows at most eight hops of 0.7 s and stops early once the frog is back below
		// y 20; a single gem is counted after it is out.
		for (int i = 0; i < 8 && frog.position.y > 20; i++) run.Run("tap\nwait 0.7");
		Assert.True(frog.position.y < 10);
		Assert.Equal(1, GlobalSettings.GetGemCount());
		Assert.Empty(run.Exceptions);
	}

	[Fact]
	public void AVideoAtGameOverEarnsFliesAndTheFifthTheTeleFrog()
	{
		Before(() =>
		{
			GiftRewardScheduler.ScheduleNextGiftDateTime();
			GlobalSettings.DisableFreeGift();
			for (int i = 0; i < 2; i++) GlobalSettings.IncrementNumberOfGamesPlayed();
			// With four videos already counted toward frog 48, the video watched in this test is
			// the fifth.
			for (int i = 0; i < 4; i++) GlobalSettings.HaveEarntRewardVideosMysteryCharacter(48);    // four videos watched before
		});
		Session run = Run();
		run.Run("tap popupButtonOk\n" + HopAndDie);
		int flies = GlobalSettings.GetFlyCount();
		// The button sits in one of two frames; the test taps the one placed on screen, with x
		// above -500.
		run.Do("tap earnFliesForAdButtonFrame" + (run.Find("earnFliesForAdButtonFrame1").transform.position.x > -500 ? "1" : "2"));
		Assert.Contains("VideoAds video watched", run.Log);
		// The stub's video always finishes, so the reward comes: 100 flies on top of what the run
		// left, and the TELEFROG popup.
		Assert.Contains("fliesEarnedText: 100 FLIES EARNED\n", run.Show());
		Assert.Equal(flies + 100, GlobalSettings.GetFlyCount());
		Assert.Contains("popupTextLarge: TELEFROG\n", run.Show());
		Assert.True(GlobalSettings.IsFrogOwned(48));
	}

	[Fact]
	public void ARecordedRunAndTheSnapshotAreShared()
	{
		Before(() => { for (int i = 0; i < 4; i++) GlobalSettings.IncrementNumberOfGamesPlayed(); });
		Session run = Run();
		run.Run("tap popupButtonOk\ntap recordButtonUp\n" + HopAndDie);
		// The clip stopped at game over is shared with the metadata the game set: the frog's name
		// and the score.
		Assert.Contains("ScreenRecorder shares clip1 (frogName=FROG 0, score=0", run.Log);
		run.Run("tap gameOverShareSnapButton\nwait 0.1");
		string image = Path.Combine(saveDir, "GameOverShareImage.png");
		Assert.True(File.Exists(image));
		Assert.Contains("SHARE Hoppy Frog 2 best score!: OMG! I just scored 0 points", run.Log);
		Assert.Contains("(" + Path.GetFullPath(image) + ")", run.Log);
	}

	/// <summary>The shop has listed the store's prices; `games` games were played, with no tips left to show.</summary>
	void PricesKnownAndGamesPlayed(int games)
	{
		Session shop = new Session(3, saveDir);
		// A 0.1 s wait gives the stub time to answer the price query, which it does on a later
		// frame.
		shop.Do("wait 0.1");
		for (int i = 0; i < games; i++) GlobalSettings.IncrementNumberOfGamesPlayed();
		// After three shown tips, the parachute tip is not shown again.
		for (int i = 0; i < 3; i++) GlobalSettings.ShownParachuteTip();
		shop.End();
	}

	[Fact]
	public void TheSaleOfferOpensTheRunWithTheFrogAndItsPrice()
	{
		PricesKnownAndGamesPlayed(5);
		Session run = Run();
		string shown = run.Show();
		Assert.Contains("popupTitleText: FROG 5\n", shown);
		// The price is the stub inventory's single price, $0.99.
		Assert.Contains("popupButtonBuyText: $0.99\n", shown);
		Assert.Contains("popupTextDescription: SPECIAL ABILITY:\nFLAPS ITS JETS\n", shown);
		run.Do("tap popupButtonX");
		Assert.DoesNotContain("FROG 5", run.Show());
		Assert.Empty(run.Exceptions);
	}

	[Fact]
	public void TheSaleOfferComesNoSoonerThanItsGame()
	{
		Before(() => { for (int i = 0; i < 3; i++) { GlobalSettings.IncrementNumberOfGamesPlayed(); GlobalSettings.ShownParachuteTip(); } });
		for (int games = 3; games <= 5; games++)
		{
			Session run = Run();
			run.Do("wait 0.1");
			// The count is checked before it rises, so the runs see 3, 4 and 5 games; only the run
			// at 5 shows the offer.
			Assert.Equal(games == 5, run.Show().Contains("popupTitleText: FROG 5\n"));
			GlobalSettings.IncrementNumberOfGamesPlayed();
			run.End();
		}
	}

	[Fact]
	public void AnUnpaidPurchaseUnlocksNothing()
	{
		PricesKnownAndGamesPlayed(5);
		Session run = Run();
		run.Run("tap popupButtonBuy\nwait 0.1");
		Assert.Contains("GoogleIAB.purchaseProduct hf2iapfrog5", run.Log);
		Assert.Contains("ALERT OOPS!", run.Log);
		// No paid purchase was set up, so the stub's purchase fails, and the game's alert is
		// answered with its Done button.
		run.Do("alert Done");
		run.End();
		Run();
		// A new run then finds frog 5 not owned, frog 0 still current and ads not removed.
		Assert.False(GlobalSettings.IsFrogOwned(5));
		Assert.Equal(0, GlobalSettings.GetCurrentFrog());
		Assert.False(GlobalSettings.HasRemovedAds());
	}

	[Fact]
	public void AchievementsUnlockThroughTheSignInOnceAndAreKept()
	{
		Session run = new Session(1, saveDir);
		GlobalSettings.SetBestScore(12);
		run.Run("tap leaderboardButton\ntap startButtonCity\nwait 1\ntap popupButtonOk");
		CatchLetters(run, 0, 5);
		run.Run(HopAndDie + "\ntap gameOverOkButton\nwait 1\n" + HopAndDie);
		// Two game overs, yet each achievement is reported only once.
		Assert.Equal(2, Count(run.Log, "EVENT GAME_OVER"));
		Assert.Equal(1, Count(run.Log, "PlayGameServices achievement ACHIEVEMENT_ID_SCORE_10\n"));
		Assert.Equal(1, Count(run.Log, "PlayGameServices achievement ACHIEVEMENT_ID_COLLECTED_HOPPY\n"));
		run.End();
		Run();
		// The unlocks are kept as PlayerPrefs keys and are still there in a new session.
		Assert.True(PlayerPrefs.HasKey("UA_ACHIEVEMENT_ID_SCORE_10"));
		Assert.True(PlayerPrefs.HasKey("UA_ACHIEVEMENT_ID_COLLECTED_HOPPY"));
	}
}
