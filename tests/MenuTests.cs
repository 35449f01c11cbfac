/*
 * Drives the menu scene through Session and checks which objects show, which scene ends up loaded,
 * what is logged, and which frogs GlobalSettings reports owned. Each test instance saves into its
 * own temporary folder. In the shop badge test, the second Menu reads what the first session kept
 * after End.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static Check;

/// <summary>
/// The menu (scene 1) as the start program runs it: its decorations, badges and taps.
/// </summary>
public class MenuTests
{
	string saveDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	Session Menu() { return new Session(1, saveDir); }

	/// <summary>
	/// The stub Resources names a loaded texture after its path, so this name tells which picture
	/// an object shows.
	/// </summary>
	static string Texture(Session s, string name) { return s.Find(name).GetComponent<Renderer>().sharedMaterial.mainTexture.name; }

	/// <summary>Where the chopper, snake and girder are and how bright the neon is.</summary>
	static string[] Decorations(Session s)
	{
		// Gives four strings in a fixed order: the three decoration positions, then the neon
		// colour. The moved array is indexed the same way.
		return new[] { "chopperTransform", "snakeTransform", "girderBarTransform" }.Select(n => s.Find(n).transform.position.ToString())
			.Concat(new[] { s.Find("titleNeon").GetComponent<Renderer>().material.color.ToString() }).ToArray();
	}

	[Fact]
	public void DecorationsTakeTurnsAndTheGiftButtonShowsWhileAGiftIsDue()
	{
		Session menu = Menu();
		Assert.True(Shown(menu, "freeGiftButtonFrame1"));
		Assert.False(Shown(menu, "shopCounterButton"));

		var moved = new bool[4];
		string[] before = Decorations(menu);
		// 60 × 60 frames of 1/60 s make one minute. At most one of the four may change in any
		// frame, and each must change at least once.
		for (int i = 0; i < 60 * 60; i++)
		{
			Runtime.Frame();
			string[] now = Decorations(menu);
			int changed = Enumerable.Range(0, 4).Count(j => now[j] != before[j]);
			Assert.True(changed <= 1);
			for (int j = 0; j < 4; j++) moved[j] |= now[j] != before[j];
			before = now;
		}
		Assert.All(moved, Assert.True);
		Assert.Empty(menu.Exceptions);
	}

	[Fact]
	public void ShopBadgeShowsAfterAGameWhenANewFrogIsAffordable()
	{
		Session menu = Menu();
		GlobalSettings.IncrementNumberOfGamesPlayed();
		GlobalSettings.AddFlies(100000);
		menu.End();

		menu = Menu();
		Assert.True(Shown(menu, "shopCounterButton"));
	}

	[Theory]
	[InlineData("shopButton", 3)]
	[InlineData("settingsButton", 5)]
	[InlineData("freeGiftButtonFrame1", 4)]
	public void ButtonsLoadTheirScenes(string button, int scene)
	{
		Session menu = Menu();
		menu.Do("tap " + button);
		Assert.Equal(scene, menu.LoadedLevel);
		// Only the gift scene, 4, sets the flag for returning to the main menu afterwards.
		Assert.Equal(scene == 4, GlobalSettings.redirectToMainMenuAfterGiftScene);
	}

	[Fact]
	public void PlayShowsTheLoadingTextThenLoadsTheGame()
	{
		Session menu = Menu();
		menu.Do("tap startButtonCity");
		Assert.True(Shown(menu, "loadingText"));
		// Right after the tap the menu is still scene 1, and scene 2 is loaded within 0.4 s.
		Assert.Equal(1, menu.LoadedLevel);
		menu.Do("wait 0.4");
		Assert.Equal(2, menu.LoadedLevel);
	}

	[Fact]
	public void LeaderboardSignsInFirstCreditsOpenTheirAddressEscapeQuits()
	{
		Session menu = Menu();
		menu.Run("tap leaderboardButton\ntap leaderboardButton\ntap musicCreditsButton");
		// The first tap only signs in. The log must show the second tap followed at once by the
		// leaderboard call.
		Assert.Contains("signed in\n> tap leaderboardButton\nPlayGameServices leaderboard " + GlobalSettings.leaderboardID, menu.Log);
		Assert.Contains("OpenURL: " + GlobalSettings.musicCreditsURL, menu.Log);
		menu.Do("key Escape");
		Assert.True(menu.Quit);
		Assert.Empty(menu.Exceptions);
	}

	[Fact]
	public void TappingTheGreenSnakeUnlocksMedusaAndThePopupButtonClosesIt()
	{
		Session menu = Menu();
		while (Texture(menu, "snakeEnteringFrames[0]") != "snakeTextureAlternate") Runtime.Frame();
		menu.Do("tap snakeButton");
		Assert.True(GlobalSettings.IsFrogOwned(31));
		Assert.Contains("popupText: " + GlobalSettings.GetFrogName(31), menu.Show());
		Assert.Contains("popupSmallText: " + GlobalSettings.GetMysteryFrogUnlockedText(31), menu.Show());

		menu.Do("tap popupButton");
		Assert.DoesNotContain("popupText", menu.Show());
		Assert.Empty(menu.Exceptions);
	}

	[Fact]
	public void TapOnNoButtonDoesNothing()
	{
		Session menu = Menu();
		menu.Do("wait 1");
		string log = menu.Log;
		menu.Do("tap");
		// The log may gain only the echoed command, so a tap on empty space triggers nothing that
		// logs.
		Assert.Equal(log + "> tap\n", menu.Log);
		Assert.Equal(1, menu.LoadedLevel);
		Assert.False(Shown(menu, "loadingText"));
	}

	[Fact]
	public void SnakeTapCountsOnlyWhileTheGreenSnakeShows()
	{
		Session menu = Menu();
		// Alternates a snake tap with a one-second wait until the alternate texture shows; no tap
		// before then may unlock frog 31.
		for (int second = 0; Texture(menu, "snakeEnteringFrames[0]") != "snakeTextureAlternate"; second++)
		{
			menu.Do(second % 2 == 0 ? "tap snakeButton" : "wait 1");
			Assert.False(GlobalSettings.IsFrogOwned(31));
		}
		Assert.DoesNotContain("popupText", menu.Show());
	}
}
