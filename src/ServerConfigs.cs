using UnityEngine;

/// <summary>
/// The game's settings server is not part of the game: Refresh applies the settings held here and
/// in GlobalSettings, and lets IapManager build its purchase list from GlobalSettings' strings.
/// Called at the start of each scene.
/// </summary>
public static class ServerConfigs {

	public static void Refresh() {
		FrogSaleOfferManager.inGameDirectPurchasesEnabled = true;
		FrogSaleOfferManager.gamesBeforeFirstFrogSaleOffer = 5;
		FrogSaleOfferManager.gamesBetweenFrogSaleOffersMin = 3;
		FrogSaleOfferManager.gamesBetweenFrogSaleOffersMax = 6;

		IapManager.OnRefreshServerParameters();
	}
}
