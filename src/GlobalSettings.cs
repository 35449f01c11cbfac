/*
 * Holds the game's settings and the player's saved data in one static class. Each saved value is
 * an IapManager Persistant object created when the class is first used. Get and Add read such
 * values clamped at zero, and nearly every public getter and setter goes through them. The frog
 * catalogue is a fixed array of 60 entries built by CreateFrogAttrs. Its numbers index every frog
 * lookup, and each ability query just compares a frog number with one of the named constants.
 * Session flags and the ad timer live only in static fields, so they start over in every process.
 */
using UnityEngine;

/// <summary>
/// The game's settings, the player's saved data (kept through IapManager's Persistant values) and
/// the frog catalogue.
/// </summary>
public static class GlobalSettings {

	// --------------- SAVED DATA ---------------
	// An int that was never saved reads as -1 (IapManager.PersistantInt), so Get() counts it as 0.

	private const string gameVersion = "1.0";

	/// <summary>
	/// Every key is also passed as the second argument. The key "GAMESPLAYED" + gameVersion reads
	/// "GAMESPLAYED1.0", so that count starts again whenever gameVersion changes.
	/// </summary>
	private static IapManager.PersistantInt currentFrog = Int("CURRENTFROG");
	private static IapManager.PersistantInt flies = Int("FLIES");
	private static IapManager.PersistantInt gems = Int("GEMS");
	private static IapManager.PersistantBool appliedInitFlies = Bool("INITFLIES");
	private static IapManager.PersistantBool appliedInitGems = Bool("INITGEMS");
	private static IapManager.PersistantInt bestScore = Int("BESTSCORE");
	private static IapManager.PersistantInt gamesPlayed = Int("GAMESPLAYED");
	private static IapManager.PersistantInt gamesPlayedThisVersion = Int("GAMESPLAYED" + gameVersion);
	private static IapManager.PersistantBool musicOff = Bool("MUSICOFF");
	private static IapManager.PersistantBool soundOff = Bool("SOUNDOFF");
	private static IapManager.PersistantBool recordingOff = Bool("RECORDINGOFF");
	private static IapManager.PersistantBool alertsOff = Bool("ALERTSOFF");
	private static IapManager.PersistantBool notFirstTimePlayer = Bool("NOTFIRSTTIME");
	private static IapManager.PersistantBool shownParachuteTutorial = Bool("PARACHUTETUTORIAL");
	private static IapManager.PersistantBool shownChopperTip = Bool("CHOPPERTIP");
	private static IapManager.PersistantBool shownCatTip = Bool("CATTIP");
	private static IapManager.PersistantInt timesShownParachuteTip = Int("PARACHUTETIPS");
	private static IapManager.PersistantInt timesUsedParachuteLastGame = Int("PARACHUTESLASTGAME");
	private static IapManager.PersistantBool visitedShop = Bool("VISITEDSHOP");
	private static IapManager.PersistantBool redirectedToShop = Bool("REDIRECTEDTOSHOP");
	private static IapManager.PersistantBool seenCroc = Bool("SEENCROC");
	private static IapManager.PersistantInt timesEarnedGemLetters = Int("GEMLETTERS");
	private static IapManager.PersistantBool freeGift = Bool("FREEGIFT");
	private static IapManager.PersistantInt prizeOpenCount = Int("PRIZEOPENS");
	private static IapManager.PersistantInt prizeNonGemWinCount = Int("PRIZENONGEMWINS");
	private static IapManager.PersistantBool ratedApp = Bool("RATEDAPP");
	private static IapManager.PersistantInt gamesSinceRateAppOffer = Int("GAMESSINCERATEOFFER");
	private static IapManager.PersistantInt gamesSinceFliesForAdOffer = Int("GAMESSINCEADOFFER");
	private static IapManager.PersistantInt rewardVideosWatched = Int("REWARDVIDEOS");
	private static IapManager.PersistantBool removedAds = Bool("REMOVEDADS");

	private static IapManager.PersistantInt Int(string key) { return new IapManager.PersistantInt(key, key); }
	private static IapManager.PersistantBool Bool(string key) { return new IapManager.PersistantBool(key, key); }
	/// <summary>
	/// A never-saved -1 reads as 0. Add builds on the clamped value, so adding 5 to an unsaved
	/// count stores 5, not 4.
	/// </summary>
	private static int Get(IapManager.PersistantInt value) { return Mathf.Max(value.Get(), 0); }
	private static void Add(IapManager.PersistantInt value, int amount) { value.Set(Get(value) + amount); }

	// --------------- SOUND ---------------

	public static bool musicEnabled = !musicOff.Get();
	public static bool soundEnabled = !soundOff.Get();
	public static bool alertsEnabled = !alertsOff.Get();

	public static void PlaySFX(Transform sound) {
		if (soundEnabled) {
			// Plays the AudioSource on that transform, and only while sound is on.
			sound.audio.Play();
		}
	}

	// --------------- SETTINGS (would come from the settings server) ---------------

	// The purchase lists as IapManager parses them: packs 'productId=amount|...' (Micro to Ultra),
	// sale frogs 'frogNumber,frogNumber,...'.
	public static string iapFlyPackString = "HF2IAPFLIES1000=1000|HF2IAPFLIES3000=3000|HF2IAPFLIES8000=8000|HF2IAPFLIES20000=20000|HF2IAPFLIES50000=50000";
	public static string iapGemPackString = "HF2IAPGEMS10=10|HF2IAPGEMS30=30|HF2IAPGEMS80=80|HF2IAPGEMS200=200|HF2IAPGEMS500=500";
	public static string iapSaleFrogString = "5,15,25,30";

	/// <summary>
	/// The getters return the public fields, so a value assigned to a field is what they return
	/// next.
	/// </summary>
	public static string GetIapFlyPackString() { return iapFlyPackString; }
	public static string GetIapGemPackString() { return iapGemPackString; }
	public static string GetIapSaleFrogString() { return iapSaleFrogString; }

	public static string GoogleIABKey = "GOOGLE_PLAY_LICENSE_KEY";
	public static string adMobBannerID = "ADMOB_BANNER_UNIT_ID";
	public static string adMobInterstitialID = "ADMOB_INTERSTITIAL_UNIT_ID";
	public static string leaderboardID = "LEADERBOARD_ID";
	public static string musicCreditsURL = "https://example.com/music-credits";
	public static string shareMessageTwitterLink = "https://example.com/get-the-game";
	public static string amaZonRateAppUrl = "https://example.com/rate-on-amazon";
	public static string googlePlayRateAppUrl = "https://example.com/rate-on-google-play";

	public static bool showAdmobInterstitialAds = true;
	public static bool showAdmobInterstitialAdsGameOver = true;
	public static bool showAdmobBannerAds = true;
	public static bool showAdmobBannerAdsGameOver = true;
	public static bool admobUseSmartBanners = true;
	public static int gamesBeforeInterstitialsMainMenu = 3;
	public static int earnFlyForAdsAmount = 100;
	public static bool everyplayEnabled = true;

	/// <summary>
	/// The minimum memory is in megabytes, to match SystemInfo.systemMemorySize; ads are kept at
	/// least 120 seconds apart.
	/// </summary>
	private static bool showInterstitials = true;
	private static int minimumMemoryForInterstitialsMB = 512;
	private static float minimumSecondsBetweenAds = 120f;

	public static int mediumDifficultyScore = 25;
	public static int hardDifficultyScore = 50;
	public static int segmentsBeforeLandStarts = 12;
	public static int scoreBeforeSecretPipes = 20;
	public static int chanceOfSecretPipeOneInX = 10;
	public static int chopperIntroductionMinimumBestScore = 10;
	public static int addLakeChanceBeginnerMode = 8;
	public static int addLakeChanceMediumMode = 6;
	public static int forceAddLakeMax = 15;
	public static int globalForceAddLakeMax = 30;
	public static int scoreNeededToStartShapeshifting = 10;
	public static int scoreNeededPerShapeshift = 5;
	public static int startFlyCount = 100;
	public static int startGemCount = 5;
	public static int gamesBeforeRedirectToShop = 5;
	public static int numberOfGamesBeforeRateAppOffer = 10;
	public static bool hasTurtle = true;

	private static int fliesBetweenLetters = 15;
	private static int rewardVideosForMysteryCharacter = 5;

	/// <summary>
	/// Five reward ceilings, rising to 100, are paired by number with five fly amounts from 25 to
	/// 500.
	/// </summary>
	public static bool drawPrizeWinGemOnFirstOpen = true;
	public static float drawPrizeChanceToWinGemPercent = 10f;
	public static int drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMin = 3;
	public static int drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMax = 6;
	public static int drawPrizeGemRewardAmount = 1;
	public static float drawPrizeFliesRewardPercentCeiling1 = 50f;
	public static float drawPrizeFliesRewardPercentCeiling2 = 75f;
	public static float drawPrizeFliesRewardPercentCeiling3 = 90f;
	public static float drawPrizeFliesRewardPercentCeiling4 = 97f;
	public static float drawPrizeFliesRewardPercentCeiling5 = 100f;
	public static int drawPrizeFliesRewardAmount1 = 25;
	public static int drawPrizeFliesRewardAmount2 = 50;
	public static int drawPrizeFliesRewardAmount3 = 100;
	public static int drawPrizeFliesRewardAmount4 = 250;
	public static int drawPrizeFliesRewardAmount5 = 500;

	public static int GetFliesBetweenLetters() { return fliesBetweenLetters; }

	// --------------- SESSION STATE ---------------

	public static bool playerDead;
	/// <summary>
	/// Not saved: these fields start over in every process.
	/// </summary>
	public static bool diedByCatLastGame;
	public static bool diedByChopperLastGame;
	public static bool diedByEelLastGame;
	public static bool addExtraCollisionRegionToRHSOfHead;
	public static bool redirectToMainMenuAfterGiftScene;
	public static bool redirectToShopCantAffordTurtle;
	public static int globalForceAddLakeMaxCounter;
	public static int numberOfGamesPlayedThisSession;
	public static string shareMessageLink;

	/// <summary>
	/// Starts at float.MinValue, so the first interval check passes: Time.time minus it is about
	/// 3.4e38, well over 120.
	/// </summary>
	private static float timeOfLastAdShow = float.MinValue;
	private static bool forceAdOnGameOver;

	// --------------- ADS ---------------

	public static bool GetShowInterstitials() { return showInterstitials; }
	public static bool AndroidDeviceMemorySupportsInterstitial() { return SystemInfo.systemMemorySize >= minimumMemoryForInterstitialsMB; }
	/// <summary>
	/// After a reset at 30 seconds this returns true from 150 seconds on.
	/// </summary>
	public static bool PassMinimumIntervalSinceLastAdShow() { return Time.time - timeOfLastAdShow >= minimumSecondsBetweenAds; }
	public static void ResetMinimumIntervalSinceLastAdShow() { timeOfLastAdShow = Time.time; }

	/// <summary>A menu that showed no interstitial makes the next game over show one.</summary>
	public static void ForceAdOnGameOverFirstLaunchAfterNumberOfGames() { forceAdOnGameOver = true; }
	public static void DisableForceAdOnGameOverFirstLaunchAfterNumberOfGames() { forceAdOnGameOver = false; }

	public static bool CheckCanShowInterstitialGameOver() {
		// When ads are removed or interstitials are off, this returns false before the forced flag
		// is read, so the flag is still set afterwards.
		if (HasRemovedAds() || !GetShowInterstitials()) {
			return false;
		}
		bool forced = forceAdOnGameOver;
		// A forced ad is granted once and the flag is cleared, even if fewer than 120 seconds have
		// passed since the last ad.
		forceAdOnGameOver = false;
		return forced || PassMinimumIntervalSinceLastAdShow();
	}

	// --------------- CURRENCIES, SCORES AND PLAY COUNTS ---------------

	public static int GetFlyCount() { return Get(flies); }
	public static int GetGemCount() { return Get(gems); }
	public static void AddFlies(int amount) { Add(flies, amount); }
	public static void AddGems(int amount) { Add(gems, amount); }
	public static bool GetAppliedInitFlies() { return appliedInitFlies.Get(); }
	public static void SetAppliedInitFlies() { appliedInitFlies.Set(true); }
	public static bool GetAppliedInitGems() { return appliedInitGems.Get(); }
	public static void SetAppliedInitGems() { appliedInitGems.Set(true); }

	public static int GetBestScore() { return Get(bestScore); }
	/// <summary>
	/// Stored as given; the caller decides whether it beats the old best.
	/// </summary>
	public static void SetBestScore(int score) { bestScore.Set(score); }
	public static int GetNumberOfGamesPlayed() { return Get(gamesPlayed); }
	public static int GetNumberOfGamesPlayedThisVersion() { return Get(gamesPlayedThisVersion); }
	public static string GetPlayCountAsParamText() { return Helpers.GetTextRangeFromNumericUpTo1000000(GetNumberOfGamesPlayed(), string.Empty); }

	public static void IncrementNumberOfGamesPlayed() {
		// Play counts rise here, along with the flies-for-ad count; the rate-app count has its own
		// increment.
		Add(gamesPlayed, 1);
		Add(gamesPlayedThisVersion, 1);
		Add(gamesSinceFliesForAdOffer, 1);
	}

	// --------------- SWITCHES ---------------

	public static bool GetMusicEnabled() { return !musicOff.Get(); }
	public static bool GetSoundEnabled() { return !soundOff.Get(); }
	public static bool GetRecordingEnabled() { return !recordingOff.Get(); }
	public static bool GetAlertsEnabled() { return !alertsOff.Get(); }
	/// <summary>
	/// Saved inverted, because the stored switch means "off" and an unsaved bool is read as on.
	/// </summary>
	public static void SetMusicEnabled(bool enabled) { musicOff.Set(!enabled); musicEnabled = enabled; }
	public static void SetSoundEnabled(bool enabled) { soundOff.Set(!enabled); soundEnabled = enabled; }
	public static void SetRecordingEnabled(bool enabled) { recordingOff.Set(!enabled); }
	public static void SetAlertsEnabled(bool enabled) { alertsOff.Set(!enabled); alertsEnabled = enabled; }

	// --------------- TIPS AND ONE-TIME FLAGS ---------------

	public static bool IsFirstTimePlayer() { return !notFirstTimePlayer.Get(); }
	public static void SetIsNotFirstTimePlayer() { notFirstTimePlayer.Set(true); }
	public static bool HasShownParaChuteTutorial() { return shownParachuteTutorial.Get(); }
	public static void DisableParachuteTutorial() { shownParachuteTutorial.Set(true); }
	public static bool GetHasShownChopperTip() { return shownChopperTip.Get(); }
	public static void SetHasShownChopperTip() { shownChopperTip.Set(true); }
	public static bool GetHasShownCatTip() { return shownCatTip.Get(); }
	public static void SetHasShownCatTip() { shownCatTip.Set(true); }
	public static int GetTimesShownParachuteTip() { return Get(timesShownParachuteTip); }
	public static void ShownParachuteTip() { Add(timesShownParachuteTip, 1); }
	public static int GetTimesUsedParachuteLastGame() { return Get(timesUsedParachuteLastGame); }
	/// <summary>
	/// Replaces the count rather than adding to it.
	/// </summary>
	public static void SetTimesUsedParachuteLastGame(int times) { timesUsedParachuteLastGame.Set(times); }
	public static bool AlreadyVisitedShopFirstTime() { return visitedShop.Get(); }
	public static void SetFirstTimeInShop() { visitedShop.Set(true); }
	public static bool HasRedirectedToShopFromIngame() { return redirectedToShop.Get(); }
	public static void SetHasRedirectedToShopFromIngame() { redirectedToShop.Set(true); }
	public static bool HasSeenAtleatOneCroc() { return seenCroc.Get(); }
	public static void FlagHasSeenAtleatOneCroc() { seenCroc.Set(true); }
	public static int GetTimesEarnedGemLetters() { return Get(timesEarnedGemLetters); }
	public static void IncrementTimesEarnedGemLetters() { Add(timesEarnedGemLetters, 1); }

	// --------------- FREE GIFT AND PRIZE DRAW ---------------

	public static bool HasFreeGift() { return freeGift.Get(); }
	/// <summary>GiftRewardScheduler's: the scheduled gift is due.</summary>
	public static void SetHasFreeGift() { freeGift.Set(true); }
	/// <summary>
	/// Clears the flag that SetHasFreeGift sets.
	/// </summary>
	public static void DisableFreeGift() { freeGift.Set(false); }
	public static int GetPrizeOpenCount() { return Get(prizeOpenCount); }
	public static void IncrementPrizeOpenCount() { Add(prizeOpenCount, 1); }
	public static int PrizeDrawGetNonGemWinCount() { return Get(prizeNonGemWinCount); }
	public static void PrizeDrawIncrementNonGemWinCount() { Add(prizeNonGemWinCount, 1); }
	/// <summary>
	/// Starts the count of draws without a gem again after a gem win.
	/// </summary>
	public static void PrizeDrawResetNonGemWinCount() { prizeNonGemWinCount.Set(0); }

	// --------------- RATING, REWARD VIDEOS, ADS REMOVED ---------------

	public static void SetHasRatedGame() { ratedApp.Set(true); }
	public static bool HasRatedAppFromInGameOffer() { return ratedApp.Get(); }
	public static void DisableRateAppInGameOffer() { ratedApp.Set(true); }
	public static int GamesPlayedSinceLastRateAppOffer() { return Get(gamesSinceRateAppOffer); }
	public static void IncrementGamesPlayedForRateAppOffer() { Add(gamesSinceRateAppOffer, 1); }
	/// <summary>
	/// Sets the count back to 0 after an offer.
	/// </summary>
	public static void ClearGamesPlayedForRateAppOffer() { gamesSinceRateAppOffer.Set(0); }
	/// <summary>VideoRewardsManager's: games since the earn-flies video was last offered.</summary>
	public static int GamesPlayedSinceLastFliesForAdOffer() { return Get(gamesSinceFliesForAdOffer); }
	public static void ClearGamesPlayedFliesForAdOffer() { gamesSinceFliesForAdOffer.Set(0); }

	/// <summary>Counts the reward video just watched; true once enough were watched for the unowned frog.</summary>
	public static bool HaveEarntRewardVideosMysteryCharacter(int frogNumber) {
		// Every call adds one, whether or not the frog is owned, and nothing here resets the
		// count. With 5 needed, the fifth call returns true, and so does each later call while the
		// frog stays unowned.
		Add(rewardVideosWatched, 1);
		return IsFrogUnowned(frogNumber) && Get(rewardVideosWatched) >= rewardVideosForMysteryCharacter;
	}

	public static bool HasRemovedAds() { return removedAds.Get(); }
	public static void RemoveAds() { removedAds.Set(true); }

	// --------------- FROGS ---------------

	// Frogs with a name or an ability of their own (the mystery frogs are named in GamePlay.cs and StartScene.cs)
	private const int jetFrog = 5, magnetFrog = 10, polyFrog = 15, speedFrog = 20, fireFrog = 25, armourFrog = 30, crocFrog = 35;
	private const int medusaFrog = 31, skinnyFrog = 39, xenoFrog = 42, teleFrog = 48, partyFrog = 57, scubaFrog = 59;
	/// <summary>
	/// The six mystery frogs; CreateFrogAttrs gives these no price.
	/// </summary>
	private static readonly int[] mysteryFrogs = { medusaFrog, skinnyFrog, xenoFrog, teleFrog, partyFrog, scubaFrog };

	/// <summary>
	/// Built once, when the class is first used; every frog lookup below indexes this array by frog
	/// number.
	/// </summary>
	public static FrogAttrs[] frogAttrs = CreateFrogAttrs();

	/// <summary>Mystery frogs are found, not bought: they have no price. Every fourth frog costs gems.</summary>
	private static FrogAttrs[] CreateFrogAttrs() {
		// Frogs 0 to 59, each at its own index.
		FrogAttrs[] frogs = new FrogAttrs[60];
		for (int n = 0; n < frogs.Length; n++) {
			// Frogs 3, 7, 11 and so on (every n with n % 4 == 3) are priced in gems.
			bool isGemPrice = n % 4 == 3;
			// Gem price: n = 3 gives 5 * 4 / 4 = 5 gems and n = 7 gives 10. Fly price: 250 * n, so
			// frog 5 costs 1250 and frog 0 costs 0. Mystery frog 39 keeps its gem flag but has a
			// price of 0.
			float price = System.Array.IndexOf(mysteryFrogs, n) >= 0 ? 0f : isGemPrice ? 5 * (n + 1) / 4 : 250 * n;
			frogs[n] = new FrogAttrs(n, FrogName(n), isGemPrice, price, FrogAbility(n));
		}
		return frogs;
	}

	private static string FrogName(int frogNum) {
		switch (frogNum) {
			case medusaFrog: return "MEDUSA";
			case skinnyFrog: return "SKINNY";
			case xenoFrog: return "XENO";
			case teleFrog: return "TELEFROG";
			case partyFrog: return "PARTY FROG";
			case scubaFrog: return "SCUBA";
			// Frogs without a name of their own are called by number, e.g. "FROG 12".
			default: return "FROG " + frogNum;
		}
	}

	private static string FrogAbility(int frogNum) {
		switch (frogNum) {
			case jetFrog: return "FLAPS ITS JETS\nTO STAY UP";
			case magnetFrog: return "PULLS FLIES\nTOWARDS IT";
			case polyFrog: return "CHANGES INTO\nOTHER FROGS";
			case speedFrog: return "HOPS FASTER\nTHAN THE REST";
			case fireFrog: return "FIRE CAN'T\nHURT IT";
			case armourFrog: return "ITS ARMOUR SAVES\nIT ONCE";
			case crocFrog: return "CROCS CAN'T\nBITE IT";
			case medusaFrog: return "SNAKES CAN'T\nHURT HER";
			case xenoFrog: return "FLIES AND FLAPS\nLIKE A SAUCER";
			case partyFrog: return "CHANGES COLOUR\nWITH EVERY FLY";
			case scubaFrog: return "SWIMS WITH\nSTRONG KICKS";
			// Frogs without an ability of their own get no ability text.
			default: return null;
		}
	}

	/// <summary>The table is indexed by frog number whatever the flag (the one caller passes false).</summary>
	public static FrogAttrs[] GetFrogAttrs(bool unused) { return frogAttrs; }

	public static int GetCurrentFrog() { return Get(currentFrog); }
	public static void SetCurrentFrog(int frogNum) { currentFrog.Set(frogNum); }
	/// <summary>
	/// The frog number indexes the array directly; a number outside 0 to 59 throws.
	/// </summary>
	public static bool IsFrogOwned(int frogNum) { return frogAttrs[frogNum].isOwned; }
	public static bool IsFrogUnowned(int frogNum) { return !IsFrogOwned(frogNum); }
	public static void UnlockFrog(int frogNum) { frogAttrs[frogNum].Unlock(); }

	public static void UnlockMysteryFrog(int frogNum) {
		UnlockFrog(frogNum);
		AchievementManager.UnlockSecretFrogAchievementByFrogNumber(frogNum);
	}

	public static bool CanAffordFrog(int frogNum) {
		FrogAttrs frog = frogAttrs[frogNum];
		// Compares the frog's own currency with its price, so a frog priced at 0 is always
		// affordable.
		return (frog.isGemPrice ? GetGemCount() : GetFlyCount()) >= frog.price;
	}

	/// <summary>Is any unowned frog that has a price affordable?</summary>
	public static bool CanAffordNewFrog() {
		foreach (FrogAttrs frog in frogAttrs) {
			// Frogs with no price (the mystery frogs and frog 0) never count.
			if (!frog.isOwned && frog.price > 0 && CanAffordFrog(frog.number)) {
				return true;
			}
		}
		return false;
	}

	public static string GetFrogName() { return GetFrogName(GetCurrentFrog()); }
	public static string GetFrogName(int frogNum) { return frogAttrs[frogNum].name; }
	public static string GetMysteryFrogUnlockedText(int frogNum) { return "YOU FOUND " + GetFrogName(frogNum) + "!\nNOW IN YOUR SHOP"; }

	/// <summary>A frame of a frog, e.g. FROG_STAND_12, from Resources.</summary>
	public static Texture2D GetFrogFrame(string frame, string frogIndex) {
		// Resources.Load gives null when no such frame exists, and the cast keeps that null.
		return (Texture2D)Resources.Load(frame + "_" + frogIndex, typeof(Texture2D));
	}

	/// <summary>The armour frog breaks its armour into four parts (FROG_PARTS_30); other frogs have none.</summary>
	public static intString GetFrogExplodePartsData(int frogNum) {
		return frogNum == armourFrog ? new intString(4, frogNum.ToString()) : new intString(0, null);
	}

	/// <summary>Having lost its armour, the armour frog shows the plain frog's frames.</summary>
	public static string GetCurrentFrogAlt(int frogNum) { return frogNum == armourFrog ? "0" : null; }

	public static void SetSittingFrogMaterialOn(Transform frog, Material sittingMaterial) {
		// Uses the currently chosen frog.
		SetSittingFrogMaterialOn(frog.renderer, sittingMaterial, GetCurrentFrog());
	}

	/// <summary>The frog's standing frame on the sitting material, in its starting colours if it colour-shifts.</summary>
	public static void SetSittingFrogMaterialOn(Renderer frog, Material sittingMaterial, int frogNum) {
		frog.material = sittingMaterial;
		// The texture and colours are set on frog.material after the sitting material is assigned
		// to it.
		frog.material.mainTexture = GetFrogFrame("FROG_STAND", frogNum.ToString());
		FrogColorShiftData? colorShiftData;
		if (FrogCanColorShift(frogNum, out colorShiftData)) {
			// The first three colours of the starting set go to the shader's _ColorR, _ColorG and
			// _ColorB.
			Color[] colors = colorShiftData.Value.GetColors(true);
			frog.material.SetColor("_ColorR", colors[0]);
			frog.material.SetColor("_ColorG", colors[1]);
			frog.material.SetColor("_ColorB", colors[2]);
		}
	}

	/// <summary>All sitting frames share one baseline, so no frog is moved.</summary>
	public static float GetCurrentFrogOffset(float pixelSize) { return 0f; }

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the result is 0 to 59.
	/// </summary>
	public static int GetRandomFrog() { return Random.Range(0, frogAttrs.Length); }

	// --------------- FROG ABILITIES ---------------

	public static Immunity GetFrogImmunity(int frogNum) {
		switch (frogNum) {
			case fireFrog: return new Immunity(AttackType.Fire, true);
			case armourFrog: return new Immunity(AttackType.All, false);
			case crocFrog: return new Immunity(AttackType.Croc, true);
			case medusaFrog: return new Immunity(AttackType.Snake, true);
			default: return new Immunity(AttackType.None, false);
		}
	}

	/// <summary>flyGravityForce: the frog's own parachute gravity, or null for the flying one.</summary>
	public static bool DoesFrogFly(int frogNum, out float? flyGravityForce) {
		// Both frogs fly: xeno falls with gravity 3 and jet returns null.
		flyGravityForce = frogNum == xenoFrog ? (float?)3f : null;
		return frogNum == jetFrog || frogNum == xenoFrog;
	}

	public static bool DoesFrogFlap(int frogNum) {
		return frogNum == jetFrog || frogNum == xenoFrog;
	}

	public static bool DoesFrogFlap(int frogNum, out float flapTime, out bool instantFlapping, out bool hasFlapFrame, out bool flapOnStart) {
		// Every out value is filled for every frog; only the return value says whether the frog
		// flaps. Xeno flaps every 0.15 s, the others every 0.25 s.
		flapTime = frogNum == xenoFrog ? 0.15f : 0.25f;
		instantFlapping = frogNum == xenoFrog;
		hasFlapFrame = true;
		flapOnStart = frogNum == xenoFrog;
		return DoesFrogFlap(frogNum);
	}

	public static bool DoesFrogSwim(int frogNum) {
		return frogNum == scubaFrog;
	}

	public static bool DoesFrogSwim(int frogNum, out float? kickForceMultiplier, out bool hasSwimFrame) {
		// The same multiplier and frame flag are given for every frog; the return value picks out
		// the scuba frog.
		kickForceMultiplier = 1.5f;
		hasSwimFrame = true;
		return DoesFrogSwim(frogNum);
	}

	public static bool DoesFrogMagnetize(int frogNum) { return frogNum == magnetFrog; }
	public static bool DoesFrogPolymorph(int frogNum) { return frogNum == polyFrog; }
	public static bool DoesFrogNeedExtraHeadCollision(int frogNum) { return frogNum == xenoFrog; }
	public static bool DoesFrogParachuteTransition(int frogNum) { return frogNum == jetFrog; }
	public static bool DoesFrogHoldParacatch(int frogNum) { return frogNum == jetFrog; }
	public static bool DoesFrogShowJumpingFrameAfterFlap(int frogNum) { return frogNum == jetFrog; }
	public static bool DoesFrogShowSittingFrameAfterFlap(int frogNum) { return frogNum == xenoFrog; }
	public static bool DoesFrogSpeed(int frogNum) { return frogNum == speedFrog; }

	public static bool FrogHasAltFlapSound(int frogNum, out int soundNumber) {
		// The frogs that flap (jet and xeno) report sound 0.
		soundNumber = 0;
		return DoesFrogFlap(frogNum);
	}

	public static bool FrogHasAltCatchFlyTime(int frogNum, out float catchFlyTime) {
		// Only the skinny frog uses this 0.35 s catch time.
		catchFlyTime = 0.35f;
		return frogNum == skinnyFrog;
	}

	// No frog has sounds or a tongue of its own beyond the scenes' default ones.
	public static bool FrogHasAltCatchFlySound(int frogNum, out int soundNumber) { soundNumber = 0; return false; }
	public static bool FrogHasAltParacatchFlySound(int frogNum, out int soundNumber) { soundNumber = 0; return false; }
	public static bool FrogHasAltDeathSound(int frogNum, out int soundNumber) { soundNumber = 0; return false; }

	/// <summary>
	/// Takes no frog number and always returns false, with white colours, y = 0 and the tongue
	/// shown.
	/// </summary>
	public static bool FrogHasAltTongue(out Color red, out Color green, out Color blue, out float y, out bool showTongue) {
		red = green = blue = Color.white;
		y = 0f;
		showTongue = true;
		return false;
	}

	public static bool FrogCanColorShift(int frogNum, out FrogColorShiftData? colorShiftData) {
		colorShiftData = null;
		// Only the party frog gets colour sets, three of them with three colours each.
		if (frogNum == partyFrog) {
			colorShiftData = new FrogColorShiftData(
				new[] { Color.red, Color.yellow, Color.white },
				new[] { Color.green, Color.cyan, Color.white },
				new[] { Color.blue, Color.magenta, Color.white });
		}
		return colorShiftData.HasValue;
	}

	/// <summary>The fire frog burns in blue flames.</summary>
	public static bool FrogHasAltFlameColors(int frogNum, out Color inner, out Color outer, out Color outline, out Color burnt) {
		// The colours are filled for every frog; only the fire frog returns true.
		inner = new Color(0.6f, 0.9f, 1f);
		outer = new Color(0.2f, 0.5f, 1f);
		outline = new Color(0.1f, 0.2f, 0.6f);
		burnt = new Color(0.3f, 0.3f, 0.5f);
		return frogNum == fireFrog;
	}

	/// <summary>The fire frog survives fire and burns on for a while.</summary>
	public static bool FrogIsFlamable(int frogNum, out float onFireDuration, out Vector2 flamesOffset) {
		// Every frog gets a 2-second fire duration and no flame offset; the return value picks out
		// the fire frog.
		onFireDuration = 2f;
		flamesOffset = Vector2.zero;
		return frogNum == fireFrog;
	}
}
