// Stand-in for the Prime31 Play Game Services plug-in: authenticate() signs in; the rest prints.
using UnityEngine;

public static class PlayGameServices
{
	static bool signedIn;

	public static void authenticate()
	{
		// Signs in at once and never fails, unlike the real asynchronous sign-in.
		signedIn = true;
		Debug.Log("PlayGameServices signed in");
	}

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		Debug.Log("PlayGameServices achievement " + achievementId);
	}

	public static void submitScore(string leaderboardId, long score, string scoreTag)
	{
		Debug.Log("PlayGameServices score " + score + " to " + leaderboardId);
	}

	public static void showLeaderboard(string leaderboardId)
	{
		Debug.Log("PlayGameServices leaderboard " + leaderboardId);
	}

	public static void showAchievements()
	{
		Debug.Log("PlayGameServices achievements");
	}
}
