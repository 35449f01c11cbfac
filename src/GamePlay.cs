using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/*
 * GUIDE TO THIS CLASS!
 * 
 * This is the guts of the game right here.. things won't get any more advanced than this!
 * Generating all foreground blocks and objects, the HUD stuff and more.
 **/
/// </summary>
public partial class GamePlay : MonoBehaviour {

	// --------------- CONST ----------------
	private const int skinnyNumber = 39;	// The frog number of the mystery skinny frog
	private const float chanceToSeeSkinny = 0.1f;
	private const bool onlySeeSkinnyAtNight = true;
	private const bool onlySeeSkinnyAtDay = false;
	
	// 42 is an Easter Egg frog
	private const int xenoNumber = 42;	// The frog number of the mystery xeno frog
	private const float chanceToSeeXeno = 0.25f;
	private const bool onlySeeXenoAtNight = true;
	private const bool onlyseeXenoAtDay = false;
	
	/// <summary>
	/// Compared with the score, so this sets the point at which Xeno can be reached.
	/// </summary>
	private const int scoreNeededToSeeXeno = 10;  //Xeno is seen after skinny, this is the score the player needs to skip Skinny
	
	private const float mysteryUfoFrameSpeed = 0.10f;		// seconds
	private const float mysteryUfoMoveSpeed = 1.5f;			// units per second
	private const float mysteryUfoHoverAmnt = 0.5f;			// units
	private const float mysteryUfoShownTime = 2f;			// seconds

	private const int teleNumber = 48;	// The frog number of the TeleFrog
	
	private const int partyNumber = 57;  // The frog number of Hoppy's party frog
	private const float chanceToSeeParty = 0.10f;
	private const bool onlySeePartyAtNight = true;
	private const bool onlySeePartyAtDay = false;
	
	private const int scubaNumber = 59;
	private const float chanceToSeeScuba = 0.2f;
	private const bool onlySeeScubaAtNight = false;
	private const bool onlySeeScubaAtDay = false;
	
	/// <summary>
	/// Relative strengths: the chute pulls at 5 / 22 ≈ 23% of normal gravity. The chute while
	/// flying pulls at half that again, 2.5 / 22 ≈ 11%.
	/// </summary>
	private const float defaultGravityForce = 22;		// How strong all gravity pulls the palyer
	private const float defaultChuteGravityForce = 5f;	// How strong gravity pulls the player with the chute out
	private const float flyingChuteGravityForce = 2.5f;	// How strong gravity pulls the player with the chute out *and* has the player flying (flapTimeFree)
	
	private const float fasterForwardSpeed = 1.5f;		// How fast the player travels forwards in Flying mode

	private const float flapTimeDefault = 0.1f;			// How long the button is held for flaps for when in flying mode
	
	private const float chuteDelay = 0.25f;				// How long after the 'parachute' has been opened do the players caryy on accelerating

	// ---

	// How much gravity pulls the player
	private const float normalGravityForce = 22.0f;
	private const float waterSinkVelocity = -4.2f;
	/// <summary>
	/// Half the starting forward speed of 4 units per second.
	/// </summary>
	private const float waterSinkXVelocity = 2f;			// The forward velocity of the player when in water (park levels)
	private const float waterXDrag = 60f;					// How fast you stop moving forwards in the water (putting the stopping down to any much looks a bit dull)
	private const float startXVelocity = 4.0f;				// Forward speed at the start
	private const float jumpForce = 7f;						// The boiling concrete jump power
	private const float swimKickForce = 4f;					// The power of lake swim kicks

	private const float waterLevelCity = -1.4f;
	private const float waterLevelIsland = -2.25f;
	/// <summary>
	/// Both caps are negative because downward is -y. The chute cap of -2 is about 22% of the
	/// free-fall cap of -9.
	/// </summary>
	private const float maxFallSpeed = -9.0f;				// How fast the player can accelerate downwards
	private const float maxParachuteSpeed = -2.0f;			// How fast the player can accelerate downwards (with parachute on)

	private const float cameraXOffset = 1.0f;				// How far ahead of the player the camera appears
	private const float cameraYOffset = 0.2f;

	private const float recordButtonDownDelay = 1;			// How long the player must hold down the video button for to start a video
											
	private const float polaroidDelay = 0f;

	private const int targetFrameRate = 60; // How many frames per second to run it at

	// popup texts
	private const string popupTextParachute = "Tap in air for\nmore control";
	private const string popupTextChopper = "Tap in air for\nparachute";
	private const string popupTextCat = "Tap in air to\nclear cats";

	private const float popupButtonBuyNoSavingPos = -0.44925f;

	private const float androidGameOverButtonScaleX = 1.227173f;
	private const float androidGameOverMenuButtonPosX = -2.128122f;			// framh width /2, gameOverMenuButtonScale.x/2, gap
	private const float androidGameOverOKButtonPosX = -0.7127615f;			// frame width scale /6,
	private const float androidGameOverShopButtonPosX = 0.7055878f;			// shopButtonScale.x - and okbutton pos

	private const float frogPixelSize = 0.0282106f;			// Frog is not quite 1 unit tall, so we resize to fit some standard FROG DEATH routines

	private const float defaultPlayerFrogZDepthDead = 1f;
	private const float defaultPlayerFrogZDepthDeadUnderwater = 0f;

	private const float lakePipeEjectYVelocity = 16f;

	// Entity Y offsets
	private const float spearYOffset = 1.2f;
	private const float steamYOffset = 2.35f;
	private const float steamYOffsetShortBuilding = 1.05f;
	private const float fireYOffset = 1.85f;
	private const float parkSpearYOffset = -1.2f;
	private const float parkFireYOffset = -1.48f;
	private const float snakeYOffset = -1.65f;
	private const float crabYOffset = -1.97f;
	private const float spiderYOffset = -0.3f;
	private const float squidYOffset = 0.8f;
	private const float boostYOffset = -1.62f;
	private const float crocYOffset = -1.9f;

	// Mystery trigger offsets
	private const float mysteryTrigger39XOffset = -3.85f;
	private const float mysteryTrigger39YOffset = -1.1f;
	private const float mysteryTrigger42XOffset = 0f;
	private const float mysteryTrigger42YOffset = 5.5f;

	// Background scrolling
	private const float backgroundScrollSpeed = 0.07f;
	private const float foregroundScrollSpeed = 0.125f;
	private const float backplaneWidth = 13.9f;
	private const int backplanesTotal = 2;

	// Notification buttons
	private const float notificationButtonTopPosY = -1f;
	private const float notificationButtonMiddlePosY = -1.95f;


	#region serialized references
	//media
	public Transform backgroundCityDay;
	public Transform backgroundCityNight;
	
	public Transform foregroundCityDay;
	public Transform foregroundCityNight;
	
	public Transform backgroundCityDayAndroid;
	public Transform backgroundCityNightAndroid;
	
	public PartyAnimator partyAnimator;
	
	//building/fence
	public Transform groundCityFenceMaster;
	public Platform groundBuildingSliceMaster;
	public Platform groundBuildingSliceMasterLHS;
	public Platform groundBuildingSliceMasterRHS;
	public Transform startPlatformCity;
	
	public Platform shortBuildingSliceMaster;
	public Platform shortBuildingSliceMasterLHS;
	public Platform shortBuildingSliceMasterRHS;
	
	//Park
	public Platform parkGroundSliceMaster;
	public Platform parkGroundSliceMasterLHS;
	public Platform parkGroundSliceMasterRHS;
	
	//Lake
	public Platform lakeGroundSliceMaster;
	public Platform lakeGroundSliceMasterLHS;
	public Platform lakeGroundSliceMasterRHS;
	
	public Transform insideGemCollect;
	
	// player
	public Transform playerFrog;
	public ArmourExplode armourExploder;
	
	public Transform mysterySkinnyTrigger;
	public Transform mysteryPartyTrigger;

	/// <summary>
	/// As a serialized public field, the array set in the Unity inspector replaces this three-slot
	/// initialiser.
	/// </summary>
	public Transform[] mysteryUfoFrameTransforms = new Transform[3];
	public Transform mysteryUfoGroupTrigger;

	public Material sittingFrogRgbMaterial;
	
	// menus
	public Transform gameOverParent;
	public Transform gameOverOkButton;
	public Transform gameOverShareSnapButton;
	public Transform gameOverShareVidButton;
	public Transform gameOverMenuButton;
	public Transform gameOverLeaderboardButtonAndroid;
	public Transform gameOverShopButton;
	public Transform gameOverShopButtonGroup;
	public Transform gameOverShopButtonFrog;
	public Transform gameOverScore3DText;
	public Transform gameOverScore3DTextShadow;
	public Transform gameOverBestScore3DText;
	public Transform gameOverBestScore3DTextShadow;
	public Transform gameOverScoreFrog;
	public Transform gameOverButtonsGroup;
	public Transform gameOverScoreFrogTongue;
	
	//popups
	public Transform popupGroup;
	public Transform popupBackgroundNormal;
	public Transform popupBackgroundPauseMenu;
	public Transform popupBackgroundSale;
	public Transform popupTitleHowTo;
	public Transform popupTitleSecret;
	public Transform popupTitlePaused;
	public TextMesh popupTitleText;
	
	public Transform popupButtonOk;
	public Transform popupButtonBuy;
	public TextMesh popupButtonBuyText;
	public TextMesh popupButtonBuyTextShadow;
	public Transform popupButtonX;
	
	public TextMesh popupTextLarge;
	public TextMesh popupTextMystery;
	public TextMesh popupTextDescription;
	public TextMesh popupTextSale;
	public Transform popupImageParachute;
	public Transform popupImageChopper;
	public Transform popupImageCat;
	public Transform popupImagePodium;
	public Renderer popupImagePodiumFrog;
	
	public Transform popupTip;
	public Transform popupTipFinger;

	public Transform popupIapLoadingScreen;

	// hud
	public GameObject scoreText;
	public GameObject bestScoreText;
	public GameObject scoreTextShadow;
	public GameObject bestScoreTextShadow;
	
	public Transform recordButtonUp;
	public Transform recordButtonDown;
	
	public Transform parachuteTutorialFrame1;
	public Transform parachuteTutorialFrame2;

	// =============================== NEW STUFF

	public Transform capturedScreenTransform;
	
	public GameObject timeToFreeGiftNotificationText;
	
	//Shop panel on the bottom of the screen in the End Game menu
	public Transform shopCounterEndgameMenu;
	
	//Shop panel on the bottom of the screen in the pause menu
	public Transform shopCounterPopupMenu;
	
	public BlackOut captureOverlay;
	public Transform gemIcon;
	
	public Transform gemIconSmall;
	public Letter miniLetterMaster;
	Letter[] miniLetters;
	Transform duplicateGemIconSmallParent;
	
	public Transform flyScoreIcon;
	
	public Transform freeGiftButtonFrame1;
	public Transform freeGiftButtonFrame2;
	public Transform freeGiftInfoLabel;
	
	public Transform giftIcon;
	
	public Transform earnFliesForAdButtonFrame1;
	public Transform earnFliesForAdButtonFrame2;
	
	public Transform rateAppButtonFrame1;
	public Transform rateAppButtonFrame2;
	
	public Transform fliesEarnedInfoLabel;
	public GameObject fliesEarnedText;
	
	Transform[] turtleIcons;

	// ============================= END NEW STUFF

	// Soud effects
	public Transform soundJump;
	public Transform soundSteam;
	public Transform soundCarDoor;
	public Transform soundTurtleJump;
	
	// Music
	public Transform soundMusic;
	public Transform soundMusicCity;
	
	public Transform pauseButton;
	
	public Transform soundClick;
	public Transform soundCatchFly;
	public Transform soundSharkCrunch;
	public Transform soundPurchased;
	public Transform soundCollectLetter;
	public Transform soundTurtlePopup;

	public Transform soundCatFight;
	public Transform soundHoppyLettersComplete;
	public Transform soundDropDownPipe;
	public Transform soundWaterSplash;
	public Transform soundSwimKick;

	// ------------- YAY PREFABS! -----------
	// The prefabs for the entities that we can generate from.
	public Rafter rafterMaster;
	public Chopper chopperMaster;
	public Steam steamMaster;
	public SteamPipe steamPipeMaster;
	public Fire fireMaster;					// Fire pits on the cobbles in park mode
	public Fire binFireMaster;				// Fire beneath the bins
	public Fly flyMaster;
	public Cat catMaster;
	public Croc crocMaster;
	public ParkShark parkSharkMaster;
	public Snake snakeMaster;
	public Crab crabMaster;
	public Letter letterMaster;
	public Spider spiderMaster;
	public Squid squidMaster;
	public Boost boostMaster;
	
	public GameObject copCarGameObject;
	public GameObject sharkGameObject;
	
	public Transform waterSplashEmitter;
	
	public Transform backgroundLayersParent; // Parent container for the background layers

	#endregion
	
	#region local vars
	private string deathCause = string.Empty;
	// ------------ COMMON/SIMPLE VARIABLES -------------
	private float lastSliceXPos;					// last X position of a building slice used (much easier to use this instead of adding in multiple places)
	
	/// <summary>
	/// Working copies of the gravity constants. They can change during a run while the defaults
	/// stay fixed.
	/// </summary>
	private float gravityForce = defaultGravityForce;
	private float chuteGravityForce = defaultChuteGravityForce;

	private float playerFrogZDepthDead = defaultPlayerFrogZDepthDead;
	/// <summary>
	/// This one is not set from its constant. It starts at C#'s default of 0, which is equal to
	/// defaultPlayerFrogZDepthDeadUnderwater.
	/// </summary>
	private float playerFrogZDepthDeadUnderwater;

	private Transform[] currentForeground = new Transform[2];
	private Transform[] currentBackground = new Transform[2];
	private float[,] currentBackplaneStartingPosition = new float[2, 2];
	private BackgroundAnimator[] currentBackgroundAnimator = new BackgroundAnimator[2];
	private ForegroundAnimator[] currentForegroundAnimator = new ForegroundAnimator[2];

	private float ground1SliceWidth = 3f;
	private Vector3 moveVelocity = new Vector3(0f, 0f, 0f);
	private float offscreenScrollBuffer = 8f;

	private float waterLevel;						// we set the level of the water in the game to use as the death threshold
	private float chuteTimer = 0;					// How long the chute has been out for..
	private bool chuteTimerElapsed = false;			// If the chute has accelerated fr long enough
	private float chuteTimePerClick = 0.5f;
	
	private bool flappyMode = false;				// In flying mode
	private float flappyTimer = 0f;					// The timer for the max time you can remain in flying mode
	private bool flapOn = false;
	private bool flapOnStart = false;
	private bool firstFlap = false;
	private bool instantFlapping = false;
	private bool flapSoundPlayed = false;
	private float flapTime;
	private bool jumpingFrameAfterFlap = false;
	private bool sittingFrameAfterFlap = false; // used to flick back to regular flying if holding
	private bool polyMode = false;		// if polygon type flying is in action
	private bool hasFlapFrame = false;
	
	private bool hasSwimFrame = false;
	
	private bool hasParachuteStartFrame = false;
	
	private float swimKickForceMultiplier;
	
	// ------------ INITIALIZATION -------------------
	public static int currentScore {get;private set;}			// The game's current score
	public static int bestScore {get;private set;}				// The game's best score
	public static int currentFrogNum {get;private set;}		// The current number of the frog selected

	public static bool isCurrentlyNight {get;private set;}
	/// <summary>
	/// Derived rather than stored, so day and night can never both be true. Only isCurrentlyNight
	/// is ever set.
	/// </summary>
	public static bool isCurrentlyDay { get { return !isCurrentlyNight; } }
	
	private bool initialized = false;
	private PlayerScript thePlayerScript;
	
	// -------------- MAIN -------------
	public static Vector3 playerPosition {
		get {			
			// This throws if playerFrogStatic has never been assigned. The field is static, so it
			// outlives a scene change. After a level load the Transform it held is destroyed, and
			// reading position raises Unity's MissingReferenceException until the field is set
			// again.
			return playerFrogStatic.position;
		}
	}

	private Camera mainCamera;
	private int unityVersion;
	private TouchScreenKeyboard keyboard;
	private Texture2D texCaptureScreen;
	private DelayTimerAction delayActionResetButtonPress;

	private float startPlayerPosX;
	private float lastPlayerPosX;
	private float partyStartingPosition;
	
	// Inside Building
	
	public Transform buildingInsideTeleportMarker;
	
	public Transform buildingInsideExitPipe;
	
	bool insideBuilding = false;
	
	bool suckingUpExitPipe = false;
	bool shootingOutExitPipe = false;
	
	bool fallingDownEntryPipe = false;
	
	Vector3 buildingExitTeleportToPoint;
	Vector3 buildingExitCameraPoint;
	
	float suckingUpExitPipeTimer = 0;
	float suckingUpExitPipeVelocity = 20f;
	float suckingUpExitPipeDelay = 0.5f;
	
	// Float Variables
	
	float insideTeleportTimer = 0;
	float insideTeleportDelay = 0.5f;
	float insideBUildingCameraYPos = 28f;
	
	private bool cameraSwitchedToInsideBuilding = false;
	
	private int buildingsInARowCounter = 0;
	private int parksInARowCounter = 1;
	
	// ------------------- TEMPORARY VARIBLES --------------
	private float lastLetterScore = -5f;
	private Transform firstGroundSlice;
	private bool capturedOnceAlready;
	private bool finishedCapture;
	private int croppedCaptureWidth;
	private int croppedCaptureHeight;
	private bool parkMode;
	private bool lakeMode;
	private bool hideGroundYPosNextSlice;
	private bool shortBuildingMode = true;
	
	private int segmentsAdded;
	
	private bool jumping = false;
	private bool falling = false;
	private bool firstJump = true;
	
	private float tipFlashTimer;
	private bool tipFlashOn = true;
	private bool tipVisible = true;
	private int tipFlashCount;
	private float tipFlashDelayOn = 0.4f;
	private float tipFlashDelayOff = 0.3f;
	private float tipFlashDelay = 0.5f;
	private int tipFlashMaxCount = 4;
	
	private float swimKickTimer;
	private float swimKickDelay = 0.1f;
	
	private bool chuteOpen;
	
	private bool teleportedOnceAlready;
	
	float restartTimer;
	float restartDelay = 2f;
	
	int activatedParachuteCount;
	
	private bool disableButtonsForAds;
	private float disableButtonsForAdsTimer;
	private float disableButtonsForAdsDelay = 0.5f;
	
	private bool pauseMenuMode;
	
	private bool pauseMusicMode;
	
	private Color buttonUpColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	private Color buttonDownColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
	
	float buttonDownTimer = 0;
	float buttonDownDelay = 0.2f;
	bool buttonDown;
	
	bool hitDeadlyObject = false;
	
	public Transform flyJackpotExplosionParticles;
	
	private float minFlyMagnetDistance = 3.4f;	// which flies are close enough to magnet towards the frog
	
	private bool editorPause;
	private bool firstFrameDrawn;
	
	private Vector3 frogDeathScreenPos;

	private bool clickedShare;



	#region new_menu_structure_vars
	//used to animate the parachute, to show the player that it's showing/hiding
	bool animateParachuteToggle;
	
	private PlayerScript.PlayerAnimation currentDeathFrame = PlayerScript.PlayerAnimation.FRAME_DEAD;
	
	private bool notificationFreeGiftButtonShown;
	private bool notificationEarnFliesButtonShown;
	private bool notificationRateAppButtonShown;
	
	private float notificationButtonsAnimationDelay = 0.3f;
	private float notificationButtonsAnimationDelayCounter;
	
	private bool notificationButtonsFrameOnOff;
	
	float parachuteAnimationDelay = 0.3f;
	float parachuteAnimationDelayCounter;
	#endregion new_menu_structure_vars
	// ------------ PREFAPB MANAGEMENT -------------
	// All the different prefab objects that we'll use
	//
	// -> When initializing these prefabs, they'll be added to a buffer (very basic collections) that we use as a pool from which to pull out inactive
	// objects for our game.
	
	// Ground slicing (repeated tiled floor/building!)
	private Transform[] groundSliceBuffer;	// only used for ground1SliceMaster

	// Other entities
	Chopper[] chopperBuffer;
	Croc[] crocBuffer;
	Eel[] eelBuffer;
	Fire[] fireBuffer;
	Cat[] catBuffer;	// new pooled cats

	ParkShark[] parkSharkBuffer;

	Snake[] snakeBuffer;
	Crab[] crabBuffer;
	Letter[] letterBuffer;
	Spider[] spiderBuffer;
	Squid[] squidBuffer;

	Spear[] spearBuffer;		// Ground-based fishing spears
	Steam[] steamBuffer;
	Boost[] boostBuffer;
	SteamPipe[] steamPipeBuffer;

	Platform[] platformBuffer;

	Fly[] flyBuffer;

	// -----
	// Initialised on runtime (no reason to use VRAM for these at start, because we don't know if they'll be used)
	Cloud[] cloudPool;
	Rafter[] rafterPool;

	Ground[] groundPool;
	Ground[] groundPoolLHS;
	Ground[] groundPoolRHS;

	Ground[] shortBuildingPool;
	Ground[] shortBuildingPoolLHS;
	Ground[] shortBuildingPoolRHS;

	Ground[] parkGroundPool;
	Ground[] parkGroundPoolLHS;
	Ground[] parkGroundPoolRHS;

	Ground[] lakeGroundPool;
	Ground[] lakeGroundPoolLHS;
	Ground[] lakeGroundPoolRHS;

	// -------------- ADDING ENTITIES -------------
	// Counters to see how many of each prefab we need in the pool
	// We check these starting at 0 in style, then increment, so the initial starting value will be one less than you'd expect
	int addChopperCount = 0;
	int addEelCount = 0;
	
	int addCatCount = 0;
	int addCrocCount = 0;
	int addSpearCount = 0;
	int addSnakeCount = 0;
	int addCrabCount = 0;
	int addSpiderCount = 0;
	int addSquidCount = 0;
	int addLetterCount = 0;
	int addBoostCount = 0;

	// ------
	int groundSegmentsLength = 8;
	int addSteamCount = 0;
	int addSteamPipeCount = 0;
	int addParkSharkCount = 0;
	
	int addFireCount = 0;
	int addFlyCount = 0;
	int addPlatformCount;

	// ------
	int normalPipeCounter;
	bool lastSteamAddedWasSecret;
	bool upDown;
	bool lastWasChopper;
	bool lastWasDropPlatform;
	bool lastWasUpDownPlatform;
	bool firstPlatformAdded;
	bool altTreeToggle = true;
	float catYOffset = 2.57f;
	float catYOffsetShortBuilding = 1.3f;
	int segmentNextLand = 5;
	
	// ------
	int rafterPoolCount = 0;
	int cloudPoolCount = 0;
	
	// ------
	int parkGroundPoolCount = 0;
	int parkGroundPoolLHSCount = 0;
	int parkGroundPoolRHSCount = 0;
	
	int lakeGroundPoolLHSCount = 0;
	int lakeGroundPoolCount = 0;
	int lakeGroundPoolRHSCount = 0;

	// ------
	int groundPoolCount = 0;
	int groundPoolLHSCount = 0;
	int groundPoolRHSCount = 0;
	
	int shortBuildingPoolCount = 0;
	int shortBuildingPoolLHSCount = 0;
	int shortBuildingPoolRHSCount = 0;
	
	// ------------- REFERENCES TO SCRIPTED OBJECTS -----------

	private bool isShortBuilding = false;
	
	private bool gameOverMode = false;
	
	private int currentGroundSegment;
	
	private bool addingGroundSection = false;
	private bool lastWasGroundAdded = false;
	
	private CopCar copCarScriptObject;

	private int lakeCount = 0;
	private bool lastWasParkBoost = false;
	private bool addedDoubleBoostBefore = false;
	
	// ==================== SCORING =========================
	//	Scoring events that track how far the player has run
	
	// hud
	private TextMesh scoreTextMesh;
	private TextMesh scoreTextShadowMesh;
	private TextMesh bestScoreTextMesh;
	private TextMesh bestScoreTextShadowMesh;

	// Strings for convering ints (score & best) TO characters to feed *into*
	// a render object..
	private stringedInt bestScoreString;
	private stringedInt currentScoreString;

	// ----------------------------------------------------------
	
	private bool allHoppyLettersCollected;
	private bool addedParkOnceBefore = false;	// Could the park death area have been used, or did they just flick to game over?
	private int forceAddLakeCounter = 0;
	private bool hasAddedLakeFirstTime = false;
	private int segmentLastLake;
	private bool lastWasCrab = false;
	private bool lastWasTallBuilding = false;
	private bool lastLandWasBlank = false;
	
	private bool lockedToMovingPlatform;
	
	// advertising
	private bool showAdmobInterstitialDelayed;
	private bool allowChartboostWaterfall = true;
	private bool allowAdmobWaterfall = true;
	private bool allowPlayHavenWaterfall = true;
	private bool fuseVideoAdCacheOnly = false;
	private bool fuseShowingVideoAdForFlies = false;
	
	bool flyMagnetMode;
	
	bool newBestScore = false;
	
	bool sharkDisabled = false;
	bool copCarDisabled = false;

	private List<int> achievementLogSharkNumberTracker = new List<int>();
	

	#region video recording vars
	
	bool startedRecordMode;
	bool recordedVideo;
	float recordButtonDownTimer;
	bool hasShownParachuteTutorial;
	
	bool forceParachuteTutorialMode; // used when player had not used parachute and in OKnow has in 3 attempts
	float tutorialParachuteExtraDelay = 0f;	// seconds, only way to allow the parachute tutoial to work
	bool startParachuteDelayCounter;
	float turnOffParachuteExtraDelayCounter;
	
	bool takenGameOverScreenshot;
	
	ParticleEmitter splashParticles;
	#endregion video recording vars
	
	
	#region lake pipe vars
	private LakePipeExitState currentPipeExitState = LakePipeExitState.LakePipeExitStateNone;
	
	private bool lakePipeExitMode = false;
	
	private Vector3 suckingIntoLakePipeDestinationPosition;
	
	private float frogDistanceFromPipeEntrance;
	
	private float distanceSuctionStart;
	
	private float scaledSuction;
	
	private float suctionSpeed = 8f;
	
	private float suctionSpeedInit = 2;
	
	private float suctionMin = 0.5f;
	
	private Transform theHitSuction;
	
	private float pipeEntranceOffsetX = -0.5f;
	#endregion lake pipe vars
	
	// --------------------- OTHER SPECIAL STUFF -------------
	private float shootingOutPipeDelay = 0.2f;
	private float shootingOutPipeTimer;
	
	SteamPipe lastHitEntrancePipe;	// used when frog dies, kills off the toggle
	
	bool hitFence;
	bool waitingForGameOver;
	
	bool playerInPark;
	bool playerInLakeTerrain;
	bool playerInLakeWater;
	
	private bool prevPlayerInLakeWaterValue;
	
	Letter.LetterChar[] word1Array;
	Letter.LetterChar[] currentWordArray;
	bool[] currentWordArrayFound;
	int wordLetterIndexCurrent;

	private bool jumpTriggeredByBoost = false;
	private bool jumpTriggeredByPipeExit = false;

	private hidable mysteryFrog39;

	bool showingLoadingScreen;
	ticker showingLoadingScreenTimer = new ticker(60);
	const string hideLoadingScreenButtonText = "Done";

	Vector2 popupButtonBuyPositions;

	bool showingGiftCollection;
	float giftCollectTimer = 0f;
	float giftCollectDelay = 1f;

	int gemsEarnedThisGame;
	bool showingBigGemIcon;
	float gemSmallIconGap = 0.4f;

	float lettersFlashTimer;
	bool lettersFlashOn;
	float lettersFlashDelay = 0.1f;

	bool showingScubaInCroc;
	
	Dictionary<Transform,int> mysteryFrogTriggers;
	
	Dictionary<int,MysteryData> mysteryFrogTriggerShowChances = new Dictionary<int, MysteryData>();

	sequence mysteryUfoFrames;
	ticker mysteryUfoFrameTimer = new ticker(mysteryUfoFrameSpeed);
	ticker mysteryUfoShownTimer = new ticker(mysteryUfoShownTime);
	
	Vector3 gameOverButtonsPosDefault;

	sequence popupButtons;
	sequence popupBackground;
	sequence popupTitle;
	sequence popupImage;
	
	Popup currentPopup = Popup.None;
	
	private bool showingPopup
	{
		get{
			// True for every popup except Popup.None. A new Popup value therefore counts as
			// showing without any change here.
			return !(currentPopup == Popup.None);
		}
	}
	
	private bool notificationFliesEarnedButtonShown = false;
	
	private bool everyplayMetaDataSet;

	private string purchaseIdentifier;
	/// <summary>
	/// Nullable so that "no frog chosen" is distinct from every frog number, including 0.
	/// </summary>
	private int? frogNumToPurchase = null;
	#endregion local vars

	#region camera vars
	float normalCameraYPos;
	float mainCameraYPos;
	
	float panDownCameraYPos;
	float panDownCameraYOffset = 1.3f;
	
	float panDownLakeCameraYPos;
	float panDownLakeCameraYOffset = 4.7f;
	float cameraPanSpeed = 1.8f;
	#endregion camera vars
	
	/// <summary>
	/// Static and shared by every instance, so a change made by one level is still there after the
	/// next scene loads.
	/// </summary>
	private static Vector3 pauseButtonPos = new Vector3(0.9975f, -0.345f, 0.5f);

	/////////////////////////
	// IAP
	/////////////////////////
	
	private void OnEnable(){
		// Listen to all impoertant events
		GoogleIABManager.queryInventorySucceededEvent += ProductListReceived;
		// These are attached only while the component is enabled. The matching removals in
		// OnDisable must list the same five handlers.
		GoogleIABManager.queryInventoryFailedEvent += ProductListNotReceived;
		GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
		EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;
	}
	
	
	/// <summary>
	/// Every handler added in OnEnable is removed here. The Prime31 manager events are static. A
	/// handler left attached would keep this component referenced after it is disabled or
	/// destroyed, and would still be called on inventory, purchase and alert events. Pairing the
	/// two methods also means each handler is attached at most once, however often the component is
	/// toggled.
	/// </summary>
	private void OnDisable(){
		// Remove all event handlers
		GoogleIABManager.queryInventorySucceededEvent -= ProductListReceived;
		GoogleIABManager.queryInventoryFailedEvent -= ProductListNotReceived;
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
		EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClicked;
	}
	
	private void OnApplicationQuit()
	{
		// The texture reset only runs once initialisation has finished and the player script
		// exists. Quitting before that skips it.
		if(initialized && thePlayerScript != null)
		{
			thePlayerScript.ResetTexturesToStarting();
		}
	}

	/// <summary>
	/// Negated views of the three location flags. They hold no state of their own, so setting the
	/// underlying flag updates both.
	/// </summary>
	private bool playerNotInPark { get { return !playerInPark; } }
	private bool playerNotInLakeTerrain { get { return !playerInLakeTerrain; } }
	private bool playerNotInLakeWater { get { return !playerInLakeWater; } }

	/// <summary>
	/// Static so that playerPosition can be read without an instance. It holds one frog, so
	/// whichever instance assigns it last wins.
	/// </summary>
	static Transform playerFrogStatic;	// Keep track of the-player-frog

	private void SwitchToGenericFrog() 
	{
	}

	private void ToScene(int sceneNum)
	{
		// Recording is stopped before the level changes. sceneNum is a build index and goes
		// straight to Application.LoadLevel.
		VideoSharingManager.StopRecording();
		Application.LoadLevel(sceneNum);
	}
	
	#region purchases
	
	
	/// <summary>
	/// Only the Android arrangement is applied here, so every device gets the Android layout.
	/// </summary>
	private void ArrangeEndGameButtonsBasedOnDevice()
	{
		SetAndroidGameOverButtonPositionAndScale();
	}
	
	/// <summary>
	/// Applies the Android game-over layout. The menu, OK and shop buttons all get the same x
	/// scale, 1.227173, and fixed x positions. Scales are local, but positions are set in world
	/// space, and y and z are kept as they were. A second call gives the same result: the group
	/// then already has x scale 1.227173, so the frog factor above is 1, and every other value is
	/// absolute.
	/// </summary>
	private void SetAndroidGameOverButtonPositionAndScale()
	{
		Helpers.ShowItem(gameOverLeaderboardButtonAndroid);
		gameOverMenuButton.localScale = new Vector3(androidGameOverButtonScaleX, gameOverMenuButton.localScale.y, gameOverMenuButton.localScale.z);
		
		gameOverMenuButton.position = new Vector3(androidGameOverMenuButtonPosX, gameOverMenuButton.position.y, gameOverMenuButton.position.z);
		
		gameOverOkButton.localScale = new Vector3(androidGameOverButtonScaleX, gameOverOkButton.localScale.y, gameOverOkButton.localScale.z);
		
		gameOverOkButton.position = new Vector3(androidGameOverOKButtonPosX, gameOverOkButton.position.y, gameOverOkButton.position.z);
		
		// This reads gameOverShopButtonGroup.localScale.x before the next statement overwrites it,
		// so these two lines must stay in this order. The frog's x scale is multiplied by the
		// group's old x scale over the new one. For example, with an old group scale of 1 the
		// factor is 1 / 1.227173 ≈ 0.815, the inverse of the widening the group gets on the next
		// line.
		gameOverShopButtonFrog.localScale = new Vector3(gameOverShopButtonFrog.localScale.x * (gameOverShopButtonGroup.localScale.x/androidGameOverButtonScaleX), gameOverShopButtonFrog.localScale.y, gameOverShopButtonFrog.localScale.z);
		
		gameOverShopButtonGroup.localScale = new Vector3(androidGameOverButtonScaleX, gameOverShopButtonGroup.localScale.y, gameOverShopButtonGroup.localScale.z);
		
		gameOverShopButtonGroup.position = new Vector3(androidGameOverShopButtonPosX, gameOverShopButtonGroup.position.y, gameOverShopButtonGroup.position.z);		
		
		// Absolute values rather than multiples of the current scale. Only z is taken from the
		// existing scale.
		shopCounterEndgameMenu.localScale = new Vector3(0.3f, 0.3509168f, shopCounterEndgameMenu.localScale.z);
	}
	
	private void OnPauseOffsetGameOverButtonsAndroid()
	{
		// This undoes the ShowItem call in SetAndroidGameOverButtonPositionAndScale. The
		// leaderboard button is hidden while the row is shifted.
		Helpers.HideItem(gameOverLeaderboardButtonAndroid);
		// The offset is added to the current x, so each call moves the group another 0.57 units.
		// Nothing in this method moves it back.
		gameOverButtonsGroup.position = new Vector3(gameOverButtonsGroup.position.x + 0.57f, gameOverButtonsGroup.position.y, gameOverButtonsGroup.position.z);
	}
	#endregion purchases
}
