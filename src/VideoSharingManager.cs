using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Records play on video through the device's recorder and shares the clip. Recording needs the
/// developer switch, the player's recording switch and a device that can record.
/// </summary>
public static class VideoSharingManager {

	public static bool DeviceCanSupportRecording { get { return ScreenRecorder.isSupported; } }
	public static bool RecordingIsCurrentlyEnabled { get { return GlobalSettings.everyplayEnabled && GlobalSettings.GetRecordingEnabled() && DeviceCanSupportRecording; } }
	public static bool IsRecording { get { return ScreenRecorder.isRecording; } }
	/// <summary>A clip of the last stopped recording waits to be shared.</summary>
	public static bool VideoIsReady { get { return ScreenRecorder.clip != null; } }

	/// <summary>A new game starts with no clip.</summary>
	public static void Reset() {
		StopRecording();
		ScreenRecorder.discardClip();
	}

	public static void StartRecording() {
		if (RecordingIsCurrentlyEnabled) {
			ScreenRecorder.startRecording();
		}
	}

	public static void StopRecording() {
		if (IsRecording) {
			ScreenRecorder.stopRecording();
		}
	}

	public static void PauseRecording() {
		if (IsRecording) {
			ScreenRecorder.pauseRecording();
		}
	}

	public static void ResumeRecording() {
		if (IsRecording) {
			ScreenRecorder.resumeRecording();
		}
	}

	public static void SetMetaData(Dictionary<string, object> metaData) {
		ScreenRecorder.setMetadata(metaData);
	}

	public static void ShareRecording() {
		if (VideoIsReady) {
			ScreenRecorder.share();
		}
	}
}
