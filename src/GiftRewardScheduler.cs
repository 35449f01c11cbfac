using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// The free gift on a clock: a gift falls due when its scheduled time has passed (the first one at
/// the first start), and opening it schedules the next. Times are kept in UTC in the round-trip
/// "s" format, as IapManager keeps its times.
/// </summary>
public static class GiftRewardScheduler {
	private const double hoursBetweenGifts = 6;
	private const int giftSceneNumber = 4;

	private static IapManager.PersistantString nextGiftTime = new IapManager.PersistantString("NEXTGIFTTIME", "time of next gift");
	private static IapManager.PersistantInt gamesPlayedBetweenGifts = new IapManager.PersistantInt("GAMESBETWEENGIFTS", "games played between gifts");

	/// <summary>Sets the free gift once its time has passed.</summary>
	public static void CheckForGift() {
		if (!GlobalSettings.HasFreeGift() && GetTimeToNextGift() <= TimeSpan.Zero) {
			Debug.Log(string.Format("GIFT: a free gift is due after {0} games", Mathf.Max(gamesPlayedBetweenGifts.Get(), 0)));
			GlobalSettings.SetHasFreeGift();
		}
	}

	/// <summary>Counts the games played while no gift waits.</summary>
	public static void IncrementGamesPlayedBetweenGiftScheduleShow() {
		gamesPlayedBetweenGifts.Set(Mathf.Max(gamesPlayedBetweenGifts.Get(), 0) + 1);
	}

	/// <summary>After a gift is opened: the next one falls due hoursBetweenGifts from now.</summary>
	public static void ScheduleNextGiftDateTime() {
		nextGiftTime.Set(DateTime.UtcNow.AddHours(hoursBetweenGifts).ToString("s"));
		gamesPlayedBetweenGifts.Set(0);
	}

	/// <summary>The countdown to the next gift, e.g. "05:59:30".</summary>
	public static string TimeToNextGiftDisplayString() {
		TimeSpan timeLeft = GetTimeToNextGift();
		if (timeLeft < TimeSpan.Zero) {
			timeLeft = TimeSpan.Zero;
		}
		return string.Format("{0:00}:{1:00}:{2:00}", (int)timeLeft.TotalHours, timeLeft.Minutes, timeLeft.Seconds);
	}

	/// <summary>From a gift notification: opens the gift scene when a gift is due.</summary>
	public static void CheckGiftAvailabilityAndAutoRedirectToGiftScene() {
		CheckForGift();
		if (GlobalSettings.HasFreeGift()) {
			Application.LoadLevel(giftSceneNumber);
		}
	}

	/// <summary>None scheduled yet (the first start) counts as due now.</summary>
	private static TimeSpan GetTimeToNextGift() {
		DateTime giftTime;
		if (DateTime.TryParseExact(nextGiftTime.Get(), "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out giftTime)) {
			return giftTime - DateTime.UtcNow;
		}
		return TimeSpan.Zero;
	}
}
