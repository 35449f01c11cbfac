// Stand-in for the device's screen recorder and its share sheet: it can record, keeps the clip of
// the last stopped recording, and prints what it shares.
using System.Collections.Generic;
using UnityEngine;

public static class ScreenRecorder
{
	static int clipsRecorded;
	static Dictionary<string, object> metadata = new Dictionary<string, object>();

	public static bool isSupported { get { return true; } }
	public static bool isRecording { get; private set; }
	public static bool isPaused { get; private set; }
	/// <summary>The clip of the last stopped recording, or null.</summary>
	public static string clip { get; private set; }

	public static void startRecording()
	{
		isRecording = true;
		isPaused = false;
		metadata.Clear();
	}

	public static void pauseRecording() { isPaused = true; }
	public static void resumeRecording() { isPaused = false; }

	public static void stopRecording()
	{
		isRecording = false;
		isPaused = false;
		clipsRecorded++;
		clip = "clip" + clipsRecorded;
	}

	public static void discardClip() { clip = null; }

	public static void setMetadata(Dictionary<string, object> data)
	{
		foreach (KeyValuePair<string, object> pair in data)
			metadata[pair.Key] = pair.Value;
	}

	public static void share()
	{
		var parts = new List<string>();
		foreach (KeyValuePair<string, object> pair in metadata)
			parts.Add(pair.Key + "=" + pair.Value);
		Debug.Log("ScreenRecorder shares " + clip + " (" + string.Join(", ", parts) + ")");
	}
}
