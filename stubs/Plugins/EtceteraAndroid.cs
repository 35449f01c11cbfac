// Stand-in for the Prime31 Etcetera plug-in (EtceteraAndroid, EtceteraAndroidManager): native alerts and sharing print.
// The alert's answer comes from the start program's `alert BUTTON` command.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton)
	{
		Debug.Log("ALERT " + title + ": " + message + " [" + positiveButton + "]");
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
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
		alertButtonClickedEvent?.Invoke(button);
	}
}
