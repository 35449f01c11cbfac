using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The player's saved data, the purchase list built from the settings, and the free gift's clock.
/// </summary>
public class SettingsTests
{
	/// <summary>What a new start of the game reads: PlayerPrefs from the file, the static classes afresh.</summary>
	static void Restart()
	{
		PlayerPrefs.Save();
		Runtime.Reset();
		Session.NewProcess();
	}

	static void NewPlayer()
	{
		Runtime.Reset();
		PlayerPrefs.DeleteAll();
		Restart();
	}

	[Fact]
	public void SavedDataSurvivesARestart()
	{
		NewPlayer();
		Assert.True(GlobalSettings.soundEnabled);
		GlobalSettings.AddFlies(120);
		GlobalSettings.AddGems(3);
		GlobalSettings.SetBestScore(42);
		GlobalSettings.IncrementNumberOfGamesPlayed();
		GlobalSettings.UnlockFrog(12);
		GlobalSettings.SetCurrentFrog(12);
		GlobalSettings.SetSoundEnabled(false);
		GlobalSettings.SetIsNotFirstTimePlayer();

		Restart();

		Assert.Equal(120, GlobalSettings.GetFlyCount());
		Assert.Equal(3, GlobalSettings.GetGemCount());
		Assert.Equal(42, GlobalSettings.GetBestScore());
		Assert.Equal(1, GlobalSettings.GetNumberOfGamesPlayed());
		Assert.Equal(12, GlobalSettings.GetCurrentFrog());
		Assert.True(GlobalSettings.IsFrogOwned(12));
		Assert.True(GlobalSettings.IsFrogOwned(0));
		Assert.False(GlobalSettings.IsFrogOwned(13));
		Assert.False(GlobalSettings.soundEnabled);
		Assert.True(GlobalSettings.musicEnabled);
		Assert.False(GlobalSettings.IsFirstTimePlayer());
	}

	[Fact]
	public void RefreshBuildsThePurchaseListFromTheSettingsStrings()
	{
		NewPlayer();
		ServerConfigs.Refresh();
		Assert.Equal(5, IapManager.GetTotalIaps(IapManager.IapType.FlyPack));
		Assert.Equal(5, IapManager.GetTotalIaps(IapManager.IapType.GemPack));
		Assert.True(IapManager.IsPurchaseValid("hf2iapgems10", IapManager.IapType.GemPack));

		// Ids in lower case; a pack's number is the id's trailing digits, else its amount.
		GlobalSettings.iapFlyPackString = "HF2IAPFLIES100=100|HF2IAPFLIESBIG=2500";
		GlobalSettings.iapSaleFrogString = "5,30";
		ServerConfigs.Refresh();
		string[] flyPacks = { "hf2iapflies100", "hf2iapfliesbig" };
		Assert.Equal(flyPacks, IapManager.GetIapProductIdentifiers(IapManager.IapType.FlyPack));
		Assert.Equal(2500, IapManager.GetIapNumber(IapManager.IapType.FlyPack, 1));
		Assert.Equal(100, IapManager.GetIap(IapManager.IapType.FlyPack, 0).PackNumber);
		Assert.Equal(2500, IapManager.GetIap(IapManager.IapType.FlyPack, 1).PackNumber);
		Assert.Equal(new[] { "hf2iapfrog5", "hf2iapfrog30" }, IapManager.GetIapProductIdentifiers(IapManager.IapType.Character));
		Assert.Equal(GlobalSettings.GetFrogName(30), IapManager.GetDescriptionFromProductIdentifier("hf2iapfrog30"));

		// A malformed string is refused whole: the list stays as it was.
		GlobalSettings.iapFlyPackString = "HF2IAPFLIES100=100|HF2IAPFLIES500";
		ServerConfigs.Refresh();
		Assert.Equal(flyPacks, IapManager.GetIapProductIdentifiers(IapManager.IapType.FlyPack));

		NewPlayer();
		ServerConfigs.Refresh();
	}

	[Fact]
	public void FreeGiftFallsDueOnceItsTimeHasPassed()
	{
		NewPlayer();
		GiftRewardScheduler.CheckForGift();
		Assert.True(GlobalSettings.HasFreeGift());

		// Opened: the next one is hours away.
		GlobalSettings.DisableFreeGift();
		GiftRewardScheduler.ScheduleNextGiftDateTime();
		GiftRewardScheduler.CheckForGift();
		Assert.False(GlobalSettings.HasFreeGift());

		// A later start, after the scheduled time.
		PlayerPrefs.SetString("NEXTGIFTTIME", DateTime.UtcNow.AddSeconds(-1).ToString("s"));
		Restart();
		Assert.False(GlobalSettings.HasFreeGift());
		GiftRewardScheduler.CheckForGift();
		Assert.True(GlobalSettings.HasFreeGift());
	}
}
