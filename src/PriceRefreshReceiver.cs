using UnityEngine;

/// <summary>
/// Asks the store for the purchase list, as ShopScript.TryRefreshIaps does; the answer (prices and
/// owned items) comes back through GoogleIABManager's inventory events.
/// </summary>
public static class PriceRefreshReceiver {

	/// <summary>forceRefresh asks even when the prices were refreshed a short while ago (a restore).</summary>
	public static void TryRefreshIapPrices(bool forceRefresh) {
		if (Helpers.HasInternetConnection()) {
			if (forceRefresh || IapManager.TimeToRefresh()) {
				IapManager.StoreTimeOfLastRequest();
				string[] productsToRefresh = IapManager.GetAllIapProductIdentifiers();
				Debug.Log(string.Format("PRICE REFRESH DEBUG: requesting refresh of {0} IAPs", productsToRefresh.Length));
				GoogleIAB.queryInventory(productsToRefresh);
			}
		}
		else {
			Debug.Log("PRICE REFRESH DEBUG: unable to request refresh of IAPs as no Internet Connection");
		}
	}
}
