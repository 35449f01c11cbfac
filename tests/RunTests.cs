using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Check;

/// <summary>
/// A run of the game (scene 2) as the start program plays it: hops, flies, the end of the run, pause and the
/// game-over buttons.
/// </summary>
public class RunTests
{
	string saveDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	/// <summary>
	/// The first run's fixed layout: close the tip, hop onto the girder (fly 1), hop on and close the chute tutorial,
	/// glide to the next girder (fly 2), then hop when the moving girder ahead is away and fall to the street.
	/// </summary>
	const string ScoreTwoThenMiss = "tap popupButtonOk\ntap\nwait 1\ntap\nwait 0.3\ntap popupButtonOk\ntap\nwait 3\ntap\nwait 4";

	Session Run() { return new Session(2, saveDir); }

	[Fact]
	public void ARunScoresItsFliesThenShowsAndSavesTheScore()
	{
		Session run = Run();
		run.Run(ScoreTwoThenMiss);
		Assert.Contains("gameOverScore3DText: 2\n", run.Show());
		Assert.Contains("gameOverBestScore3DText: NEW BEST: 2\n", run.Show());
		Assert.Empty(run.Exceptions);
		run.End();

		run = Run();
		Assert.Contains("bestScoreText: BEST: 2\n", run.Show());
		Assert.Equal(2, GlobalSettings.GetBestScore());
		Assert.Equal(2, GlobalSettings.GetFlyCount());
		Assert.Equal(1, GlobalSettings.GetNumberOfGamesPlayed());
	}

	[Fact]
	public void PauseHoldsTheHopUntilResumed()
	{
		Session run = Run();
		run.Run("tap popupButtonOk\ntap\nwait 0.2\ntap pauseButton");
		Vector3 paused = run.Find("playerFrog").transform.position;
		Assert.False(Shown(run, "gameOverShopButton"));
		run.Do("wait 1");
		Assert.Equal(paused, run.Find("playerFrog").transform.position);
		run.Run("tap gameOverOkButton\nwait 1");
		Assert.Contains("scoreText: 1\n", run.Show());
	}

	[Theory]
	[InlineData("gameOverOkButton", 2)]
	[InlineData("gameOverShopButton", 3)]
	[InlineData("gameOverMenuButton", 1)]
	[InlineData("freeGiftButtonFrame", 4)]
	public void GameOverButtonsLoadTheirScenes(string button, int scene)
	{
		Session run = Run();
		run.Run("tap popupButtonOk\ntap\nwait 0.15\ntap\nwait 4");
		if (button == "freeGiftButtonFrame") button += run.Find(button + "1").transform.position.x > -500 ? "1" : "2";
		int loads = Count(run.Log, "scene " + scene + ": ");
		run.Do("tap " + button);
		Assert.Equal(scene, run.LoadedLevel);
		Assert.Equal(loads + 1, Count(run.Log, "scene " + scene + ": "));
	}

	[Theory]
	[InlineData(1, "NEW BEST: 2", 2)]
	[InlineData(5, "BEST: 5", 5)]
	public void OnlyANewBestReplacesTheSavedOne(int saved, string shown, int kept)
	{
		Session menu = new Session(1, saveDir);
		GlobalSettings.SetBestScore(saved);
		menu.End();
		Session run = Run();
		run.Run(ScoreTwoThenMiss);
		Assert.Contains("gameOverBestScore3DText: " + shown + "\n", run.Show());
		run.End();
		Run();
		Assert.Equal(kept, GlobalSettings.GetBestScore());
	}

	[Fact]
	public void ADeadlyHitEndsTheRunOnce()
	{
		Session run = Run();
		run.Do("tap popupButtonOk");
		GameObject steam = run.Find("steamMaster");
		steam.tag = "Steam";
		steam.transform.position = new Vector3(5, 3, 0);
		run.Run("tap\nwait 6");
		Assert.Equal(1, Count(run.Log, "EVENT GAME_OVER CAUSE_DEATH=hit_fire "));
		Assert.Equal(1, Count(run.Log, "EVENT GAME_OVER"));
		Assert.Equal(1, GlobalSettings.GetNumberOfGamesPlayed());
		Assert.Contains("gameOverScore3DText: 0\n", run.Show());
	}
}
