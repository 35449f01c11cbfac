using UnityEngine;

/// <summary>
/// Captures the screen: the frame just drawn, read into a texture of the screen's size.
/// </summary>
public static class ScreenCapture {
	public static Texture2D Capture() {
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply();
		return texture;
	}
}
