// Stand-in for the Prime31 Etcetera plug-in (EtceteraAndroid, EtceteraAndroidManager): native alerts and sharing print.
// The alert's answer comes from the start program's `alert BUTTON` command: once, and only with a button of the alert showing.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	/// The buttons of the alert showing; null when none is.
	internal static string[] alertButtons;

	public static void showAlert(string title, string message, string positiveButton)
	{
		alertButtons = new[] { positiveButton };
		Debug.Log("ALERT " + title + ": " + message + " [" + positiveButton + "]");
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		alertButtons = new[] { positiveButton, negativeButton };
		Debug.Log("ALERT " + title + ": " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}

	public static void shareWithNativeShareIntent(string text, string subject, string chooserText, string pathToImage)
	{
		Debug.Log("SHARE " + subject + ": " + text + " (" + pathToImage + ")");
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	/// The user pressed the alert's button with this text.
	public static void alertButtonClicked(string button)
	{
		if (EtceteraAndroid.alertButtons == null) { Debug.Log("no alert is open"); return; }
		if (Array.IndexOf(EtceteraAndroid.alertButtons, button) < 0) { Debug.Log("the alert has no button " + button); return; }
		EtceteraAndroid.alertButtons = null;
		alertButtonClickedEvent?.Invoke(button);
	}
}
