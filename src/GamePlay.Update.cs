/*
 * Builds the level ahead of the frog and runs its per-frame game loop. Update bails out early for
 * several states: not yet initialized, the ad cooldown, editor pause, open popups and the
 * game-over wait. Otherwise it turns taps into pause, record, mystery-frog, swim-kick or jump
 * actions, then advances movement, collisions, terrain, the parachute and flap animation, the
 * camera and the cop car. Terrain is a fixed buffer of ground slices: CreateNextTerrainSections
 * moves the leftmost slice to the right end and decides from counters and score whether to add
 * park, building, lake or moving-platform pieces. Flags such as jumping, falling, chuteOpen,
 * waitingForGameOver and gameOverMode carry state between these methods, and ShowGameOver closes a
 * run by saving scores, filling the end screen and deciding whether to show an interstitial.
 */
using UnityEngine;

public partial class GamePlay : MonoBehaviour
{
	/// <summary>
	/// On the first run it lays every slice side by side and seeds the opening platforms. Each
	/// later call recycles one slice and adds one piece of content. The piece spawned for a slice
	/// sits at the x reached after adding that slice's width, so it lands on the slice's right
	/// edge.
	/// </summary>
	private void CreateNextTerrainSections(bool firstRun)
	{
		// sliceXPos starts at the right edge of the last slice placed and is written back to
		// lastSliceXPos at the end, so consecutive calls continue the row without gaps.
		float sliceXPos = this.lastSliceXPos;
		float y = this.groundCityFenceMaster.transform.position.y;
		float z = this.groundCityFenceMaster.transform.position.z;
		if (firstRun)
		{
			// With start x0 and width w, slice i is placed at x0 + i*w, and any platform for it at
			// x0 + (i+1)*w. For example, with x0 = 0 and w = 2, slice 2 sits at 2..4 and the
			// chopper goes at x 6.
			for (int i = 0; i < this.groundSliceBuffer.Length; i++)
			{
				this.groundSliceBuffer[i].position = new Vector3(sliceXPos, y, z);
				sliceXPos += this.ground1SliceWidth;
				// Until the parachute tutorial has been shown, the opening is scripted: nothing
				// after slice 0, a flat platform at height 0.6 after slice 1, a chopper one unit
				// above the water after slice 2 and another flat platform after slice 3.
				if (!GlobalSettings.HasShownParaChuteTutorial())
				{
					if (i == 1)
					{
						this.AddMovingPlatform(new Vector3(sliceXPos, 0.6f, this.rafterMaster.transform.position.z), Platform.PlatformType.PLATFORM_NONE);
					}
					else if (i == 2)
					{
						this.AddChopper(new Vector3(sliceXPos, this.waterLevel + 1f, this.chopperMaster.transform.position.z));
					}
					else if (i == 3)
					{
						this.AddMovingPlatform(new Vector3(sliceXPos, 0.6f, this.rafterMaster.transform.position.z), Platform.PlatformType.PLATFORM_NONE);
					}
					else if (i > 1)
					{
						// This branch runs only for i of 4 or more, because indices 1 to 3 are
						// taken by the branches above.
						this.AddRandomMovingPlatform(new Vector3(sliceXPos, this.GetRandomPlatformYPos(), this.rafterMaster.transform.position.z));
					}
				}
				else if (i == 1)
				{
					// Once the tutorial has been shown, slice 0 gets nothing and every later slice
					// gets a random platform. The two branches do the same thing.
					this.AddRandomMovingPlatform(new Vector3(sliceXPos, this.GetRandomPlatformYPos(), this.rafterMaster.transform.position.z));
				}
				else if (i > 1)
				{
					this.AddRandomMovingPlatform(new Vector3(sliceXPos, this.GetRandomPlatformYPos(), this.rafterMaster.transform.position.z));
				}
			}
		}
		else
		{
			// The lake branch sets this flag on the last lake segment. For one call the slice
			// keeps its current height instead of snapping back to the fence height, and then the
			// flag is cleared.
			if (this.hideGroundYPosNextSlice)
			{
				this.groundSliceBuffer[0].position = new Vector3(sliceXPos, this.groundSliceBuffer[0].position.y, z);
				this.hideGroundYPosNextSlice = false;
			}
			else
			{
				this.groundSliceBuffer[0].position = new Vector3(sliceXPos, y, z);
			}
			sliceXPos += this.ground1SliceWidth;
			// Rotate the buffer left by one so index 0 is again the leftmost slice. The moved
			// slice ends up last, and movedSlice keeps a reference to it for the lake
			// branch below.
			Transform movedSlice = this.groundSliceBuffer[0];
			// After the rotation, the slice that was just placed furthest right sits in the last
			// slot, and index 0 again holds the leftmost slice.
			for (int j = 1; j < this.groundSliceBuffer.Length; j++)
			{
				this.groundSliceBuffer[j - 1] = this.groundSliceBuffer[j];
			}
			this.groundSliceBuffer[this.groundSliceBuffer.Length - 1] = movedSlice;
			// When segmentsAdded reaches segmentNextLand, a new land section is chosen and its
			// length is rolled from the current score.
			if (this.segmentsAdded == this.segmentNextLand)
			{
				if (this.lakeMode)
				{
					this.parkMode = false;
					this.lastWasUpDownPlatform = false;
				}
				else if (UnityEngine.Random.Range(0, 10) >= 5 && !this.shortBuildingMode)
				{
					// Random.Range(0, 10) returns 0..9, so a value of 5 or more is a 50% chance of
					// a park. At most two parks in a row are allowed: on the third win the park
					// counter resets and a building is counted instead.
					if (this.parksInARowCounter < 2)
					{
						this.parksInARowCounter++;
						this.parkMode = true;
					}
					else
					{
						this.parksInARowCounter = 0;
						this.buildingsInARowCounter++;
						this.parkMode = false;
					}
				}
				else if (this.buildingsInARowCounter >= 2)
				{
					// After two buildings in a row, a park is forced. If neither branch runs,
					// parkMode keeps its previous value.
					this.buildingsInARowCounter = 0;
					this.parksInARowCounter++;
					this.parkMode = true;
				}
				this.currentGroundSegment = 0;
				this.addingGroundSection = true;
				// The integer Random.Range excludes its upper bound. At a score of 30, for
				// example, the length is 10, 11 or 12. A park that has not been added before is
				// fixed at 7, and lakes add 4 to whatever length is rolled.
				if (this.parkMode && !this.addedParkOnceBefore)
				{
					this.groundSegmentsLength = 7;
				}
				else if (currentScore < 12)
				{
					this.groundSegmentsLength = UnityEngine.Random.Range(7, 9);
				}
				else if (currentScore < 20)
				{
					this.groundSegmentsLength = UnityEngine.Random.Range(8, 11);
				}
				else if (currentScore < 50)
				{
					this.groundSegmentsLength = UnityEngine.Random.Range(10, 13);
				}
				else if (currentScore < 100)
				{
					this.groundSegmentsLength = UnityEngine.Random.Range(10, 15);
				}
				else if (currentScore < 150)
				{
					this.groundSegmentsLength = UnityEngine.Random.Range(10, 22);
				}
				else
				{
					this.groundSegmentsLength = UnityEngine.Random.Range(12, 24);
				}
				if (this.lakeMode)
				{
					this.groundSegmentsLength += 4;
				}
			}
			// The leftmost slice's ground child is made visible on every call. Only the park
			// branch hides it again.
			Helpers.ShowItem(this.groundSliceBuffer[0].GetChild(0));
			// A ground structure is added only while a section is still in progress and the
			// previous piece was an up/down platform, not a drop platform or a chopper. Otherwise
			// the lake or random-platform branches below run.
			if (this.addingGroundSection && this.currentGroundSegment < this.groundSegmentsLength && !this.lastWasDropPlatform && !this.lastWasChopper && this.lastWasUpDownPlatform)
			{
				if (this.parkMode)
				{
					Helpers.HideItem(this.groundSliceBuffer[0].GetChild(0));
					this.AddParkGround(new Vector3(sliceXPos, this.parkGroundSliceMaster.transform.position.y, this.parkGroundSliceMaster.transform.position.z), true);
				}
				else if (this.shortBuildingMode)
				{
					this.AddShortBuilding(new Vector3(sliceXPos, this.shortBuildingSliceMaster.transform.position.y, this.shortBuildingSliceMaster.transform.position.z), true);
				}
				else
				{
					this.AddBuilding(new Vector3(sliceXPos, this.groundBuildingSliceMaster.transform.position.y, this.groundBuildingSliceMaster.transform.position.z), true);
				}
			}
			else if (this.lakeMode)
			{
				// In a lake, the recycled slice's ground is hidden. From the second segment on,
				// the slice is pushed 9999 units down so it drops out of view. On the final
				// segment the leftmost ground is hidden and the next slice is flagged to keep its
				// height.
				Helpers.HideItem(movedSlice.GetChild(0));
				this.lastWasParkBoost = false;
				if (this.currentGroundSegment > 0)
				{
					movedSlice.position = new Vector3(movedSlice.position.x, movedSlice.position.y - 9999f, movedSlice.position.z);
				}
				if (this.currentGroundSegment == this.groundSegmentsLength - 1)
				{
					Helpers.HideItem(this.groundSliceBuffer[0].GetChild(0));
					this.hideGroundYPosNextSlice = true;
				}
				this.AddLakeGround(new Vector3(sliceXPos, this.lakeGroundSliceMaster.transform.position.y, this.lakeGroundSliceMaster.transform.position.z));
			}
			else
			{
				// With no section in progress, the gap is filled with a moving platform at a
				// random height from 0.0 to 0.9.
				this.lastSteamAddedWasSecret = false;
				this.AddRandomMovingPlatform(new Vector3(sliceXPos, this.GetRandomPlatformYPos(), this.rafterMaster.transform.position.z));
			}
			// segmentsAdded counts every recycling call and is compared against segmentNextLand
			// above.
			this.segmentsAdded++;
		}
		this.lastSliceXPos = sliceXPos;
		this.firstGroundSlice = this.groundSliceBuffer[0].transform;
	}
	/// <summary>
	/// Below the medium-difficulty score, Range(4, 7) yields 4, 5 or 6, giving heights of 0.4 to
	/// 0.6. From that score on, the full 0.0–0.9 range is used.
	/// </summary>
	private float GetRandomFallingPlatformYPos()
	{
		if (currentScore < GlobalSettings.mediumDifficultyScore)
		{
			float y = (float)UnityEngine.Random.Range(4, 7);
			return y / 10f;
		}
		return this.GetRandomPlatformYPos();
	}
	private float GetRandomPlatformYPos()
	{
		// The upper bound is exclusive, so the result runs from 0.0 up to 0.9, in steps of
		// 0.1.
		float y = (float)UnityEngine.Random.Range(0, 10);
		return y / 10f;
	}
	/// <summary>
	/// Inside a building, no attack can start. Otherwise the attack starts once the cop car's x has
	/// reached or passed the frog's x while the car is not already attacking, and every chopper is
	/// grounded. The method returns true only on the call that starts the attack.
	/// </summary>
	public bool CheckForCopAttack()
	{
		if (this.insideBuilding)
		{
			return false;
		}
		if (!this.copCarScriptObject.GetIsAttacking() && this.copCarScriptObject.transform.position.x >= this.playerFrog.transform.position.x)
		{
			this.copCarScriptObject.StartAttack();
			this.GroundAllChoppers();
			return true;
		}
		return false;
	}
	/// <summary>
	/// Makes the finger blink using two durations, tipFlashDelayOn and tipFlashDelayOff.
	/// tipFlashCount rises each time the finger would be switched off, and once it exceeds
	/// tipFlashMaxCount the whole tip is hidden instead. With a maximum of 3, that happens on the
	/// fourth switch-off.
	/// </summary>
	private void UpdateTip()
	{
		this.tipFlashTimer += Time.smoothDeltaTime;
		if (this.tipFlashTimer >= this.tipFlashDelay)
		{
			this.tipFlashTimer = 0f;
			if (this.tipFlashOn)
			{
				this.tipFlashCount++;
				if (this.tipFlashCount > this.tipFlashMaxCount)
				{
					this.HideTip();
					return;
				}
				Helpers.HideItem(this.popupTipFinger);
				this.tipFlashDelay = this.tipFlashDelayOff;
			}
			else
			{
				Helpers.ShowItem(this.popupTipFinger);
				this.tipFlashDelay = this.tipFlashDelayOn;
			}
			// The toggle is skipped when HideTip returns early, so a hidden tip keeps tipFlashOn
			// set to true.
			this.tipFlashOn = !this.tipFlashOn;
		}
	}
	private void HideTip()
	{
		Helpers.HideItem(this.popupTip);
		Helpers.HideItem(this.popupTipFinger);
		this.tipVisible = false;
	}
	/// <summary>
	/// Kicks are rate-limited: nothing happens until swimKickTimer reaches swimKickDelay. A kick
	/// sets vertical speed to force × multiplier and horizontal speed to three quarters of that. A
	/// force of 8 with multiplier 1 gives y = 8 and x = 6.
	/// </summary>
	private void SwimKick()
	{
		if (this.swimKickTimer < this.swimKickDelay)
		{
			return;
		}
		this.swimKickTimer = 0f;
		this.jumping = true;
		this.falling = false;
		this.moveVelocity.y = swimKickForce * this.swimKickForceMultiplier;
		this.moveVelocity.x = swimKickForce * this.swimKickForceMultiplier / 4f * 3f;
		GlobalSettings.PlaySFX(this.soundSwimKick);
		PlayerScript.PlayerAnimation playerAnimation;
		if (this.hasSwimFrame)
		{
			playerAnimation = PlayerScript.PlayerAnimation.FRAME_SWIM;
		}
		else
		{
			playerAnimation = PlayerScript.PlayerAnimation.FRAME_NORMAL;
		}
		this.thePlayerScript.SetFrame(playerAnimation);
	}
	/// <summary>
	/// A tap first releases the frog from any locked moving platform. If it is still airborne or
	/// falling, the tap opens the parachute instead of jumping. Taps are ignored while the frog
	/// travels through a pipe.
	/// </summary>
	private void Jump()
	{
		if (this.suckingUpExitPipe || this.fallingDownEntryPipe)
		{
			return;
		}
		Helpers.HideItem(this.recordButtonUp);
		// A stationary frog gets the starting horizontal speed, so the first tap also sets the run
		// moving.
		if (this.moveVelocity.x == 0f)
		{
			this.moveVelocity.x = startXVelocity;
		}
		if (this.tipVisible)
		{
			this.HideTip();
		}
		// The cop car starts chasing on the first jump only when the parachute tutorial has
		// already been shown. Otherwise it stays idle at this point.
		if (this.firstJump)
		{
			if (GlobalSettings.HasShownParaChuteTutorial())
			{
				this.copCarScriptObject.StartCopCar();
			}
			this.firstJump = false;
		}
		bool releasedFromPlatform = false;
		if (this.lockedToMovingPlatform)
		{
			// Every locked platform is unlocked, and releasedFromPlatform lets a frog riding a
			// platform jump even though jumping is still set.
			for (int i = 0; i < this.platformBuffer.Length; i++)
			{
				if (this.platformBuffer[i] != null && this.platformBuffer[i].GetLockedToPlatform())
				{
					this.platformBuffer[i].SetLockedToPlatform(false, this.playerFrog);
					releasedFromPlatform = true;
					this.lockedToMovingPlatform = false;
				}
			}
		}
		// An airborne tap that did not come off a platform becomes a parachute opening.
		if (this.jumping && !releasedFromPlatform)
		{
			this.OnChuteOpen();
			return;
		}
		if (this.falling || (this.jumping && !releasedFromPlatform))
		{
			this.OnChuteOpen();
			return;
		}
		// A jump from the ground or from a platform sets vertical speed to jumpForce and shows the
		// jump frame.
		this.jumping = true;
		this.moveVelocity.y = jumpForce;
		if (GlobalSettings.soundEnabled)
		{
			this.soundJump.audio.Play();
		}
		this.thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_JUMP, true);
	}
	/// <summary>
	/// Marks the switch from rising to falling and clears the boost and pipe-exit jump markers. In
	/// lake water, while the player is alive, the frog shows the jump frame and drifts at
	/// waterSinkXVelocity.
	/// </summary>
	private void OnFallStart()
	{
		this.jumpTriggeredByBoost = false;
		this.jumpTriggeredByPipeExit = false;
		this.falling = true;
		if (this.playerInLakeWater && this.playerInLakeWater && !GlobalSettings.playerDead)
		{
			this.thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_JUMP);
			this.moveVelocity.x = waterSinkXVelocity;
		}
		this.jumping = false;
	}
	private void ShowGameOver()
	{
		VideoRewardsManager.InitializeVideoRewardsIfNotPreviouslyInitialized();
		if (VideoSharingManager.IsRecording)
		{
			VideoSharingManager.StopRecording();
		}
		GlobalSettings.SetSittingFrogMaterialOn(this.gameOverScoreFrog, this.sittingFrogRgbMaterial);
		GlobalSettings.SetSittingFrogMaterialOn(this.gameOverShopButtonFrog, this.sittingFrogRgbMaterial);
		// The shop-button frog is moved down by half the current frog's offset so frogs of
		// different sizes line up.
		float frogOffset = GlobalSettings.GetCurrentFrogOffset(frogPixelSize);
		HelpUnity.MoveY(this.gameOverShopButtonFrog, frogOffset * -0.5f);
		float y;
		Color red;
		Color green;
		Color blue;
		bool showTongue;
		// When the frog has an alternative tongue, its colors and y offset are applied, or the
		// tongue is hidden. For frogs that can color-shift, the tongue copies the red and green
		// channel colors from the frog material.
		if (GlobalSettings.FrogHasAltTongue(out red, out green, out blue, out y, out showTongue))
		{
			HelpUnity.SetY(this.gameOverScoreFrog, y, true);
			if (showTongue)
			{
				this.gameOverScoreFrogTongue.renderer.material.SetColor("_ColorR", red);
				this.gameOverScoreFrogTongue.renderer.material.SetColor("_ColorG", green);
				this.gameOverScoreFrogTongue.renderer.material.SetColor("_ColorB", blue);
			}
			else
			{
				Helpers.HideItem(this.gameOverScoreFrogTongue);
			}
		}
		else if (this.thePlayerScript.CanColorShift())
		{
			this.gameOverScoreFrogTongue.renderer.material.SetColor("_ColorR", this.gameOverScoreFrog.renderer.material.GetColor("_ColorR"));
			this.gameOverScoreFrogTongue.renderer.material.SetColor("_ColorG", this.gameOverScoreFrog.renderer.material.GetColor("_ColorG"));
		}
		this.DisableAllInGameSounds();
		this.captureOverlay.Begin(0f);
		if (VideoSharingManager.VideoIsReady)
		{
			VideoSharingManager.ShareRecording();
		}
		Helpers.HideItem(this.scoreText.transform);
		Helpers.HideItem(this.flyScoreIcon.transform);
		Helpers.HideItem(this.bestScoreText.transform);
		Helpers.ShowItem(this.gameOverButtonsGroup);
		GiftRewardScheduler.CheckForGift();
		// The stored best score is overwritten only when this run's best is higher.
		int storedBestScore = GlobalSettings.GetBestScore();
		if (GamePlay.bestScore > storedBestScore)
		{
			GlobalSettings.SetBestScore(GamePlay.bestScore);
		}
		GlobalSettings.numberOfGamesPlayedThisSession++;
		GlobalSettings.SetTimesUsedParachuteLastGame(this.activatedParachuteCount);
		// The run's score is added to the player's fly total.
		GlobalSettings.AddFlies(currentScore);
		this.gameOverScore3DText.GetComponent<TextMesh>().text = string.Empty + currentScore;
		this.gameOverScore3DTextShadow.GetComponent<TextMesh>().text = string.Empty + currentScore;
		if (this.newBestScore)
		{
			this.gameOverBestScore3DText.GetComponent<TextMesh>().text = "NEW BEST: " + GamePlay.bestScore;
			this.gameOverBestScore3DTextShadow.GetComponent<TextMesh>().text = "NEW BEST: " + GamePlay.bestScore;
		}
		else
		{
			this.gameOverBestScore3DText.GetComponent<TextMesh>().text = "BEST: " + GamePlay.bestScore;
			this.gameOverBestScore3DTextShadow.GetComponent<TextMesh>().text = "BEST: " + GamePlay.bestScore;
		}
		// The leaderboard submission needs a signed-in player and a non-zero best score.
		if (PlayGameServices.isSignedIn() && GamePlay.bestScore != 0)
		{
			PlayGameServices.submitScore(GlobalSettings.leaderboardID, (long)GamePlay.bestScore, string.Empty);
		}
		AchievementManager.UnlockScoreBasedAchievement(GamePlay.bestScore);
		AchievementManager.CheckAndUnlock1000GamesPlayed();
		AchievementManager.ReportQueuedAchievements();
		this.waitingForGameOver = false;
		this.gameOverMode = true;
		Helpers.ShowItem(this.gameOverParent);
		GlobalSettings.IncrementNumberOfGamesPlayed();
		GlobalSettings.IncrementGamesPlayedForRateAppOffer();
		if (GlobalSettings.CanAffordNewFrog())
		{
			Helpers.ShowItem(this.shopCounterEndgameMenu);
		}
		else
		{
			Helpers.HideItem(this.shopCounterEndgameMenu);
		}
		this.ShowNotificationButtons();
		string playCountAsParamText = GlobalSettings.GetPlayCountAsParamText();
		Helpers.RegisterAppEventWithParameters("GAME_OVER", "CAUSE_DEATH", this.deathCause, this.GetGameParamsWithFlyAndGemCounts());
		// A first-time player's first game over clears the first-time flag and disables all
		// interstitial paths for this game over. Later games allow them only when the interstitial
		// check passes.
		if (GlobalSettings.IsFirstTimePlayer())
		{
			GlobalSettings.SetIsNotFirstTimePlayer();
			this.allowChartboostWaterfall = false;
			this.allowAdmobWaterfall = false;
			this.allowPlayHavenWaterfall = false;
		}
		else if (GlobalSettings.CheckCanShowInterstitialGameOver())
		{
			this.allowChartboostWaterfall = true;
			this.allowAdmobWaterfall = true;
			this.allowPlayHavenWaterfall = true;
		}
		else
		{
			this.allowChartboostWaterfall = false;
			this.allowAdmobWaterfall = false;
			this.allowPlayHavenWaterfall = false;
		}
		// Device memory, the allow flag and the global game-over setting each end the method
		// early, so an ad is shown only if all three pass.
		if (!GlobalSettings.AndroidDeviceMemorySupportsInterstitial())
		{
			return;
		}
		if (!this.allowAdmobWaterfall)
		{
			return;
		}
		if (!GlobalSettings.showAdmobInterstitialAdsGameOver)
		{
			return;
		}
		// A ready ad is shown, the ad interval is reset and the next ad is requested at once. If
		// none is ready, only a request is made so that one can be ready for a later game over.
		if (AdMobAndroid.isInterstitalReady())
		{
			GlobalSettings.ResetMinimumIntervalSinceLastAdShow();
			AdMobAndroid.displayInterstital();
			AdMobAndroid.requestInterstital(GlobalSettings.adMobInterstitialID);
		}
		else
		{
			AdMobAndroid.requestInterstital(GlobalSettings.adMobInterstitialID);
		}
	}
	/// <summary>
	/// The pause menu reuses the game-over button group without its shop group, moves it to
	/// pauseButtonPos and applies an Android offset. Video recording is paused until HidePauseMenu
	/// resumes it.
	/// </summary>
	private void ShowPauseMenu()
	{
		VideoSharingManager.PauseRecording();
		this.pauseMenuMode = true;
		Helpers.ShowItem(this.gameOverButtonsGroup);
		Helpers.HideItem(this.gameOverShopButtonGroup);
		this.gameOverButtonsGroup.localPosition = pauseButtonPos;
		HelpUnity.SetXY(this.gameOverButtonsGroup, pauseButtonPos, true);
		this.OnPauseOffsetGameOverButtonsAndroid();
		this.ShowPopup(Popup.Pause);
		if (GlobalSettings.CanAffordNewFrog())
		{
			Helpers.ShowItem(this.shopCounterPopupMenu);
		}
		else
		{
			Helpers.HideItem(this.shopCounterPopupMenu);
		}
	}
	private void HidePauseMenu()
	{
		VideoSharingManager.ResumeRecording();
		this.pauseMenuMode = false;
		this.HidePopup();
	}
	/// <summary>
	/// Returns every on-screen button to its up color. Update calls this once buttonDownDelay has
	/// passed after OnButtonDown tinted one.
	/// </summary>
	private void ButtonUpAllButtons()
	{
		this.pauseButton.renderer.material.color = this.buttonUpColor;
		this.gameOverShareSnapButton.renderer.material.color = this.buttonUpColor;
		this.gameOverShareVidButton.renderer.material.color = this.buttonUpColor;
		this.gameOverShopButton.renderer.material.color = this.buttonUpColor;
		this.gameOverMenuButton.renderer.material.color = this.buttonUpColor;
		this.freeGiftButtonFrame1.renderer.material.color = this.buttonUpColor;
		this.freeGiftButtonFrame2.renderer.material.color = this.buttonUpColor;
		this.earnFliesForAdButtonFrame1.renderer.material.color = this.buttonUpColor;
		this.earnFliesForAdButtonFrame2.renderer.material.color = this.buttonUpColor;
		this.rateAppButtonFrame1.renderer.material.color = this.buttonUpColor;
		this.rateAppButtonFrame2.renderer.material.color = this.buttonUpColor;
		this.gameOverLeaderboardButtonAndroid.renderer.material.color = this.buttonUpColor;
		this.buttonDownTimer = 0f;
	}
	/// <summary>
	/// Does nothing before the first jump or while game over is pending. Every fly within
	/// minFlyMagnetDistance that is not already homing starts moving toward the frog.
	/// </summary>
	private void UpdateFlyMagnet()
	{
		if (this.firstJump || this.waitingForGameOver)
		{
			return;
		}
		Vector3 frogPos = this.thePlayerScript.transform.position;
		for (int i = 0; i < this.flyBuffer.Length; i++)
		{
			Vector3 flyPos = this.flyBuffer[i].transform.position;
			if (!this.flyBuffer[i].GeIsMagnet() && Vector3.Distance(flyPos, frogPos) < this.minFlyMagnetDistance)
			{
				this.flyBuffer[i].BeginMagnetToFrog(this.thePlayerScript);
			}
		}
	}
	private void UpdatePopup()
	{
		// Only the first matching button handles a tap, checked in this order: close, buy, shop,
		// menu, OK. Buy tints the buy button, shows the loading screen and starts the sale-frog
		// purchase.
		if (Input.GetMouseButtonDown(0))
		{
			if (Helpers.CheckButtonHits(this.popupButtonOk) || Helpers.CheckButtonHits(this.popupButtonX))
			{
				this.HidePopup();
			}
			else if (Helpers.CheckButtonHits(this.popupButtonBuy))
			{
				this.ColorPopupBuyButton(this.buttonDownColor);
				if (GlobalSettings.soundEnabled)
				{
					this.soundClick.audio.Play();
				}
				this.ShowLoadingScreen();
				this.TryPurchaseOfferedSaleFrog();
			}
			else if (Helpers.CheckButtonHits(this.gameOverShopButton))
			{
				// The shop button removes the banner and stops recording before leaving for scene
				// 3.
				this.OnButtonDown(this.gameOverShopButton, true);
				AdMobAndroid.destroyBanner();
				VideoSharingManager.StopRecording();
				this.ToScene(3);
			}
			else if (Helpers.CheckButtonHits(this.gameOverMenuButton))
			{
				this.OnButtonDown(this.gameOverMenuButton, true);
				this.ToScene(1);
			}
			else if (Helpers.CheckButtonHits(this.gameOverOkButton))
			{
				this.HidePauseMenu();
			}
		}
		// The camera keeps following behind a popup, except in game-over mode.
		if (!this.gameOverMode)
		{
			this.UpdateCamera();
		}
		if (this.showingLoadingScreen && this.showingLoadingScreenTimer.tick)
		{
			this.HideLoadingScreen();
		}
	}
	/// <summary>
	/// Tints the pressed button and sets buttonDown, so Update restores all buttons after
	/// buttonDownDelay.
	/// </summary>
	private void OnButtonDown(Transform theButton, bool clickSound = true)
	{
		theButton.renderer.material.color = this.buttonDownColor;
		this.buttonDown = true;
		if (clickSound && GlobalSettings.soundEnabled)
		{
			this.soundClick.audio.Play();
		}
	}
	private void Update()
	{
		if (!this.initialized)
		{
			return;
		}
		this.thePlayerScript.UpdatePlayer();
		// After the frog hits a fence, the arrival of the cop car hides the frog, plays the car
		// door and counts the hit as deadly.
		if (this.hitFence && !this.hitDeadlyObject)
		{
			if (this.copCarScriptObject.GetCopCarReachedFrog())
			{
				Debug.Log("COP ATTACK HERE 101");
				Helpers.HideItem(this.playerFrog);
				if (GlobalSettings.soundEnabled)
				{
					Debug.Log("PLAYING CAR DOOR HERE");
					this.soundCarDoor.audio.Play();
				}
				this.hitDeadlyObject = true;
			}
		}
		// With no popup open, Escape loads level 1 straight away. With a popup open, it closes the
		// loading screen if one is showing, and otherwise the popup.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (GlobalSettings.soundEnabled)
			{
				this.soundClick.audio.Play();
			}
			if (!this.showingPopup)
			{
				Application.LoadLevel(1);
				return;
			}
			if (this.showingLoadingScreen)
			{
				this.HideLoadingScreen();
			}
			else
			{
				this.HidePopup();
			}
		}
		// While this ad cooldown runs, the rest of the frame is skipped until
		// disableButtonsForAdsDelay has passed.
		if (this.disableButtonsForAds)
		{
			this.disableButtonsForAdsTimer += Time.smoothDeltaTime;
			if (this.disableButtonsForAdsTimer > this.disableButtonsForAdsDelay)
			{
				this.disableButtonsForAdsTimer = 0f;
				this.disableButtonsForAds = false;
			}
			return;
		}
		if (Application.isEditor)
		{
			if (Input.GetKeyDown(KeyCode.B))
			{
				Time.timeScale = 0.2f;
			}
			if (Input.GetKeyDown(KeyCode.B))
			{
				Time.timeScale = 0.2f;
			}
			if (Input.GetKeyDown(KeyCode.Space))
			{
				this.editorPause = !this.editorPause;
				if (this.editorPause)
				{
					Time.timeScale = 0f;
				}
				else
				{
					Time.timeScale = 1f;
				}
			}
			// Editor pause lets the first frame through so the scene draws once before play
			// freezes.
			if (this.editorPause && this.firstFrameDrawn)
			{
				return;
			}
		}
		if (this.buttonDown)
		{
			this.buttonDownTimer += Time.smoothDeltaTime;
			if (this.buttonDownTimer >= this.buttonDownDelay)
			{
				this.buttonDown = false;
				this.buttonDownTimer = 0f;
				this.ButtonUpAllButtons();
			}
		}
		// An open popup handles its own input and then blocks the game loop, apart from the very
		// first frame.
		if (this.showingPopup)
		{
			this.UpdatePopup();
			if (this.firstFrameDrawn)
			{
				return;
			}
		}
		if (this.showingGiftCollection)
		{
			this.UpdateGiftCollection();
		}
		if (this.tipVisible)
		{
			this.UpdateTip();
		}
		// The pressed record button stays visible for recordButtonDownDelay. It is timed with
		// Time.deltaTime, so time scale affects it.
		if (this.startedRecordMode)
		{
			this.recordButtonDownTimer += Time.deltaTime;
			if (this.recordButtonDownTimer >= recordButtonDownDelay)
			{
				this.recordButtonDownTimer = 0f;
				Helpers.HideItem(this.recordButtonDown);
				this.startedRecordMode = false;
			}
		}
		// Inside a building only the interior is updated. Outside, every enemy and hazard type is
		// updated.
		if (this.insideBuilding)
		{
			this.UpdateInsideBuilding();
		}
		else
		{
			this.UpdateCrocs();
			this.UpdateChoppers();
			this.UpdateCats();
			this.UpdateParkSharks();
			this.UpdateSteam();
			this.UpdateSteamPipes();
			this.UpdateSnakes();
			this.UpdateCrabs();
			this.UpdateSpiders();
			this.UpdateSquids();
		}
		if (this.copCarScriptObject.HasUnderwaterAttacked() && GlobalSettings.soundEnabled)
		{
			this.soundSharkCrunch.audio.Play();
		}
		if (this.mysteryUfoFrames != null && this.mysteryUfoFrames.shown)
		{
			this.UpdateMysteryUfo();
		}
		// On the first game-over frame the HUD is hidden, the frog's screen position is recorded
		// and the screenshot coroutine starts. Movement continues only after a deadly hit. After
		// restartDelay, ShowGameOver clears waitingForGameOver, which ends this branch.
		if (this.waitingForGameOver)
		{
			if (!this.takenGameOverScreenshot)
			{
				Helpers.HideItem(this.pauseButton);
				Helpers.HideItem(this.miniLetters[0].transform);
				Helpers.HideItem(this.miniLetters[1].transform);
				Helpers.HideItem(this.miniLetters[2].transform);
				Helpers.HideItem(this.miniLetters[3].transform);
				Helpers.HideItem(this.miniLetters[4].transform);
				Helpers.HideItem(this.gemIcon);
				Helpers.HideItem(this.gemIconSmall);
				if (this.duplicateGemIconSmallParent != null)
				{
					Helpers.HideItem(this.duplicateGemIconSmallParent);
				}
				this.frogDeathScreenPos = this.mainCamera.WorldToScreenPoint(this.playerFrog.transform.position);
				this.StartCoroutine("QuickCaptureScreen");
				this.takenGameOverScreenshot = true;
			}
			if (this.hitDeadlyObject)
			{
				this.UpdateMovement();
			}
			this.restartTimer += Time.smoothDeltaTime;
			if (this.restartTimer > this.restartDelay)
			{
				this.ShowGameOver();
			}
			return;
		}
		else
		{
			if (this.gameOverMode)
			{
				this.UpdateGameOver();
				return;
			}
			// A tap goes to the first match: pause button, record button, mystery-frog trigger,
			// and then a swim kick in lake water or a jump.
			if (Input.GetMouseButtonDown(0))
			{
				if (Helpers.CheckButtonHit(this.pauseButton))
				{
					this.OnButtonDown(this.pauseButton, true);
					if (GlobalSettings.soundEnabled)
					{
						this.soundClick.audio.Play();
					}
					this.ShowPauseMenu();
					return;
				}
				if (Helpers.CheckButtonHit(this.recordButtonUp))
				{
					Helpers.HideItem(this.recordButtonUp);
					Helpers.ShowItem(this.recordButtonDown);
					if (GlobalSettings.GetSoundEnabled())
					{
						this.soundClick.audio.Play();
					}
					this.startedRecordMode = true;
					this.recordedVideo = true;
					VideoSharingManager.StartRecording();
					return;
				}
				// A mystery trigger that was hit yields its frog number. The skinny number hides
				// its trigger, the party number calls StopTheParty, and any other number logs an
				// error before the popup opens.
				int frogNumber;
				if (Helpers.GetButtonHits<int>(this.mysteryFrogTriggers, out frogNumber))
				{
					if (frogNumber != skinnyNumber)
					{
						if (frogNumber != partyNumber)
						{
							Debug.LogError(string.Format("GMPL: ERROR: hit unexpected mystery frog trigger number {0}, which has not yet been coded for", frogNumber));
						}
						else
						{
							this.StopTheParty();
						}
					}
					else
					{
						Helpers.HideItem(this.mysterySkinnyTrigger);
					}
					if (GlobalSettings.soundEnabled)
					{
						this.soundDropDownPipe.audio.Play();
					}
					this.ShowPopup(Popup.Mystery, frogNumber);
					return;
				}
				if (this.playerInLakeWater)
				{
					this.SwimKick();
				}
				else
				{
					this.Jump();
				}
			}
			// Once the tutorial triggers, everything below is frozen until a tap. That tap hides
			// the tutorial frames, resumes the music and starts the counter that later removes the
			// extra parachute delay.
			this.HandleParachuteTutorial();
			if (this.forceParachuteTutorialMode)
			{
				this.AnimateParachuteTutorialTip();
				if (Input.GetMouseButtonDown(0))
				{
					Helpers.HideItem(this.parachuteTutorialFrame1);
					Helpers.HideItem(this.parachuteTutorialFrame2);
					this.forceParachuteTutorialMode = false;
					this.startParachuteDelayCounter = true;
					if (GlobalSettings.musicEnabled && !this.soundMusic.audio.isPlaying)
					{
						this.soundMusic.audio.Play();
					}
				}
				return;
			}
			if (this.startParachuteDelayCounter)
			{
				this.turnOffParachuteExtraDelayCounter += Time.smoothDeltaTime;
				// With chuteDelay of 0.3 and the tutorial's extra 0.5, the extra delay is cleared
				// after 0.8 seconds.
				if (this.turnOffParachuteExtraDelayCounter >= chuteDelay + this.tutorialParachuteExtraDelay)
				{
					this.startParachuteDelayCounter = false;
					this.tutorialParachuteExtraDelay = 0f;
				}
			}
			if (this.lakePipeExitMode)
			{
				this.UpdateLakePipeExit();
			}
			else
			{
				this.UpdateMovement();
			}
			this.CheckCollisions();
			this.UpdateBoosts();
			if (!this.insideBuilding)
			{
				this.UpdateBackground();
			}
			if (this.CheckReadyToCreateNewTerrain() && !this.insideBuilding)
			{
				this.CreateNextTerrainSections();
			}
			// The parachute stays open for at least chuteDelay plus any tutorial delay. After
			// that, it closes on the first frame the touch is no longer held.
			if (this.chuteOpen)
			{
				if (this.chuteTimerElapsed)
				{
					if (!Input.GetMouseButton(0))
					{
						this.OnChuteClose();
					}
				}
				else
				{
					this.chuteTimer += Time.smoothDeltaTime;
					if (this.chuteTimer > chuteDelay + this.tutorialParachuteExtraDelay)
					{
						this.chuteTimerElapsed = true;
					}
				}
				// In flappy mode, once the parachute has finished opening, the flap and parachute
				// frames alternate every flapTime. The flap sound plays once per flap phase unless
				// the frog is catching something.
				if (this.instantFlapping || this.chuteTimerElapsed)
				{
					if (this.playerNotInLakeWater)
					{
						if (this.chuteOpen && this.flappyMode)
						{
							if (this.thePlayerScript.isNotStartingToParachute)
							{
								this.flappyTimer += Time.smoothDeltaTime;
								if (this.flappyTimer >= this.flapTime)
								{
									this.flappyTimer = 0f;
									this.flapOn = !this.flapOn;
									this.flapSoundPlayed = false;
								}
								if (this.flapOn)
								{
									if (this.hasFlapFrame)
									{
										this.thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_FLAP);
									}
									else
									{
										this.thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_JUMP);
									}
									if (!this.flapSoundPlayed && this.thePlayerScript.isNotCatching)
									{
										this.thePlayerScript.PlaySound(PlayerScript.PlayerAnimation.FRAME_FLAP);
										this.flapSoundPlayed = true;
									}
								}
								else
								{
									this.thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_PARACHUTE);
								}
							}
						}
						else
						{
							// Outside flappy mode, the frame after the parachute is the jump
							// frame, the sitting frame or the parachute frame, chosen by the two
							// AfterFlap flags in that order.
							if (this.flappyMode)
							{
								this.thePlayerScript.StopSound(PlayerScript.PlayerAnimation.FRAME_FLAP);
							}
							if (this.jumpingFrameAfterFlap)
							{
								this.thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_JUMP);
							}
							else if (this.sittingFrameAfterFlap)
							{
								this.thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_NORMAL);
							}
							else
							{
								this.thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_PARACHUTE);
							}
						}
					}
				}
			}
			this.UpdatePlatforms();
			this.UpdateCamera();
			if (this.flyMagnetMode)
			{
				this.UpdateFlyMagnet();
			}
			this.UpdateCopCar();
			// firstFrameDrawn releases the editor-pause and popup early returns above from the
			// next frame on.
			if (!this.firstFrameDrawn)
			{
				this.firstFrameDrawn = true;
			}
			return;
		}
	}
	/// <summary>
	/// Fires once per game while the frog is airborne. It triggers when the score is 1 and vertical
	/// speed has fallen to 70% of jumpForce or lower, so with jumpForce 10 it fires at y ≤ 7. It
	/// opens the chopper popup, adds a 0.5 second parachute delay, shows the first tutorial frame
	/// and pauses the music.
	/// </summary>
	private void HandleParachuteTutorial()
	{
		if (this.hasShownParachuteTutorial)
		{
			return;
		}
		if (!this.jumping)
		{
			return;
		}
		if (currentScore == 1 && this.moveVelocity.y <= jumpForce * 0.7)
		{
			this.ShowPopup(Popup.Chopper);
			GlobalSettings.DisableParachuteTutorial();
			this.tutorialParachuteExtraDelay = 0.5f;
			this.hasShownParachuteTutorial = true;
			this.forceParachuteTutorialMode = true;
			Helpers.ShowItem(this.parachuteTutorialFrame1);
			if (this.soundMusic.audio.isPlaying)
			{
				this.soundMusic.audio.Pause();
			}
		}
	}
	/// <summary>
	/// Swaps between the two tutorial frames each time parachuteAnimationDelay passes. Both frames
	/// are hidden before one is shown, so only one is ever visible.
	/// </summary>
	private void AnimateParachuteTutorialTip()
	{
		this.parachuteAnimationDelayCounter += Time.smoothDeltaTime;
		if (this.parachuteAnimationDelayCounter > this.parachuteAnimationDelay)
		{
			this.animateParachuteToggle = !this.animateParachuteToggle;
			this.parachuteAnimationDelayCounter = 0f;
			Helpers.HideItem(this.parachuteTutorialFrame1);
			Helpers.HideItem(this.parachuteTutorialFrame2);
			if (this.animateParachuteToggle)
			{
				Helpers.ShowItem(this.parachuteTutorialFrame2);
			}
			else
			{
				Helpers.ShowItem(this.parachuteTutorialFrame1);
			}
		}
	}
}
