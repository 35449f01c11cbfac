using UnityEngine;

/// <summary>
/// Captures the screen. There is no renderer to read from, so the capture is a blank texture of
/// the screen's size.
/// </summary>
public static class ScreenCapture {
	public static Texture2D Capture() {
		return new Texture2D(Screen.width, Screen.height);
	}
}
