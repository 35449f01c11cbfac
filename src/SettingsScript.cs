/*
 * Runs the settings screen: it shows and toggles the music, sound, recording and alert settings,
 * links to the leaderboard and home screen, and restores in-app purchases. Start reads the stored
 * settings from GlobalSettings, builds hidable overlays that match them, hides some buttons and
 * shifts the button column to close the gaps. Each frame, Update handles Escape, releases
 * pressed-button overlays after a short delay, and sends clicks to the toggle and press handlers.
 * A restore shows a loading screen and sets restoringIapsNow. The inventory events subscribed in
 * OnEnable then end in an alert, and that alert's "Done" button hides the loading screen through
 * AlertButtonClicked.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;

public class SettingsScript : MonoBehaviour
{
	#region constants
	// flags
	const bool debugEnabled = false;
	const bool debugButtonHits = false;
	const bool debugLeaderboard = false;

	// settings
	const float shiftOnButtonHideAmnt = 1f;

	// text
	const string doNothingButtonText = "Ok";
	const string hideLoadingScreenButtonText = "Done";
	#endregion

	#region editor vars
	public Transform buttonHome;
	public Transform buttonMusic, buttonSound, buttonRecord, buttonAlerts;
	public Transform buttonLeaderboard;
	public Transform buttonRestoreIaps;
	public Transform[] buttonLeaderboardVisuals, buttonAchievementsVisuals;

	// children
	public Transform buttonHomePressedOverlay;
	public Transform buttonMusicOffOverlay, buttonSoundOffOverlay, buttonRecordOffOverlay, buttonAlertsOffOverlay;
	public Transform buttonLeaderboardPressedOverlay;
	public Transform buttonRestoreIapsPressedOverlay;

	// groups
	public Transform buttonHomeGroup;
	public Transform buttonMusicGroup, buttonSoundGroup, buttonRecordGroup, buttonAlertsGroup, buttonsAllGroup;
	public Transform loadingScreenGroup;

	// sounds
	public AudioSource clickSound;
	#endregion

	#region private vars
	// timers
	private bool buttonWasPressed = false;
	/// <summary>
	/// The 0.1 delay keeps the home and leaderboard pressed overlays visible briefly before Update
	/// hides them. The ticker, built with 60, drives the loading-screen failsafe at the end of
	/// Update.
	/// </summary>
	private timer buttonPressedTimer = new timer(0.1f);
	private ticker showingLoadingScreenTimer = new ticker(60);

	// stacks
	private Stack<Transform> buttonsPressed;

	// object groups
	private hidable buttonHomePressed;
	/// <summary>
	/// Each "off" overlay is paired with the bool flag of the same setting below, and the Toggle
	/// methods flip both together.
	/// </summary>
	private hidable buttonMusicOff, buttonSoundOff, buttonRecordOff, buttonAlertsOff;
	private hidable buttonLeaderboardPressed;
	private hidable buttonRestoreIapsPressed;
	private hidable loadingScreen;

	// arrays
	private Transform[] allButtons;

	// visibility states
	private bool musicOn, soundOn, alertsOn, recordOn;
	private bool showingLoadingScreen = false;
	/// <summary>
	/// Set only by TryRestoreIaps and cleared by the completion handlers, so an inventory result
	/// arriving when no restore was requested shows no alert.
	/// </summary>
	private bool restoringIapsNow = false;

	// images 
	public Transform backgroundImage;
	public Transform foregroundImage;
	public Transform backgroundImageAndroid;
	#endregion

	#region convenience props
	private bool musicOff {
		get {
			return !musicOn;
		}
	}
	
	private bool soundOff {
		get {
			return !soundOn;
		}
	}
	
	private bool alertsOff {
		get {
			return !alertsOn;
		}
	}
	
	private bool recordOff {
		get {
			return !recordOn;
		}
	}
	#endregion

	#region event listeners
	void OnEnable() {
		// These library events carry the answer to the restore request and the button presses on
		// native alerts, so the restore flow depends on this script being enabled while it waits.
		GoogleIABManager.queryInventorySucceededEvent += ProductListReceived;
		GoogleIABManager.queryInventoryFailedEvent += ProductListNotReceived;
		EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;
	}
	
	void OnDisable() {
		// Remove all event handlers
		GoogleIABManager.queryInventorySucceededEvent -= ProductListReceived;
		// Removing the same handlers added in OnEnable stops the static events from calling into a
		// disabled or destroyed instance.
		GoogleIABManager.queryInventoryFailedEvent -= ProductListNotReceived;
		EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClicked;
	}
	#endregion

	#region system events
	// Use this for initialization
	void Start ()
	{
		// initialize visibility states
		Helpers.HideItem(backgroundImage);
		Helpers.HideItem(foregroundImage);

		// align buttons
		HelpUnity.Align(buttonMusicGroup, buttonSoundGroup, Vector3.up);
		HelpUnity.Align(buttonSoundGroup, buttonRecordGroup, Vector3.up);
		HelpUnity.Align(buttonRecordGroup, buttonAlertsGroup, Vector3.up);

		// hide alerts button
		Helpers.HideItem(buttonAlertsGroup);
		// Each hidden button moves the whole column by shiftOnButtonHideAmnt (1). When the record
		// button is also hidden below, the total shift is 2.
		HelpUnity.MoveY(buttonsAllGroup, shiftOnButtonHideAmnt);

		// hide leaderboard/achievement icons for first part of the session
		foreach(Transform trans in buttonLeaderboardVisuals) {
			Helpers.HideItem(trans);
		}

		// setup visibility states
		musicOn = GlobalSettings.GetMusicEnabled();
		soundOn = GlobalSettings.GetSoundEnabled();
		recordOn = GlobalSettings.GetRecordingEnabled();
		alertsOn = GlobalSettings.GetAlertsEnabled();

		// populate hidable objects
		buttonHomePressed = new hidable(true, buttonHomePressedOverlay);
		// The pressed overlays and the loading screen are created with true, while each "off"
		// overlay gets its setting's current value, so the overlays start out matching the stored
		// settings.
		buttonMusicOff = new hidable(musicOn, buttonMusicOffOverlay);
		buttonSoundOff = new hidable(soundOn, buttonSoundOffOverlay);
		buttonRecordOff = new hidable(recordOn, buttonRecordOffOverlay);
		buttonAlertsOff = new hidable(alertsOn, buttonAlertsOffOverlay);
		buttonLeaderboardPressed = new hidable(true, buttonLeaderboardPressedOverlay);
		buttonRestoreIapsPressed = new hidable(true, buttonRestoreIapsPressedOverlay);
		loadingScreen = new hidable(true, loadingScreenGroup);

		// hide record button if dev turned it off OR if device can not support recording
		if(!GlobalSettings.everyplayEnabled || !VideoSharingManager.DeviceCanSupportRecording) {
			// The record button is hidden when recording is turned off in GlobalSettings or when
			// the device reports it cannot record.
			HelpUnity.Align(buttonMusicGroup, buttonSoundGroup, Vector3.up);
			HelpUnity.Align(buttonSoundGroup, buttonRecordGroup, Vector3.up);
			Helpers.HideItem(buttonRecordGroup);
			HelpUnity.MoveY(buttonsAllGroup, shiftOnButtonHideAmnt);
		}

		// setup button array
		allButtons = new Transform[] { buttonHome, buttonMusic, buttonSound, buttonAlerts, buttonRecord, buttonLeaderboard, buttonRestoreIaps };

		// 'press' stack
		buttonsPressed = new Stack<Transform>();

		// aligning the main gui group
		Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_LEFT, 1.1f, 1.1f, buttonHomeGroup, camera);
	}
	
	// Update is called once per frame
	public void Update () {
		// exit check
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(GlobalSettings.soundEnabled) {
				clickSound.audio.Play();
			}

			if(loadingScreen.shown) {
				HideLoadingScreen();
			}
			else {
				// same as a final home press
				Application.LoadLevel(1);
				return; // return because we're not ensured to actually do go home
			}
		}

		// performed animations for when we hit a button
		if(buttonWasPressed) {
			// Every press restarts this timer, so all buttons stacked within the delay are
			// released together once it elapses.
			buttonPressedTimer.Update();
			if(buttonPressedTimer.hasElapsed) {
				// The stack holds only home and leaderboard presses, because restore presses are
				// never pushed. Popping until it is empty resets each pressed overlay once.
				do {
					Transform button = buttonsPressed.Pop();
					if(button == buttonHome) {
						DepressHome();
					}
					else if(button == buttonLeaderboard) {
						buttonLeaderboardPressed.Hide();
					}
				} while(buttonsPressed.Count > 0);
				buttonWasPressed = false;
			}
		}
		
		// button detecting and handling
		Transform buttonPressed;
		// Only a click that hits one of allButtons reaches here. The four toggle buttons change
		// state at once and never go on the press stack.
		if(Input.GetMouseButtonDown(0) && Helpers.GetButtonHits(allButtons, out buttonPressed)) {
			if(buttonPressed == buttonMusic) {
				ToggleMusic();
			}
			else if(buttonPressed == buttonSound) {
				ToggleSound();
			}
			else if(buttonPressed == buttonRecord) {
				ToggleRecord();
			}
			else if(buttonPressed == buttonAlerts) {
				ToggleAlerts();
			}
			else {
				// The restore button opts out of the timed release because its pressed overlay
				// stays up until HideLoadingScreen hides it.
				bool releaseOnTimer = true;
				if(buttonPressed == buttonHome) {
					PressHome();
				}
				else if(buttonPressed == buttonLeaderboard) {
					PressLeaderboard();
				}
				else if(buttonPressed == buttonRestoreIaps) {
					TryRestoreIaps();
					releaseOnTimer = false;
				}
				else {
					// this lets me forget to wire buttons and still gives me a warning on play
					Debug.LogError(HelpProof.ErrorButton(buttonPressed));
				}
				if(releaseOnTimer) {
					buttonPressedTimer.Reset();
					buttonWasPressed = true;
					// Skipping duplicates means a button pressed twice within the delay is popped
					// and released only once.
					if(!buttonsPressed.Contains(buttonPressed)) {
						buttonsPressed.Push(buttonPressed);
					}
				}
			}
			// The click sound plays after the handler has run, for any recognised or unrecognised
			// hit.
			if(GlobalSettings.soundEnabled) {
				clickSound.audio.Play();
			}
		}

		// loading screen failsafe
		if(loadingScreen.shown && showingLoadingScreenTimer.tick) {
			// If the loading screen is still showing when the ticker fires, it is closed anyway,
			// so a restore result that never arrives cannot leave the screen blocked.
			showingLoadingScreenTimer.Reset();
			HideLoadingScreen();
		}
	}
	#endregion

	#region button handling
	private void ToggleMusic() {
		// Overlay, flag and stored setting change in step, so the next Start rebuilds the same
		// state from GlobalSettings.
		buttonMusicOff.Toggle();
		musicOn = !musicOn;
		GlobalSettings.SetMusicEnabled(musicOn);
	}
	
	private void ToggleSound() {
		buttonSoundOff.Toggle();
		soundOn = !soundOn;
		GlobalSettings.SetSoundEnabled(soundOn);
	}
	
	private void ToggleRecord() {
		buttonRecordOff.Toggle();
		recordOn = !recordOn;
		GlobalSettings.SetRecordingEnabled(recordOn);
	}

	private void ToggleAlerts() {
		buttonAlertsOff.Toggle();
		alertsOn = !alertsOn;
		GlobalSettings.SetAlertsEnabled(alertsOn);
	}

	private void PressHome() {
		// The overlay is shown before the scene load; the press is also pushed on the stack for a
		// timed release if this scene is still running.
		buttonHomePressed.Show();
		Application.LoadLevel(1);
	}
	
	private void PressLeaderboard() {
		buttonLeaderboardPressed.Show();
		// Without a connection, an alert with a "Done" button appears. AlertButtonClicked treats
		// that button like the restore alerts' button and calls HideLoadingScreen.
		if(!Helpers.HasInternetConnection()) {
			Helpers.ShowAlert("No Internet", "You must be connected to the Internet to access leaderboard.", new string[] { hideLoadingScreenButtonText });
			return;
		}

		// get leaderboard
		if(PlayGameServices.isSignedIn()) {
			// When the player is not signed in, this press only starts authentication and does not
			// open the leaderboard.
			PlayGameServices.showLeaderboard(GlobalSettings.leaderboardID);
		}
		else {
			PlayGameServices.authenticate();
		}
	}
	
	private void DepressHome() {
		buttonHomePressed.Hide();
	}
	
	private void TryRestoreIaps() {
		// The restore starts only with a connection. The "Ok" button on the offline alert does not
		// match the "Done" text, so AlertButtonClicked ignores it.
		if(Helpers.HasInternetConnection()) {
			Debug.Log("SETTINGS DEBUG: sending restore request");
			IapManager.StoreTimeOfLastRequest();
			buttonRestoreIapsPressed.Show();
			loadingScreen.Show();
			restoringIapsNow = true;
			// The true argument requests the refresh that is expected to raise the inventory
			// events handled by ProductListReceived and ProductListNotReceived.
			PriceRefreshReceiver.TryRefreshIapPrices(true);
		}
		else {
			Helpers.ShowAlert("No Internet", "You must be connected to the Internet to restore In App Purchases.", new string[] { doNothingButtonText });
		}
	}

	private void OnSuccessfulRestore(string productIdentifier) {
		// fetch number of possibly non-owned lilypad
		int lilypadNumber = IapManager.GetRestorableNumberFromProductIdentifier(productIdentifier);

		// don't bother checking, but fail if we're telling ourselves a lily pad we don't have is owned (a safety measure only)
		bool truth = lilypadNumber > 0;

		if(truth) {
			Debug.Log(string.Format("SETTINGS DEBUG: silently restoring '{0}'", productIdentifier));
			GlobalSettings.UnlockFrog(lilypadNumber);
			if(!GlobalSettings.HasRemovedAds()) {
				GlobalSettings.RemoveAds();
			}
		}
		else {
			Debug.LogWarning(string.Format("SETTINGS ERROR: unable to finish restoring non-restorable purchase '{0}'", productIdentifier));
		}
	}

	private void OnCancelledRestore() {
		Debug.Log("SETTINGS DEBUG: restore cancelled");
		Helpers.ShowAlert("Cancelled", "Restoration cancelled", new string[]{ hideLoadingScreenButtonText });
	}

	private void OnFailedRestore(string errorString) {
		Debug.Log("SETTINGS DEBUG: restore failed");
		Helpers.ShowAlert("Cancelled", "Restoration failed/cancelled", new string[]{ hideLoadingScreenButtonText });
	}

	/// <summary>
	/// The title and message depend on the count. With 0, the title is "OOPS" and ads stay as they
	/// are. With 1, the message uses the singular form. With 3, it reads "Restored 3 previous
	/// purchases" and ads are removed. With null, a general success message is shown without
	/// calling RemoveAds.
	/// </summary>
	private void OnSuccesfulRestorationComplete(int? restoredProducts = null) {
		if(restoringIapsNow) {
			Debug.Log("SETTINGS DEBUG: restore complete");
			string alertTitle = "SUCCESS!";
			string alertMessage;
			if(restoredProducts != null) {
				bool successfulAttempt = true;
				if(restoredProducts <= 0) {
					successfulAttempt = false;
					alertTitle = "OOPS";
					alertMessage = "There were no previous purchases to restore";
				}
				else if(restoredProducts == 1) {
					alertMessage = "Restored 1 previous purchase";
				}
				else {
					alertMessage = string.Format("Restored {0} previous purchases", restoredProducts);
				}
				if(successfulAttempt) {
					GlobalSettings.RemoveAds(); // make sure this is always set
				}
			}
			else {
				alertMessage = "All previous purchases restored";
			}
			// The loading screen stays up behind this alert until its "Done" button is clicked or
			// the failsafe ticker fires.
			Helpers.ShowAlert(alertTitle, alertMessage, new string[]{ hideLoadingScreenButtonText });
			restoringIapsNow = false;
		}
	}

	private void OnFailedRestorationConmplete(string errorString) {
		if(restoringIapsNow) {
			Debug.Log("SETTINGS DEBUG: restore failed");
			// The error text from the store is placed in brackets on a second line of the alert.
			Helpers.ShowAlert("OOPS!", string.Format("Unable to finish purchase\n({0})", errorString), new string[]{ hideLoadingScreenButtonText });
			restoringIapsNow = false;
		}
	}

	private void AlertButtonClicked(string buttonText) {
		// Alerts are matched by button text, so any alert whose button reads "Done" closes the
		// loading screen when clicked.
		if(buttonText.Equals(hideLoadingScreenButtonText)) {
			HideLoadingScreen();
		}
	}

	private void HideLoadingScreen() {
		// The restore button's pressed overlay is cleared here rather than by the press timer,
		// which is why its press is never stacked.
		buttonRestoreIapsPressed.Hide();
		loadingScreen.Hide();
	}

	private void ProductListReceived(List<GooglePurchase> productsOwned, List<GoogleSkuInfo> productQueries) {
		// The number of owned purchases is passed as the restored count, so on this path the count
		// is never null.
		OnSuccesfulRestorationComplete(productsOwned.Count);
	}

	private void ProductListNotReceived(string errorString) {
		OnFailedRestorationConmplete(errorString);
	}
	#endregion
}
