// Stand-in for the Prime31 AdMob plug-in (AdMobAndroid): banners print, no interstitial is ever ready.
using UnityEngine;

public enum AdMobAndroidAd { phone320x50, smartBanner, Banner = phone320x50, SmartBanner = smartBanner }

public enum AdMobAdPlacement { BottomCenter, BC = BottomCenter }

public static class AdMobAndroid
{
	/// <summary>
	/// Only logs; the real plug-in loads and shows a banner for adUnitId.
	/// </summary>
	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Debug.Log("AdMob banner " + type + " at " + placement);
	}

	public static void destroyBanner()
	{
		Debug.Log("AdMob banner removed");
	}

	public static bool isInterstitalReady()
	{
		return false;
	}

	public static void displayInterstital()
	{
		Debug.Log("AdMob interstitial shown");
	}

	public static void requestInterstital(string adUnitId)
	{
		Debug.Log("AdMob interstitial requested");
	}
}
