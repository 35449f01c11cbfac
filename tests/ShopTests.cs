/*
 * Runs the shop (scene 3) as a new player with a private save directory, then checks texts, fly
 * and gem counts, frog ownership, menu mode and loaded level. A new player starts with 100 flies
 * and 5 gems, and the prices below follow from that. Starting a second Shop on the same directory
 * reads back what the first one saved.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static Check;

/// <summary>
/// The shop (scene 3) as the start program runs it: buying frogs and packs, rating, going back.
/// </summary>
public class ShopTests
{
	string saveDir = Path.Combine(Path.GetTempPath(), "shoptests-" + Guid.NewGuid().ToString("N"));

	/// <summary>A new player enters the shop.</summary>
	Session Shop()
	{
		Runtime.PersistentDataPath = saveDir;    // the session's static initialisers read this save
		return new Session(3, saveDir);
	}

	/// <summary>
	/// Reads the text of the TextMesh on the named object.
	/// </summary>
	static string Text(Session shop, string name) { return shop.Find(name).GetComponent<TextMesh>().text; }
	/// <summary>
	/// Reads the current menu mode from the ShopScript on the main camera.
	/// </summary>
	static ShopScript.MenuMode Menu() { return Camera.main.GetComponent<ShopScript>().currentMenu; }
	[Fact]
	public void EnteringTheShopGivesTheStartingFliesAndGemsOnce()
	{
		Session shop = Shop();
		Assert.Equal("100", Text(shop, "numberOfFlies3DText"));
		Assert.Equal("5", Text(shop, "numberOfGems3DText"));

		// Loading scene 3 again and running a frame must not grant the starting flies and gems a
		// second time.
		Runtime.LoadLevel(3);
		Runtime.Frame();
		Assert.Equal("100", Text(shop, "numberOfFlies3DText"));
		Assert.Equal("5", Text(shop, "numberOfGems3DText"));
	}

	[Fact]
	public void BuyingAnAffordableFrogTakesItsPriceAndIsSaved()
	{
		Session shop = Shop();
		// The player then has 100 + 200 = 300 flies, and 50 are left after buying, so frog 1 costs
		// 250.
		GlobalSettings.AddFlies(200);
		shop.Run("tap frogButton1\ntap buttonFrogPopupConfirm");

		Assert.Contains("SUCCESS!", shop.Log);
		Assert.Equal("50", Text(shop, "numberOfFlies3DText"));
		// The button's second child holds the label that shows OWNED after the purchase.
		Assert.Equal("OWNED", shop.Find("frogButton1").transform.GetChild(1).GetComponent<TextMesh>().text);

		shop = Shop();    // a new start reads the saved file
		Assert.Equal("50", Text(shop, "numberOfFlies3DText"));
		Assert.True(GlobalSettings.IsFrogOwned(1));
	}

	[Fact]
	public void AFrogTooDearSwitchesToAddingFlies()
	{
		Session shop = Shop();
		// With only the starting 100 flies, frog 1 at 250 cannot be bought, so confirming opens
		// the add-flies panel instead.
		shop.Run("tap frogButton1\ntap buttonFrogPopupConfirm");

		Assert.Contains("NOT ENOUGH FLIES!", shop.Log);
		Assert.Equal(ShopScript.MenuMode.ADD_FLIES, Menu());
		Assert.False(GlobalSettings.IsFrogOwned(1));
	}

	[Fact]
	public void AnOwnedFrogConfirmedBecomesCurrentAndStartsTheGame()
	{
		Session shop = Shop();
		// Frog 12 is unlocked first, so confirming selects it rather than buying it, and the game
		// scene 2 loads.
		GlobalSettings.UnlockFrog(12);
		shop.Run("tap frogButton12\ntap buttonFrogPopupConfirm");

		Assert.Equal(12, GlobalSettings.GetCurrentFrog());
		Assert.Equal(2, shop.LoadedLevel);
	}

	[Fact]
	public void AnUnpaidPackShowsTheFailureAndAddsNothing()
	{
		Session shop = Shop();
		// No purchase is paid here, so pack 1 fails and the fly count stays at the starting 100.
		shop.Run("tap buttonAddFlies\ntap packButtons[1]");

		Assert.Contains("OOPS!", shop.Log);
		Assert.Equal(100, GlobalSettings.GetFlyCount());
	}

	[Fact]
	public void RatingTheAppGivesItsRewardOnce()
	{
		Session shop = Shop();
		// The shown total of 1100 is 100 plus a 1000-fly reward. The second alert answer and the
		// second pack tap must neither reward again nor open the URL again.
		shop.Run("tap buttonAddFlies\ntap packButtons[0]\nalert Rate it now\nwait 1\nalert Rate it now\nwait 1\ntap packButtons[0]");

		Assert.Equal("1100", Text(shop, "numberOfAdd3DText"));
		Assert.Equal(1, Count(shop.Log, "OpenURL"));
		Assert.Equal(1, Count(shop.Log, "RATE APP"));
	}

	[Fact]
	public void BackAndEscapeLeaveTheAddPanelThenTheShop()
	{
		Session shop = Shop();
		// Stores the list's height so the test can later confirm that the drag on the pack panel
		// did not scroll it.
		float listY = shop.Find("frogList").transform.position.y;
		// The press moves onto the back button before it is released, and Escape then leaves the
		// gems panel for the shop.
		shop.Run("tap buttonAddGems\npress\npress buttonPackShopBack\nrelease\nkey Escape");
		Assert.Equal(ShopScript.MenuMode.SHOP, Menu());
		Assert.Equal(listY, shop.Find("frogList").transform.position.y);    // a drag on the panel left the list alone

		// The back button also leaves the add-flies panel.
		shop.Run("tap buttonAddFlies\ntap buttonPackShopBack");
		Assert.Equal(ShopScript.MenuMode.SHOP, Menu());

		shop.Run("tap buttonFrogShopHome");
		Assert.Equal(1, shop.LoadedLevel);
	}

	[Fact]
	public void AFrogCostingGemsIsChargedInGems()
	{
		Session shop = Shop();
		// Frog 3 is paid in gems: all 5 starting gems are spent, and the 100 flies stay untouched.
		shop.Run("tap frogButton3\ntap buttonFrogPopupConfirm");

		Assert.True(GlobalSettings.IsFrogOwned(3));
		Assert.Equal(0, GlobalSettings.GetGemCount());
		Assert.Equal(100, GlobalSettings.GetFlyCount());
	}

	[Fact]
	public void AnUnownedMysteryFrogDoesNotOpen()
	{
		Session shop = Shop();
		// Frog 39 is not owned, so tapping it leaves the menu in SHOP mode.
		shop.Run("tap frogButton39");

		Assert.Equal(ShopScript.MenuMode.SHOP, Menu());
	}

	[Fact]
	public void APaidPackAddsItsAmountOnce()
	{
		Session shop = Shop();
		// Only the next purchase is paid. Pack 2 brings the count to 3100, which adds 3000 flies
		// to the starting 100.
		GoogleIAB.payNextPurchaseForTest();
		shop.Run("tap buttonAddFlies\ntap packButtons[2]\nwait 1");

		Assert.Contains("SUCCESS!", shop.Log);
		Assert.Equal(3100, GlobalSettings.GetFlyCount());
		Assert.Equal("3100", Text(shop, "numberOfAdd3DText"));
	}
}
