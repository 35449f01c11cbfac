// Stand-in for the reward-video ad network (the game's files do not name it): one video is always
// ready, and every video shown is watched to the end.
using System;
using UnityEngine;

public static class VideoAds
{
	public static void initialize()
	{
		Debug.Log("VideoAds initialized");
	}

	public static bool isVideoReady()
	{
		return true;
	}

	/// <summary>Plays a video; onFinished(true) tells it was watched to the end.</summary>
	public static void showVideo(Action<bool> onFinished)
	{
		Debug.Log("VideoAds video watched");
		onFinished(true);
	}
}
