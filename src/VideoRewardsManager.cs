using UnityEngine;

/// <summary>
/// Reward videos from the ad network: the earn-flies video is offered every few games, once the
/// network is initialized and has a video ready.
/// </summary>
public static class VideoRewardsManager {
	private const int gamesBetweenVideoOffers = 3;

	private static bool initialized = false;

	public static void InitializeVideoRewardsIfNotPreviouslyInitialized() {
		if (!initialized) {
			VideoAds.initialize();
			initialized = true;
		}
	}

	public static bool ShouldOfferVideo() {
		return initialized && VideoAds.isVideoReady() && GlobalSettings.GamesPlayedSinceLastFliesForAdOffer() >= gamesBetweenVideoOffers;
	}

	/// <summary>Plays a video; rewardCallback runs once it was watched to the end.</summary>
	public static void ShowVideoForReward(System.Action rewardCallback) {
		VideoAds.showVideo(delegate(bool watchedToEnd) {
			if (watchedToEnd) {
				rewardCallback();
			}
		});
	}
}
