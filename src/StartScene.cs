/*
 * Runs the main menu scene. Start lays out the buttons, the ambient animations, the gift button, a
 * girder line and the ads; Update then handles at most one tap per frame, scene loads and the
 * animations. Ambient motion is a rotation of one item at a time: MoveNextItem picks a MovingItem,
 * and UpdateMovingMenuItems waits for that item to report it is done before calling MoveNextItem
 * again. The chopper sound follows the same choice through a small fade state machine. Each
 * Application.LoadLevel call here comes right after DestroyBannerAd.
 */
using UnityEngine;

public class StartScene : MonoBehaviour {
	/// <summary>
	/// MoveNextItem sets the two Start states. UpdateChopperAudio then walks Muted, StartFadingIn,
	/// FadingIn, Normal, or StartFadingOut, FadingOut, Muted.
	/// </summary>
	private enum ChopperAudioState{Muted, StartFadingIn, FadingIn, Normal, StartFadingOut, FadingOut};
	/// <summary>
	/// MoveNextItem clamps its index to numberOfMovingItems - 1 before the cast, so only values 0
	/// to 3 are ever chosen, and MOVING_CAT and MOVING_SPIDER are never selected.
	/// </summary>
	public enum MovingItem{MOVING_CHOPPER, MOVING_GIRDER, MOVING_SNAKE, MOVING_NEON, MOVING_CAT, MOVING_SPIDER};
	const bool debugAll = false;
	const bool debugMoving = false;
	const bool debugPopup = false;
	
	/// <summary>
	/// Passed to GlobalSettings.GetCurrentFrogOffset in Start; half of the returned offset moves
	/// the shop button's frog down.
	/// </summary>
	const float frogPixelSize = 0.008886f;
	
	/// <summary>
	/// Length of the rotation. randIndex is built with one extra slot, and MoveNextItem folds that
	/// slot onto the last item, the neon.
	/// </summary>
	const int numberOfMovingItems = 4;
	
	const int extraNeonChances = 1;
	
	const float neonFlickerOffTime = 0.1f;
	const float neonFlickerOnTime = 0.2f;
	const float neonBrightnessFlickeredOff = 0.75f;
	const float neonBrightnessFlickeredOn = 0.95f;
	
	const float chopperFadeAudioTime = 1.0f;
	const float chopperHoveringTime = 2.0f;
	const float chopperFrameTime = 0.1f;
	const float chopperTurningTime = 0.05f;
	const float chopperVelocity = 0.75f;
	const float chopperHoverAmmount = 0.01f;
	const float chopperXBound = 0.5f;
	
	const float snakeGreenChance = 0.15f;
	const float snakeStaringTime = 4.0f;
	const float snakeFrameTime = 0.25f;
	const float snakeTurningTime = 0.15f;
	const float snakeVelocity = 0.25f;
	const float snakeXBound = 0.8f;
	const int medusaFrogNum = 31;
	
	public Transform titleNeon;
	public Transform startButton;
	public Transform startButtonCity;
	public Transform shopButton;
	public Transform shopButtonFrog;
	public Transform shopCounterButton;
	public Transform settingsButton;
	public Material sittingFrogRgbMaterial;
	public Transform leaderboardButton;
	public Transform musicCreditsButton;
	public Transform loadingText;
	public Transform freeGiftButtonFrame1;
	public Transform freeGiftButtonFrame2;
	public Transform freeGiftButtonParent;
	
	public Transform girderTopMarkerTransform;
	public Transform girderBarTransform;
	public Material lineMaterial;
	public Transform chopperTransform;
	public Transform snakeTransform;
	public Transform snakeButton;
	public Transform backgroundImageTransform;
	public Transform chopperStartPositionsGroup;
	public Transform snakeStartPositionsGroup;
	
	/// <summary>
	/// Each animation phase of the chopper and the snake takes a pair of frame renderers, handed to
	/// peaker in Start in this order: entering, entering-to-forward, forward, forward-to-exiting,
	/// exiting.
	/// </summary>
	public Renderer[] chopperEnteringFrames = new Renderer[2];
	public Renderer[] chopperEnteringToForwardFrames = new Renderer[2];
	public Renderer[] chopperForwardFrames = new Renderer[2];
	public Renderer[] chopperForwardToExitingFrames = new Renderer[2];
	public Renderer[] chopperExitingFrames = new Renderer[2];
	
	public Renderer[] snakeEnteringFrames = new Renderer[2];
	public Renderer[] snakeEnteringToForwardFrames = new Renderer[2];
	public Renderer[] snakeForwardFrames = new Renderer[2];
	public Renderer[] snakeForwardToExitingFrames = new Renderer[2];
	public Renderer[] snakeExitingFrames = new Renderer[2];
	
	public Texture snakeTextureDefault;
	public Texture snakeTextureAlternate;

	public Transform popupGroup;
	public Transform popupButton;
	public TextMesh popupText;
	public TextMesh popupSmallText;
	public Renderer popupImageMysteryFrog;

	public AudioSource clickSound;
	public AudioSource mysteryFrogUnlockedSound;
	public AudioSource neonSound;
	public AudioSource chopperSound;
	
	/// <summary>
	/// Set in Start for a first-time player. Together with firstMove, it makes the first rotation
	/// pick index 0, the chopper.
	/// </summary>
	bool forceChopperFirst = false;
	
	ChopperAudioState chopperAudioState = ChopperAudioState.Muted;
	
	bool popupIsShown = false;
	
	/// <summary>
	/// Seconds between tapping start and loading scene 2, counted with Time.smoothDeltaTime in
	/// Update.
	/// </summary>
	float buttonPressedDelay = 0.4f;
	/// <summary>
	/// How long a pressed button keeps buttonDownColor before ButtonUpAllButtons runs.
	/// </summary>
	float buttonDownDelay = 0.2f;
	float buttonPressedTimer;
	float buttonDownTimer;
	bool buttonDown;
	
	Color buttonUpColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	Color buttonDownColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
	
	peaker chopper;
	peaker snake;
	randChance snakeIsGreen;
	/// <summary>
	/// True only while the current snake pass uses the alternate texture. The snake button responds
	/// only then, and the flag clears on a tap or on the next MoveNextItem.
	/// </summary>
	bool greenSnakeShown = false;
	
	hidable popup;
	/// <summary>
	/// One half-second timer shared by fade-in and fade-out; its progress drives the volume ramp.
	/// </summary>
	ticker chopperAudioFadeTimer = new ticker(0.5f);
	
	/// <summary>
	/// Inspector volume of chopperSound, read in Start. Fades scale the volume against this value.
	/// </summary>
	float chopperVolumeFull;
	flickerer neon;
	
	/// <summary>
	/// Girder speed in units per second. Its sign flips at each bound, and the flip carries into
	/// the next girder turn. The 0.21 units between the bounds take about 4.2 seconds each way at
	/// 0.05.
	/// </summary>
	float girderYVelocity = -0.05f;
	float girderLowerBound = -0.34f;
	float girderUpperBound = -0.13f;
	
	float freeGiftButtonAnimationDelay = 0.3f;
	float freeGiftButtonAnimationDelayCounter;
	bool freeGiftButtonFrameOnOff;
	
	/// <summary>
	/// Set by the start button. Update then counts buttonPressedDelay before it loads scene 2.
	/// </summary>
	bool doLoadIngame = false;
	
	bool allowChartboostWaterfall = false;
	LineRenderer girderLine;

	Color c1 = new Color(0.3f, 0.2f, 0.2f, 1.0f);
	Color c2 = new Color(0.3f, 0.2f, 0.2f, 1.0f);
	
	randIndex movingItemIndex;
	MovingItem currentMovingItem;
	
	/// <summary>
	/// True until the first MoveNextItem ends. It forces the chopper first and keeps the first
	/// snake pass from being green.
	/// </summary>
	bool firstMove = true;
	
	public bool initFlurry = true;
	
	/// <summary>
	/// Guards CreateBanner so it does its work at most once per instance.
	/// </summary>
	bool createdBanner = false;
	
	void ArrangeMenuButtonsBasedOnDevice(){
		// Vector3 is a struct, so each position is copied, its x replaced with a fixed world value
		// and the whole vector written back. The y and z stay as placed in the scene.
		Vector3 shopButtonPos = shopButton.transform.position;
		Vector3 shopButtonCounterPos = shopCounterButton.transform.position;
		Vector3 shopButtonFrogPos = shopButtonFrog.transform.position;
		shopButtonPos.x = -0.466352f;
		shopButtonCounterPos.x = -0.26807f; 
		shopButtonFrogPos.x = -0.467815f;
		shopButton.transform.position = new Vector3(shopButtonPos.x, shopButtonPos.y, shopButtonPos.z);
		shopCounterButton.transform.position = new Vector3(shopButtonCounterPos.x, shopButtonCounterPos.y, shopButtonCounterPos.z);
		shopButtonFrog.transform.position = new Vector3(shopButtonFrogPos.x, shopButtonFrogPos.y, shopButtonFrogPos.z);
		
		Vector3 leaderboardButtonPos = leaderboardButton.transform.position;
		leaderboardButtonPos.x =  0.0441369f;
		leaderboardButton.transform.position = new Vector3(leaderboardButtonPos.x, leaderboardButtonPos.y, leaderboardButtonPos.z);
		Vector3 settingsButtonPos = settingsButton.transform.position;
		settingsButtonPos.x = 0.551905f;
		settingsButton.transform.position = new Vector3(settingsButtonPos.x, settingsButtonPos.y, settingsButtonPos.z);
	}
	
	/// <summary>
	/// Order matters here: movingItemIndex and the chopper must exist before MoveNextItem, and
	/// chopperVolumeFull is read before any fade scales the volume.
	/// </summary>
	void Start(){
		ServerConfigs.Refresh();
		ArrangeMenuButtonsBasedOnDevice();
	
		Helpers.LoadTextureNativePNG("MENU_BACKGROUND", backgroundImageTransform.renderer.material);
		forceChopperFirst = GlobalSettings.IsFirstTimePlayer();
		
		snakeIsGreen = new randChance(snakeGreenChance);
		chopper = new peaker(chopperTransform, chopperEnteringFrames, chopperEnteringToForwardFrames, chopperForwardFrames, chopperForwardToExitingFrames, chopperExitingFrames, chopperStartPositionsGroup, chopperXBound, chopperHoveringTime, chopperTurningTime, chopperFrameTime, chopperVelocity, chopperHoverAmmount);
		snake = new peaker(snakeTransform, snakeEnteringFrames, snakeEnteringToForwardFrames, snakeForwardFrames, snakeForwardToExitingFrames, snakeExitingFrames, snakeStartPositionsGroup, snakeXBound, snakeStaringTime, snakeTurningTime, snakeFrameTime, snakeVelocity);
		snake.Retexture(snakeTextureDefault, true);
		neon = new flickerer(titleNeon, neonFlickerOffTime, neonFlickerOnTime, neonBrightnessFlickeredOff, neonBrightnessFlickeredOn);
		neon.soundEnabled = GlobalSettings.soundEnabled;
		neon.soundFlicker = neonSound;
		// For a first-time player the chopper's next position is forced to index 0. MoveNextItem
		// also forces the first item to the chopper.
		if(forceChopperFirst){
			chopper.ForceNextPositionTo(0);
		}
		chopperVolumeFull = chopperSound.volume;
		// Five slots for four items. If next yields 4, MoveNextItem clamps it to 3, so the neon
		// owns two of the indices 0 to 4.
		movingItemIndex = new randIndex(numberOfMovingItems+1);
		MoveNextItem();
		popup = new hidable(true, popupGroup);
		
		Helpers.HideItem(loadingText);
		
		// Both gift frames are placed against the top-right corner and hidden. After CheckForGift,
		// frame 1 is shown only if a gift is pending, and FlickerFreeGiftButtons alternates the
		// frames from then on.
		Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_RIGHT, 0.29f, 0.27f, freeGiftButtonFrame1, camera);
		Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_RIGHT, 0.29f, 0.27f, freeGiftButtonFrame2, camera);
		Helpers.HideItem(freeGiftButtonFrame1);
		Helpers.HideItem(freeGiftButtonFrame2);
		GiftRewardScheduler.CheckForGift();
		if(GlobalSettings.HasFreeGift()){
			Helpers.ShowItem(freeGiftButtonFrame1);
		}
		Debug.Log("GIRDER LINE INIT HERE");
		// A two-point line joins the girder's top marker to the bar.
		girderLine = gameObject.AddComponent<LineRenderer>();
		girderLine.material = lineMaterial;
		girderLine.SetWidth(0.013f, 0.013f);
		girderLine.SetVertexCount(2);
		girderLine.SetColors(c1, c2);
		
		// The top point sits at the marker and the bottom point 0.025 above the bar, both 0.1
		// lower in z than the bar. UpdateMovingMenuItems rewrites the same points while the girder
		// moves.
		girderLine.SetPosition(0, new Vector3(girderTopMarkerTransform.position.x, girderTopMarkerTransform.position.y, girderBarTransform.position.z-0.1f));
		girderLine.SetPosition(1, new Vector3(girderBarTransform.position.x, girderBarTransform.position.y+0.025f, girderBarTransform.position.z-0.1f));

		if(IapManager.IsUsingAmazonStore){
			GlobalSettings.shareMessageLink = GlobalSettings.amaZonRateAppUrl;
		}else{
			GlobalSettings.shareMessageLink = GlobalSettings.googlePlayRateAppUrl;
		}
		
		
		Debug.Log("START in Menu here");
		ShowInterstitialAd();
		CreateBanner();
		
		// The shop counter badge needs both an affordable frog and at least one game played.
		if(GlobalSettings.CanAffordNewFrog() && GlobalSettings.GetNumberOfGamesPlayed() > 0){
			Helpers.ShowItem(shopCounterButton);
		}else{
			Helpers.HideItem(shopCounterButton);
		}
		
		GlobalSettings.SetSittingFrogMaterialOn(shopButtonFrog, sittingFrogRgbMaterial);
		float offset = GlobalSettings.GetCurrentFrogOffset(frogPixelSize);
		HelpUnity.MoveY(shopButtonFrog, offset*-0.5f);
	}
	
	/// <summary>
	/// Shows a ready interstitial only when every condition below holds, then requests the next one
	/// straight away. Either outcome sets the game-over ad flag: a shown ad disables the forced ad
	/// on game over, and no ad forces it.
	/// </summary>
	void ShowInterstitialAd(){
		bool showInterstialAd = false;
		if(GlobalSettings.GetNumberOfGamesPlayed() >= GlobalSettings.gamesBeforeInterstitialsMainMenu 
		&& !GlobalSettings.HasRemovedAds()
		&& GlobalSettings.GetShowInterstitials()){
			if(GlobalSettings.AndroidDeviceMemorySupportsInterstitial()
			&& GlobalSettings.PassMinimumIntervalSinceLastAdShow()
			&& GlobalSettings.showAdmobInterstitialAds){
				if(AdMobAndroid.isInterstitalReady()){
					showInterstialAd = true;
					GlobalSettings.ResetMinimumIntervalSinceLastAdShow();
					AdMobAndroid.displayInterstital ();
					AdMobAndroid.requestInterstital(GlobalSettings.adMobInterstitialID);
				}
			}
		}
		if(showInterstialAd){
			GlobalSettings.DisableForceAdOnGameOverFirstLaunchAfterNumberOfGames();
			VideoRewardsManager.InitializeVideoRewardsIfNotPreviouslyInitialized();
		}else{
			GlobalSettings.ForceAdOnGameOverFirstLaunchAfterNumberOfGames();
		}
	}
	
	/// <summary>
	/// Billing is initialized on every enable. The handler added here is removed in OnDisable, so
	/// each enable and disable pair leaves one subscription.
	/// </summary>
	void OnEnable(){
		GoogleIAB.init( GlobalSettings.GoogleIABKey );
		GoogleIABManager.billingSupportedEvent += BillingSupportedEventHandler;
	}

	void OnDisable(){
		// Remove event handlers
		GoogleIABManager.billingSupportedEvent -= BillingSupportedEventHandler;
	}

	void BillingSupportedEventHandler(){
		Debug.Log( "Google IAP Billing Supported." );
	}
	
	void PlayHavenContentRequestFailedEvent(string placementID, string error){
	}
	/// <summary>
	/// Sets Time.timeScale back to 1 only when interstitials are on, ads aren't removed and the
	/// minimum interval has passed. Otherwise it returns early and leaves the time scale unchanged.
	/// </summary>
	private void PlayHavenContentDismissed(string placementID, string dismissType) {
		if(!GlobalSettings.GetShowInterstitials()){return;}
		if(GlobalSettings.HasRemovedAds()){return;}
		if(!GlobalSettings.PassMinimumIntervalSinceLastAdShow()){return;}
		Debug.Log("*************************************** MAIN MENU PH REQUEST CONTENT DISMISSED");
		Time.timeScale = 1.0f;
		
		Debug.Log ("PLAYHAVEN DISMISSED TYPE STRING:" + dismissType + " FOR PLACEMENT:" + placementID);
		
		if (dismissType.ToLower ().Equals ("backbutton")) {
		}
	}
	private void PlayHavenContentShown( string theVar ) {
		GlobalSettings.ResetMinimumIntervalSinceLastAdShow();
	}
	
	/// <summary>
	/// Darkens the button's material and sets buttonDown, which starts the timer Update uses to
	/// restore the color.
	/// </summary>
	void ButtonDown(Transform theButton){
		theButton.renderer.material.color = buttonDownColor;
		buttonDown = true;
		if(GlobalSettings.soundEnabled){
			clickSound.Play();
		}
	}
	
	/// <summary>
	/// Resets the leaderboard button. The other buttons that ButtonDown darkens lead to a scene
	/// load, so they aren't reset here.
	/// </summary>
	void ButtonUpAllButtons(){
		leaderboardButton.renderer.material.color = buttonUpColor;
		buttonDownTimer = 0;
	}
	
	/// <summary>
	/// The flag is set before the checks, so at most one banner is attempted even when the first
	/// call's conditions fail. No banner is created before the first game is played.
	/// </summary>
	void CreateBanner(){
		if(createdBanner){return;}
		createdBanner = true;
		if(!GlobalSettings.HasRemovedAds()
		&& GlobalSettings.GetNumberOfGamesPlayed() != 0
		&& GlobalSettings.showAdmobBannerAds){
			if(GlobalSettings.admobUseSmartBanners){
				AdMobAndroid.createBanner(GlobalSettings.adMobBannerID, AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
			}else{
				AdMobAndroid.createBanner(GlobalSettings.adMobBannerID, AdMobAndroidAd.phone320x50, AdMobAdPlacement.BottomCenter);
			}
		}
	}	
	
	void Update () {
		// Checked every frame while an interstitial is ready.
		if(AdMobAndroid.isInterstitalReady()){
			VideoRewardsManager.InitializeVideoRewardsIfNotPreviouslyInitialized();
		}
		// Escape, which the Android back key maps to in Unity, quits the app.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
		
		// Delaying the load leaves time for the pressed color, the click and the loading text to
		// appear.
		if(doLoadIngame){
			buttonPressedTimer += Time.smoothDeltaTime;
			if(buttonPressedTimer > buttonPressedDelay){
					Debug.Log("LOADING LEVEL 2: Here");
					DestroyBannerAd();
					Application.LoadLevel(2);
			}
		}
		
		if(buttonDown){
			buttonDownTimer += Time.smoothDeltaTime;
			if(buttonDownTimer >= buttonDownDelay){
				buttonDown = false;
				buttonDownTimer = 0;
				ButtonUpAllButtons();
			}
		}
		
		
		// One tap triggers at most one button, tested in this order.
		if(Input.GetMouseButtonDown(0)){
			if(Helpers.CheckButtonHit(startButtonCity)){
				ButtonDown(startButtonCity);
				Helpers.ShowItem(loadingText);
				doLoadIngame = true;
			}else if(Helpers.CheckButtonHit(shopButton)){
				ButtonDown(shopButton);
				Helpers.ShowItem(loadingText);
				DestroyBannerAd();
				Application.LoadLevel(3); //storeScene
			}else if(Helpers.CheckButtonHit(settingsButton)){
				ButtonDown(settingsButton);
				Helpers.ShowItem(loadingText);
				DestroyBannerAd();
				Application.LoadLevel(5); //options
			}else if(Helpers.CheckButtonHit(leaderboardButton)){
				ButtonDown(leaderboardButton);
				
				if(!Helpers.HasInternetConnection()){
					EtceteraAndroid.showAlert("No Internet", "You must be connected to the Internet to access leaderboard.", "Done");
				}else if(PlayGameServices.isSignedIn()) {
						PlayGameServices.showLeaderboard(GlobalSettings.leaderboardID);
				}else{
					PlayGameServices.authenticate();
				}
				
			}else if(Helpers.CheckButtonHit(musicCreditsButton)){
				Application.OpenURL(GlobalSettings.musicCreditsURL);
			}else if(Helpers.CheckButtonHit(freeGiftButtonFrame1) || Helpers.CheckButtonHit(freeGiftButtonFrame2)){
				ButtonDown(freeGiftButtonFrame1);
				ButtonDown(freeGiftButtonFrame2);
				if(GlobalSettings.soundEnabled){
					clickSound.Play();
				}
				GlobalSettings.redirectToMainMenuAfterGiftScene = true;
				DestroyBannerAd();
				Application.LoadLevel(4);
			}else if(Helpers.CheckButtonHit(snakeButton) && greenSnakeShown){
				greenSnakeShown = false;
				if(GlobalSettings.IsFrogOwned(medusaFrogNum)){
					return;
				}
				ShowMysteryUnlockedPopup (medusaFrogNum);
			}else if(Helpers.CheckButtonHit(popupButton) && popupIsShown){
				if(GlobalSettings.soundEnabled){
					clickSound.Play();
				}
				HideMysteryUnlockedPopup();
			}
		}
		// These run every frame, whether or not a tap happened.
		FlickerFreeGiftButtons();
		UpdateMovingMenuItems();
	}
	
	/// <summary>
	/// Advances the rotation when the current item reports it is done: the girder when it reaches
	/// its upper bound, the chopper and snake through isFinishedPeaking, and the neon through
	/// isFinishedFlickering.
	/// </summary>
	void UpdateMovingMenuItems(){
		switch(currentMovingItem){
			case MovingItem.MOVING_GIRDER:
				girderBarTransform.position = new Vector3(girderBarTransform.position.x, 
				girderBarTransform.position.y + (girderYVelocity * Time.smoothDeltaTime),
				girderBarTransform.position.z);
				girderLine.SetPosition(0, new Vector3(girderTopMarkerTransform.position.x, girderTopMarkerTransform.position.y, girderBarTransform.position.z-0.1f));
				girderLine.SetPosition(1, new Vector3(girderBarTransform.position.x, girderBarTransform.position.y+0.025f, girderBarTransform.position.z-0.1f));
				// The girder is clamped at each bound and reverses. It runs down to -0.34 and back
				// up to -0.13, where it reverses again and hands over to the next item.
				if(girderBarTransform.position.y < girderLowerBound){
					girderBarTransform.position = new Vector3(girderBarTransform.position.x, girderLowerBound, girderBarTransform.position.z);
					girderYVelocity *= -1;
				}else if(girderBarTransform.position.y > girderUpperBound){
					girderBarTransform.position = new Vector3(girderBarTransform.position.x, girderUpperBound, girderBarTransform.position.z);
					girderYVelocity *= -1;
					MoveNextItem();
				}
				break;
			case MovingItem.MOVING_CHOPPER:
			if(chopper.isFinishedPeaking){
				MoveNextItem();
			}
				break;
			case MovingItem.MOVING_SNAKE:
			if(snake.isFinishedPeaking){
				MoveNextItem();
			}
				break;
			case MovingItem.MOVING_NEON:
				if(neon.isFinishedFlickering){
					MoveNextItem();
				}
				break;
		}
		// Audio advances only while a fade or a playing state is active.
		if(GlobalSettings.soundEnabled && chopperAudioState != ChopperAudioState.Muted){
			UpdateChopperAudio();
		}
	}
	
	void MoveNextItem(){
		// On the first move for a first-time player, index 0 (the chopper) is forced; after that
		// randIndex chooses.
		int nextIndex = (forceChopperFirst && firstMove) ? movingItemIndex.ForcedTo(0) : movingItemIndex.next;
		if(nextIndex >= numberOfMovingItems){
			nextIndex = (numberOfMovingItems - 1);
		}
		currentMovingItem = (MovingItem)nextIndex;
		if(currentMovingItem == MovingItem.MOVING_NEON){
		}
		
		// Choosing the chopper starts a fade-in. Choosing anything else while the chopper sound
		// still plays starts a fade-out. With sound off, the state stays as it was.
		if(GlobalSettings.soundEnabled){
			if(currentMovingItem == MovingItem.MOVING_CHOPPER){
				chopperAudioState = ChopperAudioState.StartFadingIn;
			}else if(chopperSound.isPlaying){
				chopperAudioState = ChopperAudioState.StartFadingOut;
			}
		}
		
		bool greenSnakeHere = false;
		// A green snake needs all of these: the snake is chosen, it is not the first move,
		// snakeIsGreen (chance 0.15) rolls true, and the medusa frog isn't owned.
		if(currentMovingItem == MovingItem.MOVING_SNAKE && !firstMove && snakeIsGreen.roll && !GlobalSettings.IsFrogOwned(medusaFrogNum)){
			snake.RetextureThisPeak(snakeTextureAlternate, snakeTextureDefault, true);
			greenSnakeHere = true;
			greenSnakeShown = true;
		}else{
			greenSnakeShown = false;
		}
		
		firstMove = false;
	}
	
	/// <summary>
	/// StartFadingIn plays the sound, while StartFadingOut only waits one frame. FadingIn ramps by
	/// percentElapsed and FadingOut by percentLeft until the timer ticks; the volume then snaps to
	/// full, or to silence followed by Stop.
	/// </summary>
	void UpdateChopperAudio(){
		if(!GlobalSettings.soundEnabled){return;}
		switch(chopperAudioState){
			case ChopperAudioState.StartFadingIn:
				if(GlobalSettings.soundEnabled){
					chopperSound.Play();
				}
				chopperAudioState = ChopperAudioState.FadingIn;
				break;
			case ChopperAudioState.FadingIn:
				if(chopperAudioFadeTimer.tick){
					chopperAudioState = ChopperAudioState.Normal;
					SetChopperVolume(1.0f);
				}else{
					SetChopperVolume(chopperAudioFadeTimer.percentElapsed);
				}
				break;
			case ChopperAudioState.StartFadingOut:
				chopperAudioState = ChopperAudioState.FadingOut;
				break;
			case ChopperAudioState.FadingOut:
				if(chopperAudioFadeTimer.tick){
					SetChopperVolume(0.0f);
					chopperSound.Stop();
					chopperAudioState = ChopperAudioState.Muted;
				}else{
					SetChopperVolume(chopperAudioFadeTimer.percentLeft);
				}
				break;
		}
	}
	
	/// <summary>
	/// Negative input becomes 0, and input of 1 or more gives full volume without calling
	/// FromPercent. The volume is written only when it changes.
	/// </summary>
	void SetChopperVolume(float volumePercent){
		if(!GlobalSettings.soundEnabled){return;}
		if(volumePercent <= 0.0f){
			volumePercent = 0.0f;
		}
		float newVol = (volumePercent < 1.0f) ? HelpMath.FromPercent(volumePercent, chopperVolumeFull) : chopperVolumeFull;
		if(chopperSound.volume != newVol){
			chopperSound.volume = newVol;
		}
	}
	
	/// <summary>
	/// Each time more than 0.3 s has built up, the counter resets to 0, both frames are hidden and
	/// the other frame is shown, so after the first swap one frame is visible at a time.
	/// </summary>
	void FlickerFreeGiftButtons(){
		if(!GlobalSettings.HasFreeGift()){return;}
		freeGiftButtonAnimationDelayCounter += Time.smoothDeltaTime;
		if(freeGiftButtonAnimationDelayCounter > freeGiftButtonAnimationDelay){
			freeGiftButtonAnimationDelayCounter = 0.0f;
			Helpers.HideItem(freeGiftButtonFrame1);
			Helpers.HideItem(freeGiftButtonFrame2);
			if(freeGiftButtonFrameOnOff){
				Helpers.ShowItem(freeGiftButtonFrame2);
			}else{
				Helpers.ShowItem(freeGiftButtonFrame1);
			}
			freeGiftButtonFrameOnOff = !freeGiftButtonFrameOnOff;
		}
	}
	
	/// <summary>
	/// The unlock sound plays before the ownership check, so an owned frog still plays it but gets
	/// no popup. Otherwise the frog is unlocked, the popup is filled and shown, and popupIsShown
	/// makes the popup button respond.
	/// </summary>
	void ShowMysteryUnlockedPopup(int unlockedMysteryFrogNum){
		if(GlobalSettings.soundEnabled){
			mysteryFrogUnlockedSound.Play();
		}
		if (GlobalSettings.IsFrogOwned(unlockedMysteryFrogNum)){return;}
		GlobalSettings.UnlockMysteryFrog(unlockedMysteryFrogNum);
		string frogName = GlobalSettings.GetFrogName(unlockedMysteryFrogNum); 
		string unlockedText = GlobalSettings.GetMysteryFrogUnlockedText(unlockedMysteryFrogNum); 
		GlobalSettings.SetSittingFrogMaterialOn(popupImageMysteryFrog, sittingFrogRgbMaterial, unlockedMysteryFrogNum);
		popup.Show();
		popupText.text = frogName;
		popupSmallText.text = unlockedText;
		popupIsShown = true;
	}
	
	void HideMysteryUnlockedPopup(){
		popup.Hide();
		popupIsShown = false;
	}
	
	/// <summary>
	/// Called before every scene load in this class.
	/// </summary>
	void DestroyBannerAd(){
		AdMobAndroid.destroyBanner();
	}
	
	void OnDestroy(){
		
	}
}
