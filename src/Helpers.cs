using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's UI shortcuts: hiding, button taps, HUD placement, alerts and analytics events.
/// </summary>
public static class Helpers
{
	public enum GUICorner { CORNER_TOP_LEFT, CORNER_TOP_RIGHT, CORNER_BOTTOM_LEFT, CORNER_BOTTOM_RIGHT }

	static readonly int[] rangeTops = { 0, 10, 50, 100, 500, 1000, 5000, 10000, 50000, 100000, 500000, 1000000 };

	/// <summary>
	/// Items are hidden by moving them 999999 units left. The -500 check stops a second hide or
	/// show from shifting them twice.
	/// </summary>
	public static void HideItem(this Transform theItem)
	{
		if (theItem.position.x > -500)
			theItem.position = new Vector3(theItem.position.x - 999999, theItem.position.y, theItem.position.z);
	}

	public static void ShowItem(Transform theItem)
	{
		if (theItem.position.x < -500)
			theItem.position = new Vector3(theItem.position.x + 999999, theItem.position.y, theItem.position.z);
	}

	/// <summary>
	/// Was there a tap this frame inside the button's collider? A hidden button is off screen, so
	/// it is never hit.
	/// </summary>
	public static bool CheckButtonHit(Transform button)
	{
		if (!Input.GetMouseButtonDown(0))
			return false;
		Vector3 tap = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Bounds box = button.collider.bounds;
		return tap.x >= box.min.x && tap.x <= box.max.x && tap.y >= box.min.y && tap.y <= box.max.y;
	}

	public static bool CheckButtonHits(Transform button)
	{
		return CheckButtonHit(button);
	}

	/// <summary>
	/// The index of the first button tapped this frame, or -1.
	/// </summary>
	public static bool GetButtonHits(Transform[] buttons, out int index)
	{
		for (index = 0; index < buttons.Length; index++)
		{
			if (CheckButtonHit(buttons[index]))
				return true;
		}
		index = -1;
		return false;
	}

	public static bool GetButtonHits(Transform[] buttons, out Transform button)
	{
		int index;
		bool hit = GetButtonHits(buttons, out index);
		button = hit ? buttons[index] : null;
		return hit;
	}

	/// <summary>
	/// The value of the first button tapped this frame.
	/// </summary>
	public static bool GetButtonHits<T>(Dictionary<Transform, T> buttons, out T value)
	{
		foreach (KeyValuePair<Transform, T> button in buttons)
		{
			if (CheckButtonHit(button.Key))
			{
				value = button.Value;
				return true;
			}
		}
		value = default(T);
		return false;
	}

	/// <summary>
	/// Puts the item x and y units in from a corner of the camera's view and attaches it to the
	/// camera, so it stays there as the camera moves.
	/// </summary>
	public static void SetTransformRelativeToCorner(GUICorner corner, float x, float y, Transform item, Camera camera)
	{
		bool right = (corner == GUICorner.CORNER_TOP_RIGHT || corner == GUICorner.CORNER_BOTTOM_RIGHT);
		bool top = (corner == GUICorner.CORNER_TOP_LEFT || corner == GUICorner.CORNER_TOP_RIGHT);
		Vector3 cornerPos = camera.ScreenToWorldPoint(new Vector3(right ? Screen.width : 0, top ? Screen.height : 0, 0));

		item.parent = camera.transform;
		item.position = new Vector3(cornerPos.x + (right ? -x : x), cornerPos.y + (top ? -y : y), item.position.z);
	}

	/// <summary>
	/// A native alert with one or two buttons; the pressed button's text comes back through
	/// EtceteraAndroidManager.alertButtonClickedEvent.
	/// </summary>
	public static void ShowAlert(string title, string message, string[] buttons)
	{
		if (buttons.Length > 1)
			EtceteraAndroid.showAlert(title, message, buttons[0], buttons[1]);
		else
			EtceteraAndroid.showAlert(title, message, buttons[0]);
	}

	public static void PlaySound(AudioSource sound)
	{
		sound.Play();
	}

	public static bool HasInternetConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// The bucket a number falls in, for analytics: 0, 1-10, 11-50, 51-100 ... 500001-1000000,
	/// then 1000000+.
	/// </summary>
	public static string GetTextRangeFromNumericUpTo1000000(int number, string suffix = "")
	{
		if (number <= 0)
			return "0" + suffix;
		for (int i = 1; i < rangeTops.Length; i++)
		{
			if (number <= rangeTops[i])
				return (rangeTops[i - 1] + 1) + "-" + rangeTops[i] + suffix;
		}
		return "1000000+" + suffix;
	}

	/// <summary>
	/// An analytics event. No analytics service is part of the game, so the event is logged.
	/// </summary>
	public static void RegisterAppEventWithParameters(string eventName, string parameterName, string parameterValue, Dictionary<string, string> parameters)
	{
		string message = "EVENT " + eventName + " " + parameterName + "=" + parameterValue;
		foreach (KeyValuePair<string, string> parameter in parameters)
			message += " " + parameter.Key + "=" + parameter.Value;
		Debug.Log(message);
	}

	/// <summary>
	/// Puts the texture of that name from Resources on the material.
	/// </summary>
	public static void LoadTextureNativePNG(string textureName, Material material)
	{
		material.mainTexture = (Texture2D)Resources.Load(textureName, typeof(Texture2D));
	}
}
