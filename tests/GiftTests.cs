using System;
using System.IO;
using UnityEngine.StandIn;
using Xunit;
using static Check;

/// <summary>
/// The free gift (scene 4) as the start program runs it: the prize, the next gift, the way out.
/// </summary>
public class GiftTests
{
	string saveDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	[Fact]
	public void TheBoxGivesItsPrizeAndTheGiftIsNoLongerDue()
	{
		Session gift = new Session(1, saveDir);
		gift.Run("tap freeGiftButtonFrame1\ntap giftBoxFrame\nwait 3");
		Assert.Equal(GlobalSettings.drawPrizeGemRewardAmount, GlobalSettings.GetGemCount());    // the first box holds a gem
		Assert.True(Shown(gift, "youWonGemsSymbol"));
		Assert.False(GlobalSettings.HasFreeGift());
		gift.End();

		Assert.False(Shown(new Session(1, saveDir), "freeGiftButtonFrame1"));

		gift = new Session(4, saveDir);
		GlobalSettings.drawPrizeChanceToWinGemPercent = 0;
		gift.Run("tap giftBoxFrame\nwait 3");
		int flies = GlobalSettings.GetFlyCount();
		Assert.Contains(flies, new[] { GlobalSettings.drawPrizeFliesRewardAmount1, GlobalSettings.drawPrizeFliesRewardAmount2,
			GlobalSettings.drawPrizeFliesRewardAmount3, GlobalSettings.drawPrizeFliesRewardAmount4, GlobalSettings.drawPrizeFliesRewardAmount5 });
		Assert.Contains("prizeCountText: " + flies + "\n", gift.Show());
		Assert.Empty(gift.Exceptions);
	}

	[Fact]
	public void AfterThePrizeATapGoesBackToTheMenuItCameFrom()
	{
		Session gift = new Session(1, saveDir);
		gift.Run("tap freeGiftButtonFrame1\ntap giftBoxFrame\ntap");
		Assert.Equal(4, gift.LoadedLevel);
		gift.Run("wait 3\ntap");
		Assert.Equal(1, gift.LoadedLevel);

		Runtime.LoadLevel(4);    // a later gift in the same run, as from the game over
		gift.Run("tap giftBoxFrame\nwait 3\ntap");
		Assert.Equal(2, gift.LoadedLevel);
	}

	[Fact]
	public void OtherwiseEscapeAfterThePrizeGoesBackToTheGame()
	{
		Session gift = new Session(4, saveDir);
		gift.Run("tap giftBoxFrame\nwait 3\nkey Escape");
		Assert.Equal(2, gift.LoadedLevel);
	}
}
