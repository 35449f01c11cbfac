/*
 * Keeps one component alive across scene loads, and on a launch notification records whether to
 * return to the main menu before sending the player to the gift scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GiftNotificationHandler : MonoBehaviour
{
	void Start ()
	{
		DontDestroyOnLoad(this);
	}

	void OnEnable()
	{	
	}
	
	void OnDisable()
	{
	}
	
	private void localNotificationWasReceivedAtLaunchEvent(IDictionary notification)
	{
		//Do not run this script if Alerts are disabled, because it'll foreverly loop
		if (GlobalSettings.alertsEnabled)
		{
			// GiftBox reads this flag to choose level 1 over level 2 when the gift scene is left.
			if (Application.loadedLevelName != "SceneMain")
			{
				GlobalSettings.redirectToMainMenuAfterGiftScene = true;
			}
			else
			{			
				GlobalSettings.redirectToMainMenuAfterGiftScene = false;
			}
			
			GiftRewardScheduler.CheckGiftAvailabilityAndAutoRedirectToGiftScene();
		}
	}
}
