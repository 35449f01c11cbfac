using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using System.Linq;

public partial class GamePlay : MonoBehaviour
{
    void Start()
    {
        ServerConfigs.Refresh();

        Application.targetFrameRate = targetFrameRate;

        ArrangeEndGameButtonsBasedOnDevice();

        // @NOTE: For handling native side video recording
        VideoSharingManager.Reset();

        // Resets the time scale and volume left by a previous scene, such as a pause.
        // SetPlayerAbilities later sets the time scale again, to 1.5 for speeding frogs.
        Time.timeScale = 1.0f;
        AudioListener.volume = 1;

        GlobalSettings.playerDead = false;

        currentFrogNum = GlobalSettings.GetCurrentFrog();

        //Try to prevent the dream of the screen jumping in framerate, we will set to whatever 20fps is
        //This may mean the game runs faster on slighlty faster than 20fps devices but we will see on the next game their
        //frame rate will drop and everything will look and feel normal again. Here's hoping it works...
        Time.maximumDeltaTime = 50.0f / 1000.0f;

        // INIT GLOBALS

        bestScore = 0;
        currentScore = 0;

        bestScoreString = new stringedInt(bestScore, "0");
        currentScoreString = new stringedInt(currentScore, "0");

        // Initialize must run before SetPlayerAbilities, because that method calls into the player
        // script.
        thePlayerScript = playerFrog.GetComponent<PlayerScript>();
        thePlayerScript.Initialize();
        playerFrogStatic = playerFrog;

        Helpers.HideItem(popupGroup);
        Helpers.HideItem(gameOverButtonsGroup);
        Helpers.HideItem(popupIapLoadingScreen);

        // - INIT POPUPS -
        popupButtons = new sequence(true, popupButtonOk, popupButtonBuy);

        // The index order is the contract with ShowPopup: 0 normal, 1 pause menu, 2 sale.
        popupBackground = new sequence
        (
            popupBackgroundNormal,
            popupBackgroundPauseMenu,
            popupBackgroundSale
        );

        // Title indices are 0 how-to, 1 secret, 2 paused and 3 free text. Only index 3 puts the
        // title text into popupTitleText.
        popupTitle = new sequence
        (
            popupTitleHowTo,
            popupTitleSecret,
            popupTitlePaused,
            popupTitleText
        );

        // Image indices are 0 parachute, 1 chopper, 2 cat and 3 podium, matching contentToShow in
        // ShowPopup.
        popupImage = new sequence
        (
            true,
            popupImageParachute,
            popupImageChopper,
            popupImageCat,
            popupImagePodium
        );

        currentPopup = Popup.None;

        // x holds the buy button's current local y, and y holds the y used when no saving is
        // shown.
        popupButtonBuyPositions = new Vector2
        (
            popupButtonBuy.transform.localPosition.y,
            popupButtonBuyNoSavingPos
        );

        // - INIT OUR MYSTERY UFO SEQUENCE -

        mysteryUfoFrames = new sequence(true, mysteryUfoFrameTransforms);

        // -
        // - INIT OUR MYSTERY FROGS TRIGGERS -
        // -

        mysteryFrogTriggers = new Dictionary<Transform, int>();
        // Dictionary.Add throws on a duplicate key, so each trigger transform must be distinct.
        mysteryFrogTriggers.Add(mysterySkinnyTrigger, skinnyNumber);
        mysteryFrogTriggers.Add(mysteryUfoGroupTrigger, xenoNumber);
        mysteryFrogTriggers.Add(mysteryPartyTrigger, partyNumber);

        // If the frog has already been purchased, it won't count automatically. (So that we never have to see it again).
        mysteryFrogTriggerShowChances.Add(skinnyNumber, new MysteryData(skinnyNumber, 0, 0, chanceToSeeSkinny, onlySeeSkinnyAtNight, onlySeeSkinnyAtDay));
        // Add throws if a frog number is already present. This is also what the partyNumber lookup
        // below relies on.
        mysteryFrogTriggerShowChances.Add(xenoNumber, new MysteryData(xenoNumber, scoreNeededToSeeXeno, 0, chanceToSeeXeno, onlySeeXenoAtNight, onlyseeXenoAtDay));
        mysteryFrogTriggerShowChances.Add(scubaNumber, new MysteryData(scubaNumber, 0, 0, chanceToSeeScuba, onlySeeScubaAtNight, onlySeeScubaAtDay));
        mysteryFrogTriggerShowChances.Add(partyNumber, new MysteryData(partyNumber, 0, 0, chanceToSeeParty, onlySeePartyAtNight, onlySeePartyAtDay));

        // -
        // - INIT PARACHUTE TUTORIAL SLIDE -
        // -

        hasShownParachuteTutorial = GlobalSettings.HasShownParaChuteTutorial();

        Helpers.HideItem(parachuteTutorialFrame1);
        Helpers.HideItem(parachuteTutorialFrame2);

        gameOverButtonsPosDefault = gameOverButtonsGroup.transform.localPosition;

        // -
        // - Init Water Splash
        // -

        splashParticles = waterSplashEmitter.GetComponent<ParticleEmitter>();

        // -
        // - Set Player Controller Style -
        // -

        SetPlayerAbilities();

        // -
        // - Init Score Text -
        // -

        scoreTextMesh = scoreText.GetComponent<TextMesh>();
        scoreTextShadowMesh = scoreTextShadow.GetComponent<TextMesh>();
        bestScoreTextMesh = bestScoreText.GetComponent<TextMesh>();
        bestScoreTextShadowMesh = bestScoreTextShadow.GetComponent<TextMesh>();

        scoreTextMesh.text = string.Empty;
        scoreTextShadowMesh.text = string.Empty;
        bestScoreTextMesh.text = string.Empty;
        bestScoreTextShadowMesh.text = string.Empty;

        // -
        // - Init Secret Puzzle Buttons -
        // -

        Helpers.HideItem(freeGiftButtonFrame1);
        Helpers.HideItem(freeGiftButtonFrame2);
        Helpers.HideItem(timeToFreeGiftNotificationText.transform);
        Helpers.HideItem(freeGiftInfoLabel);
        Helpers.HideItem(earnFliesForAdButtonFrame1);
        Helpers.HideItem(earnFliesForAdButtonFrame2);
        Helpers.HideItem(rateAppButtonFrame1);
        Helpers.HideItem(rateAppButtonFrame2);
        Helpers.HideItem(fliesEarnedInfoLabel);
        Helpers.HideItem(fliesEarnedText.transform);

        // -
        // - Init Map / Location -
        // -

        soundMusic = soundMusicCity;
        waterLevel = waterLevelCity;

        Helpers.ShowItem(groundCityFenceMaster);
        Helpers.ShowItem(groundBuildingSliceMaster.transform);
        Helpers.ShowItem(groundBuildingSliceMasterLHS.transform);
        Helpers.ShowItem(groundBuildingSliceMasterRHS.transform);
        Helpers.ShowItem(startPlatformCity);
        playerFrog.transform.position = new Vector3(3.02531f, 2.05f, -0.1f);
        Helpers.HideItem(chopperMaster.transform);

        // -
        // - Starting globals -
        // -

        GiftRewardScheduler.CheckForGift();
        // Counts games toward the next gift schedule only while no free gift is waiting.
        if (!GlobalSettings.HasFreeGift())
        {
            GiftRewardScheduler.IncrementGamesPlayedBetweenGiftScheduleShow();
        }

        gravityForce = defaultGravityForce;
        bestScore = GlobalSettings.GetBestScore();
        bestScoreString.value = bestScore;

        ground1SliceWidth = groundCityFenceMaster.transform.localScale.x;

        moveVelocity.x = startXVelocity;

        // -
        // - Init Choppers
        // -

        const int bufferInterval = 5;
        chopperBuffer = new Chopper[4];

        // -
        // - Init Eels
        // -
        eelBuffer = new Eel[4];

        // -
        // - Init Spears
        // -

        spearBuffer = new Spear[6];

        // -
        // - Init Boosts
        // -

        boostBuffer = new Boost[3];

        // -
        // - Init Steam
        // -
        steamBuffer = new Steam[12];
        steamPipeBuffer = new SteamPipe[12];

        // -
        // - Init Fire
        // -
        fireBuffer = new Fire[6];

        // -
        // - Init Cats
        // -
        catBuffer = new Cat[4];

        // -
        // - Init Crocs
        // -
        crocBuffer = new Croc[4];

        // -
        // - Init ParkSharks
        // -
        parkSharkBuffer = new ParkShark[4];

        // -
        // - Init Snakes
        // -
        snakeBuffer = new Snake[4];

        // -
        // - Init Crabs
        // -
        crabBuffer = new Crab[8];

        // -
        // - Init Letters
        // -
        letterBuffer = new Letter[8];

        // -
        // - Init Spiders
        // -
        spiderBuffer = new Spider[8];

        // -
        // - Init Squids
        // -
        squidBuffer = new Squid[8];

        // -
        // - Init Platforms
        // -
        platformBuffer = new Platform[bufferInterval];

        // -
        // - Init the Cloud Buffer -
        // -
        cloudPool = new Cloud[bufferInterval];

        // -
        // - Init Rafters -
        // -
        rafterPool = new Rafter[bufferInterval];

        // -
        // - Init the Flies -
        // -
        flyBuffer = new Fly[50];

        // -
        // - Init Ground -
        // -
        groundSliceBuffer = new Transform[bufferInterval];
        groundPool = new Ground[5];
        groundPoolLHS = new Ground[3];
        groundPoolRHS = new Ground[3];
        parkGroundPool = new ParkGround[5];
        parkGroundPoolLHS = new ParkGround[3];
        parkGroundPoolRHS = new ParkGround[3];
        lakeGroundPool = new LakeGround[5];
        lakeGroundPoolLHS = new LakeGround[3];
        lakeGroundPoolRHS = new LakeGround[3];

        // -
        // - Init Buildings -
        // -
        shortBuildingPool = new Ground[5];
        shortBuildingPoolLHS = new Ground[5];
        shortBuildingPoolRHS = new Ground[5];

        // Five ground slices are already buffered, so land starts that many segments earlier. For
        // example, 12 segments before land gives 7.
        segmentNextLand = GlobalSettings.segmentsBeforeLandStarts - groundSliceBuffer.Length;

        // If the buffer size is larger than the number of segments before the land starts
        // then we instantly start off sending the first ground
        if (segmentNextLand < 0)
        {
            segmentNextLand = 0;
        }

        mainCamera = Camera.main;

        // Push the camera up a little bit
        mainCamera.transform.position = new Vector3
        (
            mainCamera.transform.position.x,
            mainCamera.transform.position.y + cameraYOffset,
            mainCamera.transform.position.z
        );

        Helpers.HideItem(gameOverParent);

        // -
        // - Attach the GUI Items to the Camera -
        // -
        Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_LEFT, 0.5f, 0.53f, pauseButton, mainCamera);
        Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_LEFT, 1.2f, 0.5f, gemIcon, mainCamera);
        Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_LEFT, 0.5f, 1.1f, gemIconSmall, mainCamera);
        Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_RIGHT, 0.9f, 0.45f, scoreText.transform, mainCamera);
        Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_RIGHT, 0.5f, 0.45f, flyScoreIcon.transform, mainCamera);
        Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_RIGHT, 0.4f, 1.1f, bestScoreText.transform, mainCamera);

        Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_BOTTOM_RIGHT, 0.8f, 0.5f, recordButtonUp, mainCamera);
        Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_BOTTOM_RIGHT, 0.8f, 0.5f, recordButtonDown, mainCamera);

        Helpers.HideItem(recordButtonUp);
        Helpers.HideItem(recordButtonDown);

        // Sharing is offered only online, after more than 3 games, and with recording enabled both
        // in settings and natively.
        bool videoShareFeatureAllowed = Helpers.HasInternetConnection()
                                         && GlobalSettings.GetNumberOfGamesPlayed() > 3
                                         && GlobalSettings.GetRecordingEnabled()
                                         && VideoSharingManager.RecordingIsCurrentlyEnabled;

        if (videoShareFeatureAllowed)
        {
            Helpers.ShowItem(recordButtonUp);
        }

        Helpers.HideItem(gemIcon);
        Helpers.HideItem(gemIconSmall);

        copCarScriptObject = copCarGameObject.GetComponent<CopCar>();

        isCurrentlyNight = IsNight();

        if (isCurrentlyNight)
            SetNightMode(true);
        else
            SetNightMode(false);

        // -
        // - Check if settings mean we play a party -
        // -
        if (mysteryFrogTriggerShowChances[partyNumber].ShouldBeShownNow())
        {
            StartTheParty();
        }

        // -
        // - Init Buffers and Pools -
        // -

        InitFlies();
        InitRafters();
        InitGround();
        InitBuildings();
        InitParkGround();
        InitLakeGround();
        InitWords();
        InitSnakes();
        InitCrabs();
        InitSpiders();
        InitSquids();
        InitLetters();
        InitBoosts();
        InitChoppers();
        InitSteam();
        InitFires();
        InitCats();
        InitCrocs();
        InitParkSharks();
        InitShortBuildings();

        // Disabled after the Init calls so that the masters do not act in play.
        catMaster.DisableCat();
        crocMaster.Disable();
        parkSharkMaster.Disable();

        // Runs after every pool is initialised, because the first sections draw on them.
        CreateNextTerrainSections(true);

        RefreshScoreText();

        Helpers.HideItem(chopperMaster.transform);
        Helpers.HideItem(fireMaster.transform);
        Helpers.HideItem(flyMaster.transform);
        Helpers.HideItem(rafterMaster.transform);
        Helpers.HideItem(catMaster.transform);
        Helpers.HideItem(crocMaster.transform);
        Helpers.HideItem(parkSharkMaster.transform);
        Helpers.HideItem(steamPipeMaster.transform);

        // Version testing
        char[] versionChars = Application.unityVersion.ToCharArray();
        // Creating a number based on version number, eg a version number of 5.2.2 will make unityVersion=522, a version of 5.3.1 will make unityVersion=531, will be useful for version checking branched code
        unityVersion = ((versionChars[0] - '0') * 100) + ((versionChars[2] - '0') * 10) + (versionChars[4] - '0');
        bool device_notCapableOfVideoShare = false;
        // With the capability flag false, this depends only on recordedVideo. The snap button is
        // then centred and the video share button hidden.
        if (!device_notCapableOfVideoShare && !recordedVideo)
        {
            // Hide the record button if the device is not capable of video recording & sharing
            HelpUnity.SetX(gameOverShareSnapButton, 0.0f, true);
            Helpers.HideItem(gameOverShareVidButton);
        }

        // Init tip, if needed
        if (GlobalSettings.diedByChopperLastGame)
        {
            GlobalSettings.diedByChopperLastGame = false;
            if (!GlobalSettings.GetHasShownChopperTip())
            {
                GlobalSettings.SetHasShownChopperTip();

                ShowPopup(Popup.Chopper);
                Helpers.RegisterAppEventWithParameters("CHOPPER_TIP", "NULL_PARAM", "NULL_VALUE", GetGameParams());
            }
        }
        else if (GlobalSettings.diedByCatLastGame)
        {
            GlobalSettings.diedByCatLastGame = false;
            if (!GlobalSettings.GetHasShownCatTip())
            {
                GlobalSettings.SetHasShownCatTip();

                ShowPopup(Popup.Cat);
                Helpers.RegisterAppEventWithParameters("CAT_TIP", "NULL_PARAM", "NULL_VALUE", GetGameParams());
            }
        }
        else if ((GlobalSettings.GetTimesUsedParachuteLastGame() == 0) &&
                 (GlobalSettings.GetTimesShownParachuteTip() <= 2) &&
                 (GlobalSettings.GetBestScore() < 20))
        {
            GlobalSettings.ShownParachuteTip();
            ShowPopup(Popup.Parachute);
            Helpers.RegisterAppEventWithParameters("PARACHUTE_TIP", "TIMES_SHOWN", "" + GlobalSettings.GetTimesShownParachuteTip(), GetGameParams());
        }

        // Init sale popup
        if (!showingPopup && FrogSaleOfferManager.ShouldShowSalePopup())
        {
            ShowPopup(Popup.Sale);
        }

        // Refresh sale frog prices
        if (FrogSaleOfferManager.ShouldRefreshPricesNow())
        {
            TryRefreshSaleFrogPrices();
        }

        // Play music
        if (GlobalSettings.musicEnabled && !showingPopup)
        {
            soundMusic.audio.Play();
        }

        // Init camera rumble related variables
        normalCameraYPos = mainCamera.transform.position.y;
        panDownCameraYPos = (normalCameraYPos - panDownCameraYOffset);
        panDownLakeCameraYPos = (normalCameraYPos - panDownLakeCameraYOffset);

        initialized = true;

        // Players at or above the medium difficulty score skip short-building mode.
        if (GlobalSettings.GetBestScore() >= GlobalSettings.mediumDifficultyScore)
            shortBuildingMode = false;
        else
            buildingsInARowCounter = 1;
    }

    private void SetPlayerAbilities()
    {
        SetPlayerAbilities(GlobalSettings.GetCurrentFrog(), false);
    }

    private void SetPlayerAbilities(int currentFrogNum, bool skipPolymorphCheck)
    {
        // If the frog flies
        float? flyGravityForce;
        // A flying frog may carry its own parachute gravity. Otherwise the shared flying value is
        // used, and non-flyers use 5.
        if (GlobalSettings.DoesFrogFly(currentFrogNum, out flyGravityForce))
        {
            // Sometimes flying frogs fall differently, in these cases we can choose a force, otherwise just use the general flying force
            if (flyGravityForce.HasValue)
                chuteGravityForce = flyGravityForce.Value;   
            else
                chuteGravityForce = flyingChuteGravityForce;
        }
        else
        {
            // Use normal parachute gravity force
            chuteGravityForce = defaultChuteGravityForce;
        }

        // If the frog is a fly magnet
        if (GlobalSettings.DoesFrogMagnetize(currentFrogNum))
            flyMagnetMode = true;
        else
            flyMagnetMode = false;

        // If the frog polymorphs
        if (!skipPolymorphCheck)
        {
            if (GlobalSettings.DoesFrogPolymorph(currentFrogNum))
            {
                polyMode = true;
                thePlayerScript.EnablePolyMode();
            }
            else
            {
                polyMode = false;
                thePlayerScript.DisablePolyMode();
            }
        }

        // If it needs it's collision area's extended
        if (GlobalSettings.DoesFrogNeedExtraHeadCollision(currentFrogNum))
            GlobalSettings.addExtraCollisionRegionToRHSOfHead = true;
        else
            GlobalSettings.addExtraCollisionRegionToRHSOfHead = false;

        // If the frog flaps
        float frogFlapTime;
        bool frogInstantFlapping;
        bool frogHasFlapFrame;     
        bool frogFlapOnStart;
        // Null means the default flap sound. SetSoundNumber is always called, so a previous frog's
        // override is cleared.
        int? altFrogFlapSoundNumber = null;

        if (GlobalSettings.DoesFrogFlap(currentFrogNum, out frogFlapTime, out frogInstantFlapping, out frogHasFlapFrame, out frogFlapOnStart))
        {
            flappyMode = true;

            // Set flapTime
            flapTime = frogFlapTime;
            instantFlapping = frogInstantFlapping;
            hasFlapFrame = frogHasFlapFrame;
            flapOnStart = frogFlapOnStart;

            // Play an alt sound if needed
            int altSoundNumber;   // Returns the sound number if the frog has an override
            if (GlobalSettings.FrogHasAltFlapSound(currentFrogNum, out altSoundNumber))
                altFrogFlapSoundNumber = altSoundNumber;
        }
        else
        {
            flappyMode = false;
            // Non-flapping frogs get a neutral 0.1 s flap time. flapOnStart keeps its previous
            // value.
            flapTime = flapTimeDefault;
            instantFlapping = false;
            hasFlapFrame = false;
        }

        thePlayerScript.SetSoundNumber(PlayerScript.PlayerAnimation.FRAME_FLAP, altFrogFlapSoundNumber);

        // If the frog swim
        bool frogHasSwimFrame;
        float? frogSwimKickForceMultiplier;
        if (GlobalSettings.DoesFrogSwim(currentFrogNum, out frogSwimKickForceMultiplier, out frogHasSwimFrame))
        {
            hasSwimFrame = frogHasSwimFrame;

            if (frogSwimKickForceMultiplier.HasValue)
                swimKickForceMultiplier = frogSwimKickForceMultiplier.Value;
            else
                swimKickForceMultiplier = 1f;
        }
        else
        {
            hasSwimFrame = false;
            swimKickForceMultiplier = 1f;
        }

        // If the frog goes through a golden parachute transition
        hasParachuteStartFrame = GlobalSettings.DoesFrogParachuteTransition(currentFrogNum);

        // If the frog holds it's parachute while when it catches flies (eg parajets)
        bool shouldHoldParacatch = GlobalSettings.DoesFrogHoldParacatch(currentFrogNum);
        thePlayerScript.SetHoldParacatch(shouldHoldParacatch);

		jumpingFrameAfterFlap = GlobalSettings.DoesFrogShowJumpingFrameAfterFlap(currentFrogNum);
		sittingFrameAfterFlap = GlobalSettings.DoesFrogShowSittingFrameAfterFlap(currentFrogNum);

        thePlayerScript.FlagLostFrames(hasFlapFrame, hasSwimFrame, hasParachuteStartFrame);

        // If the frog speeds up
        if (GlobalSettings.DoesFrogSpeed(currentFrogNum))
        {
            float fProp = 1.5f;

            soundMusicCity.audio.pitch = fProp;
            Time.timeScale = fProp;
        }
        else
        {
            float fProp = 1f;

            soundMusicCity.audio.pitch = fProp;
            Time.timeScale = fProp;
        }

        // If the frog has immunity
        Immunity frogImmunity = GlobalSettings.GetFrogImmunity(currentFrogNum);

        if (frogImmunity.type != AttackType.None)
        {
            thePlayerScript.SetImmunity(frogImmunity);
        }
        else
        {
            thePlayerScript.SetNoImmunity();
        }

        // Check catch-fly animation time
        float frogCatchFlyAnimTime;
        if (!GlobalSettings.FrogHasAltCatchFlyTime(currentFrogNum, out frogCatchFlyAnimTime))
        {
            // A 0.2 s catch animation when the frog has no override.
            frogCatchFlyAnimTime = 0.2f;   
        }
        thePlayerScript.SetCatchFlyTime(frogCatchFlyAnimTime);

        // Init catch-fly sounds
        int soundNumber = 0;
        int altCatchFlySoundNumber;
        if (GlobalSettings.FrogHasAltCatchFlySound(currentFrogNum, out altCatchFlySoundNumber))
            soundNumber = (altCatchFlySoundNumber + 1);

        thePlayerScript.SetSoundNumber(PlayerScript.PlayerAnimation.FRAME_CATCH_FLY, soundNumber);

        int? paracatchSoundNumber = null;
        if (GlobalSettings.FrogHasAltParacatchFlySound(currentFrogNum, out altCatchFlySoundNumber))
            paracatchSoundNumber = (altCatchFlySoundNumber + 1);

        thePlayerScript.SetAlternateSoundNumber(PlayerScript.PlayerAnimation.FRAME_CATCH_FLY, paracatchSoundNumber);

        // Init death sounds
        soundNumber = 0;
        int altDeathSoundNumber;
        if (GlobalSettings.FrogHasAltDeathSound(currentFrogNum, out altDeathSoundNumber))
            soundNumber = (altDeathSoundNumber + 1);

        thePlayerScript.SetSoundNumber(PlayerScript.PlayerAnimation.FRAME_DEAD, soundNumber);

        // Are colors shifting?
        FrogColorShiftData? colorShiftData;
        if (GlobalSettings.FrogCanColorShift(currentFrogNum, out colorShiftData))
        {
            thePlayerScript.EnableColorShifting(colorShiftData.Value);
        }
    }

    private void PolymorphFrog()
    {
        // Choose a frog to use
        // The mod counter can be used to stop the polymorph from changing when the player hasn't succeeded 
        // in actually landing on the ground yet, otherwise they'll be forced to change again on the next platform.
        // An alternative way to do this would be to make the player stop climbing when he hits that platform until they landed or something
        int targetFrogNum;

		// C# % keeps the sign of the left operand. For example, with a start score of 10 and 5 per
		// shapeshift, the divisor is 10. A score of 20 gives 0 and picks a random frog, while 25
		// gives 5 and keeps the chosen frog. Below the start score the result is negative, and it
		// is zero only at exact multiples, such as 0 at a score of 10 or -10 at a score of 0.
		int scoreModCounter = (currentScore - GlobalSettings.scoreNeededToStartShapeshifting) % (2 * GlobalSettings.scoreNeededPerShapeshift);

        // Clever trick for an on off cycle, can be modified a bit from a number theory perspective but ultimately we will only
        // let the frog change until the mod counter ends up 0 again giving it a cycle of 1s of shapeshifting and then an 1s break
        if (scoreModCounter == 0)
        {
            targetFrogNum = GlobalSettings.GetRandomFrog();
        }
        // After a few milliseconds you will change into your regular frog again and then things
        // will be back to normal until you go through your next transition platform.
        else
        {
            targetFrogNum = GlobalSettings.GetCurrentFrog();
        }


        // Polymorph into the target frog
        thePlayerScript.PolyShiftTo(targetFrogNum);

        // Set player abilities
        bool skipPolymorphCheck = true;
        SetPlayerAbilities(targetFrogNum, skipPolymorphCheck);
        // Updated after the ability swap so later checks use the frog now shown.
        currentFrogNum = targetFrogNum;
    }

    private void ShowPopup(Popup popupToShow)
    {
        ShowPopup(popupToShow, 0);
    }

    private void ShowPopup(Popup popupToShow, int popupNumber)
    {
        int backgroundToShow = 0;
        int titleToShow = 0;
        int contentToShow = -1;
        int buttonsToShow = 0;
        int frogPodiumToShow = -1;
        bool buyButtonUsed = false;

        string titleText = null;
        string unlockText = null;

        string storeDescription = null;

        // Cleared first so popups other than the sale never show stale price text.
        ClearSalePopupPriceAndSaving();

        switch (popupToShow)
        {
            case Popup.Parachute:
                titleText = popupTextParachute;
                contentToShow = 0;
                break;

            case Popup.Chopper:
                titleText = popupTextChopper;
                contentToShow = 1;
                break;

            case Popup.Cat:
                titleText = popupTextCat;
                contentToShow = 2;
                break;

            case Popup.Mystery:
                // Validation
                if (GlobalSettings.IsFrogOwned(popupNumber))
                    return;

                GlobalSettings.UnlockMysteryFrog(popupNumber);

                titleToShow = 1;
                contentToShow = 3;

                int mysteryFrogIndex = popupNumber;

                titleText = GlobalSettings.GetFrogName(mysteryFrogIndex);
                unlockText = GlobalSettings.GetMysteryFrogUnlockedText(mysteryFrogIndex);

                frogPodiumToShow = mysteryFrogIndex;
                pauseMusicMode = true;
                break;

            case Popup.Pause:
                DisableAllInGameSounds();

                backgroundToShow = 1;
                titleToShow = 2;

                // -1 hides both buttons, since the pause menu uses its own buttons.
                buttonsToShow = -1;
                frogPodiumToShow = -1;
                pauseMusicMode = true;
                break;

            case Popup.Sale:
                {
                    FrogSaleOfferManager.FrogOnOfferNow frogOnOffer = FrogSaleOfferManager.GetFrogOfferData();

                    backgroundToShow = 2;
                    titleToShow = 3;

                    // Buy button?
                    buttonsToShow = 1;
                    frogPodiumToShow = frogOnOffer.Number;

                    titleText = frogOnOffer.Name;

                    if (frogOnOffer.HasAbility)
                    {
                        storeDescription = ("SPECIAL ABILITY:" + "\n" + frogOnOffer.Ability);
                    }
                    else
                    {
                        storeDescription = frogOnOffer.Description;
                    }

                    buyButtonUsed = true;
                    pauseMusicMode = true;

	                string priceString = frogOnOffer.GetIapFormattedPrice();
	                string savingString = frogOnOffer.SavingString;
	                SetSalePopupPriceAndSaving(priceString, savingString);
                    // Prices that arrive later are written into this popup through the callback.
                    FrogSaleOfferManager.SetRefreshPricesCallback(SetSalePopupPriceAndSaving);

                    break;
                }

            default:
                Debug.LogError(HelpProof.ErrorUnhandled(popupToShow, "popupToShow", "ShowPopup ()"));
                return;
        }

        Helpers.ShowItem(popupGroup);

        popupBackground.Show(backgroundToShow);
        popupTitle.Show(titleToShow);

        // Note: If you add images for these textmeshes, you will have to set them to null when they're not being displayed...
        if (titleToShow == 3)
        {
            popupTitleText.text = titleText;        // Title
            popupTextLarge.text = null;             // Description
        }
        else
        {
            popupTitleText.text = null;             // Title
            popupTextLarge.text = titleText;        // Description
        }

        popupTextMystery.text = unlockText;
        popupTextDescription.text = storeDescription;

        if (contentToShow == -1)
            popupImage.Hide();
        else
            popupImage.Show(contentToShow);

        if (frogPodiumToShow == -1)
        {
            Helpers.HideItem(popupImagePodiumFrog.transform);
        }
        else
        {
            GlobalSettings.SetSittingFrogMaterialOn(popupImagePodiumFrog, sittingFrogRgbMaterial, frogPodiumToShow);
            Helpers.ShowItem(popupImagePodiumFrog.transform);
        }

        // Index 1 is the buy button, and any other index shows the OK button.
        if (buttonsToShow != -1)
            popupButtons.Show(buttonsToShow);
        else
            popupButtons.Hide();

        if (buyButtonUsed)
        {
            Helpers.ShowItem(popupButtonX);
        }
        else
        {
            Helpers.HideItem(popupButtonX);
        }

        currentPopup = popupToShow;

        // Starting a popup should stop the music
        if (pauseMusicMode)
        {
            if (soundMusic.audio.isPlaying)
                soundMusic.audio.Pause();
        }

        // The cop car is paused only during play, and HidePopup resumes it under the same
        // condition.
        if (!gameOverMode)
        {
            copCarScriptObject.Pause();
        }
    }

    private void HidePopup()
    {
        Helpers.HideItem(popupGroup);

        if (pauseMusicMode)
            pauseMusicMode = false;

        if (currentPopup == Popup.Pause)
        {
            Helpers.ShowItem(gameOverShopButtonGroup);
            Helpers.HideItem(gameOverButtonsGroup);
            // Restores the position saved in Start, undoing any shift made for the pause menu.
            HelpUnity.SetXY(gameOverButtonsGroup, gameOverButtonsPosDefault, true);
            Helpers.ShowItem(gameOverLeaderboardButtonAndroid);
        }

        currentPopup = Popup.None;

        if (GlobalSettings.soundEnabled)
            soundClick.audio.Play();

        // After game over, neither the cop car nor the music is restarted here.
        if (!gameOverMode)
        {
            copCarScriptObject.Resume();
            
            if (GlobalSettings.musicEnabled)
            {
                if (!soundMusic.audio.isPlaying)
                    soundMusic.audio.Play();
            }
        }
    }

    private void RefreshScoreText()
    {
        // The chained assignment gives the shadow and the main text the same string.
        scoreTextShadowMesh.text = scoreTextMesh.text = currentScoreString.valueString;
        bestScoreTextShadowMesh.text = bestScoreTextMesh.text = "BEST: " + bestScoreString.valueString;
    }

    private bool IsNight()
    {
        // Device local time. Night runs from 20:00 through 04:59.
        return (DateTime.Now.Hour >= 20 || DateTime.Now.Hour <= 4);
    }

    //@NOTE: NEW FUNCTION TO SHOW PROPER FOREGROUND/BACKGROUND OBJECTS

    void ShowHideBackgroundAndForegroundsBasedOnDevice()
    {
        // Hide city mode background sprites
        Helpers.HideItem(foregroundCityDay);
        Helpers.HideItem(foregroundCityNight);
        Helpers.HideItem(backgroundCityDay);
        Helpers.HideItem(backgroundCityNight);

    }

    private void SetNightMode(bool nightMode)
    {
        ShowHideBackgroundAndForegroundsBasedOnDevice();

        if (nightMode == true)
        {
            Helpers.HideItem(backgroundCityDayAndroid);

            currentBackground[0] = backgroundCityNightAndroid;
        }
        else
        {
            Helpers.HideItem(backgroundCityNightAndroid);

            currentBackground[0] = backgroundCityDayAndroid;
        }

        // Set up repeating background backplanes
        for (int i = 0; i < backplanesTotal; i++)
        {
            // Instantiate it immediately
            if (i > 0)
            {
                // The second backplane is a copy of the first, placed one backplaneWidth to the
                // right. For example, with a width of 20, they sit at x = 0 and x = 20.
                currentBackground[i] = HelpUnity.InstantiateObject(currentBackground[0]);
            }

            currentBackgroundAnimator[i] = currentBackground[i].GetComponent<BackgroundAnimator>();

            float newXPosition = (backplaneWidth * i);
            HelpUnity.SetX(currentBackground[i], newXPosition, true);

            // Both columns start at the same x, so the animator begins from the unscrolled
            // position.
            currentBackplaneStartingPosition[i, 0] = newXPosition;
            currentBackplaneStartingPosition[i, 1] = newXPosition;
        }

        partyAnimator.SetBackplaneWidth(backplaneWidth);
    }

    private void StartTheParty()
    {
        Debug.Log("GAMEPLAY DEBUG: Starting a party!");

        partyAnimator.StartTheParty();
    }

    private void StopTheParty()
    {
        Debug.Log("GAMEPLAY DEBUG: Stopping a party!");
        partyAnimator.StopTheParty();
    }

    #region Ground Generation

    private void CreateNextTerrainSections()
    {
        CreateNextTerrainSections(false);
    }

    void PlayHavenContentRequestFailedEvent(string placementID, string error)
    {
    }

    void PlayHavenContentDismissed(string placementID, string dismissType)
    {
        // Returns the time scale to 1 once the ad is closed.
        Time.timeScale = 1;

        Debug.Log("PLAYHAVEN DISMISSED TYPE STRING:" + dismissType + " FOR PLACEMENT:" + placementID);

        if (GlobalSettings.HasRemovedAds())
            return;
    }

    void PlayHavenContentShown(string theVar)
    {
        // Restarts the minimum gap before the next ad.
        GlobalSettings.ResetMinimumIntervalSinceLastAdShow();
    }

    void RewardForWatchingVideo()
    {
		GlobalSettings.AddFlies(GlobalSettings.earnFlyForAdsAmount);

        if (GlobalSettings.soundEnabled)
        {
			soundPurchased.audio.Play();
        }

        Helpers.HideItem(earnFliesForAdButtonFrame1);
        Helpers.HideItem(earnFliesForAdButtonFrame2);
        Helpers.ShowItem(fliesEarnedInfoLabel);
        Helpers.ShowItem(fliesEarnedText.transform);
        Helpers.HideItem(earnFliesForAdButtonFrame1);
        Helpers.HideItem(earnFliesForAdButtonFrame2);

		fliesEarnedText.GetComponent<TextMesh>().text = string.Format("{0} FLIES EARNED", GlobalSettings.earnFlyForAdsAmount);

        notificationEarnFliesButtonShown = false;
        notificationFliesEarnedButtonShown = true;
        notificationFreeGiftButtonShown = false;

        Helpers.HideItem(freeGiftButtonFrame2);
        Helpers.HideItem(freeGiftButtonFrame1);

        // An earned mystery character gets its popup. Otherwise a burst of 70 particles per
        // emitter marks the reward.
        if (GlobalSettings.HaveEarntRewardVideosMysteryCharacter(teleNumber))
        {
            ShowPopup(Popup.Mystery, teleNumber);
        }
        else
        {
            // Throw some fake money out there
            ParticleEmitter[] particles = flyJackpotExplosionParticles.GetComponentsInChildren<ParticleEmitter>();

            foreach (ParticleEmitter particleMaker in particles)
            {
                particleMaker.Emit(70);
            }
        }
    }

    #endregion

    #region Screen capturing

	IEnumerator QuickCaptureScreen()
    {
        // Waiting for the end of the frame ensures the whole frame is rendered before pixels are
        // read.
        yield return new WaitForEndOfFrame();

        texCaptureScreen = ScreenCapture.Capture();

        capturedOnceAlready = true;
        finishedCapture = true;

        // A square crop one fifth of the screen height, around the frog's death point. For
        // example, a height of 1080 gives 216 by 216.
        croppedCaptureWidth = Screen.height / 5;
        croppedCaptureHeight = croppedCaptureWidth;

        Texture2D croppedCapture = CropTextureToNew(croppedCaptureWidth, croppedCaptureHeight, (int)frogDeathScreenPos.x, (int)frogDeathScreenPos.y, texCaptureScreen);
        capturedScreenTransform.renderer.material.SetTexture("_MainTex", croppedCapture);
    }

	IEnumerator CaptureScreen()
    {
        yield return new WaitForEndOfFrame();

        // @NOTE: For handling banner ad
        AdMobAndroid.destroyBanner();

        texCaptureScreen = ScreenCapture.Capture();

        capturedOnceAlready = true;
        finishedCapture = true;

        // @NOTE: Show banner AFTER the game over screen shows, check for banner presence is done within function
        TryShowBanner();
    }

    #endregion
}
