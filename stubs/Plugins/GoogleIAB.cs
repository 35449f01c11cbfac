// Stand-in for the Prime31 Google In-App Billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo).
// It answers unpaid: nothing is owned, and a purchase fails (code 6, an error) unless a test paid for it first.
// The products asked for are listed at one price, $0.99, as a store lists what it sells.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	static bool payNext;

	/// A test's own call: the next purchaseProduct succeeds.
	public static void payNextPurchaseForTest()
	{
		payNext = true;
	}

	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB.init");
		GoogleIABManager.billingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("GoogleIAB.queryInventory " + string.Join(",", skus));
		GoogleIABManager.inventory(skus);
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB.purchaseProduct " + sku);
		if (payNext)
			GoogleIABManager.purchased(sku);
		else
			GoogleIABManager.purchaseFailed("Billing is not available (no payment made)", 6);
		payNext = false;
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("GoogleIAB.consumeProduct " + sku);
	}
}

/// Raises the billing events on the frame after the call, as a device's answer arrives.
public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
#pragma warning disable 0067 // never raised: the stand-in's inventory query always succeeds
	public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore 0067
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;

	static GoogleIABManager instance;
	static readonly Queue<Action> answers = new Queue<Action>();

	static void later(Action answer)
	{
		if (instance == null)
		{
			GameObject go = new GameObject("GoogleIABManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<GoogleIABManager>();
		}
		answers.Enqueue(answer);
	}

	internal static void billingSupported()
	{
		later(() => billingSupportedEvent?.Invoke());
	}

	internal static void inventory(string[] skus)
	{
		var details = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			details.Add(new GoogleSkuInfo { productId = sku, price = "$0.99", priceAmountMicros = 990000 });
		later(() => queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), details));
	}

	internal static void purchased(string sku)
	{
		later(() => purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku }));
	}

	internal static void purchaseFailed(string error, int response)
	{
		later(() => purchaseFailedEvent?.Invoke(error, response));
	}

	void Update()
	{
		for (int n = answers.Count; n > 0; n--)
			answers.Dequeue()();
	}
}

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
	public string productId;
	public string price;
	public long priceAmountMicros;
}
