/*
 * Builds the pools of enemy, pickup and scenery clones that the game reuses, and runs several
 * per-frame helpers for the same scene: cop-car pacing, the UFO, the game-over screen, and the
 * parachute that switches gravity. Each Init method fills a preset array by cloning a master
 * object 9999 units to the left of it, so the clones stay out of view until used. The matching Add
 * methods then recycle those arrays round-robin through a counter per pool, so Init must run
 * before any Add call. On the game-over screen, a click first sets clickedShare; on a later frame
 * with no click, once finishedCapture is set, the captured screen is blended with an overlay,
 * saved as a PNG and handed to the native share intent.
 */
using System.IO;

using UnityEngine;

public partial class GamePlay : MonoBehaviour {

	private void CreateMiniLettersForCurrentWord()
	{		
		// The master is shown while it is cloned and hidden afterwards, so each clone is copied
		// from its shown state while the template itself stays out of sight.
		Helpers.ShowItem(miniLetterMaster.transform);
		
		int wordLen = currentWordArray.Length;
		// The array is rebuilt on every call, with one clone per character of the current word.
		miniLetters = new Letter[wordLen];
		
		float spacing = 0.5f;
		for(int i = 0; i < wordLen; i ++)
		{
			miniLetters[i] = (Letter)Instantiate(miniLetterMaster);
			// Parenting to the camera keeps the mini letters fixed on screen while the view
			// scrolls.
			miniLetters[i].transform.parent = mainCamera.transform;
			miniLetters[i].InitLetter(new Vector3(0,0,0), currentWordArray[i], false);
			// Letters sit in a row 0.5 units apart, starting at the master's local position; for
			// example, the third letter (i = 2) sits 1.0 to the right of the master.
			miniLetters[i].transform.localPosition = new Vector3(miniLetterMaster.transform.localPosition.x + (spacing * i),
																miniLetterMaster.transform.localPosition.y,
																miniLetterMaster.transform.localPosition.z);
		}
		
		Helpers.HideItem(miniLetterMaster.transform);
	}
	
	private void UpdateCopCar()
	{
		// The cop attack check runs before every early return, so it still runs while the car is
		// paused or the game is ending.
		CheckForCopAttack();
		
		if(copCarDisabled)
		{
			copCarScriptObject.SetCopCarSpeed(CopCar.CopCarSpeed.SPEED_PAUSED);
			return;
		}
				
		if(waitingForGameOver)
		{
			return;
		}
		
		if(hitDeadlyObject)
		{
			return;
		}
		
		// The gap is the player's x minus the car's x, and the tests run from largest to smallest.
		// A gap of 9 gives fast and 7 gives medium. A gap of 5 gives slow once the score is past
		// the medium-difficulty score, and slowest before that.
		if(playerFrog.transform.position.x - copCarScriptObject.transform.position.x > 8)
		{
			copCarScriptObject.SetCopCarSpeed(CopCar.CopCarSpeed.SPEED_FAST);
		}
		else
		if(playerFrog.transform.position.x - copCarScriptObject.transform.position.x > 6)
		{
			copCarScriptObject.SetCopCarSpeed(CopCar.CopCarSpeed.SPEED_MED);
		}
		else if(currentScore > GlobalSettings.mediumDifficultyScore)
		{	
			copCarScriptObject.SetCopCarSpeed(CopCar.CopCarSpeed.SPEED_SLOW);			
		}
		else
		{	
			copCarScriptObject.SetCopCarSpeed(CopCar.CopCarSpeed.SPEED_SLOWEST);			
		}
	}
	
	private void UpdateMysteryUfo()
	{
	
		// The frame timer decides how often the UFO animation moves to its next frame; the
		// sideways move below runs on every frame.
		if(mysteryUfoFrameTimer.tick)
		{
			mysteryUfoFrames.ShowNext();
		}
		
		HelpUnity.SpeedX(mysteryUfoGroupTrigger, mysteryUfoMoveSpeed, true);
		
		// The UFO is hidden only after it has moved behind the player and its shown timer has
		// ticked.
		if(mysteryUfoGroupTrigger.position.x < playerPosition.x &&
			mysteryUfoShownTimer.tick)
		{
			mysteryUfoFrames.Hide();
		}
	}

	
	private void UpdateGameOver() {
		// Buttons are tested in a fixed order and the first hit wins, so one click triggers at
		// most one action.
		FlickerNotificationButtonsAfterDelay();
		
		if(Input.GetMouseButtonDown(0))
		{
			if(Helpers.CheckButtonHits(gameOverShareSnapButton))
			{
				OnButtonDown(gameOverShareSnapButton);
				// Only a flag is set here; the actual share runs in the branch below, on a later
				// frame once the capture has finished.
				clickedShare = true;
			}
			else
			if(Helpers.CheckButtonHits(gameOverShareVidButton))
			{	
				OnButtonDown(gameOverShareVidButton, false);
				VideoSharingManager.ShareRecording();
			}
			else
			if(Helpers.CheckButtonHits(gameOverShopButton))
			{
				OnButtonDown(gameOverShopButton);
				// The banner is removed and recording stopped before the scene is left, as they
				// are before every scene change on this screen except the menu.
				AdMobAndroid.destroyBanner();
				VideoSharingManager.StopRecording();
				ToScene(3);
			}
			else 
			if(Helpers.CheckButtonHits(freeGiftButtonFrame1) ||
			   Helpers.CheckButtonHits(freeGiftButtonFrame2))
			{
				
				if(GlobalSettings.soundEnabled)
				{
					soundClick.audio.Play();
				}
				
				AdMobAndroid.destroyBanner();
				VideoSharingManager.StopRecording();
				ToScene(4);
			}
			else if(Helpers.CheckButtonHit(earnFliesForAdButtonFrame1) ||
					Helpers.CheckButtonHit(earnFliesForAdButtonFrame2))
			{
				if(GlobalSettings.soundEnabled)
				{
					soundClick.audio.Play();
				}			
				
				VideoRewardsManager.ShowVideoForReward(this.RewardForWatchingVideo);
			}
			else 
			if( Helpers.CheckButtonHits(rateAppButtonFrame1) ||
			   Helpers.CheckButtonHits(rateAppButtonFrame2))
			{
				if(GlobalSettings.soundEnabled)
				{
					soundClick.audio.Play();
				}
				
				// The offer is turned off before the link opens, and both button frames are
				// hidden, so the rate prompt is not offered again.
				GlobalSettings.DisableRateAppInGameOffer();
				Application.OpenURL(GlobalSettings.shareMessageLink);
				Helpers.HideItem(rateAppButtonFrame1);
				Helpers.HideItem(rateAppButtonFrame2);
				
				notificationRateAppButtonShown = false;
			}
			else if(Helpers.CheckButtonHits(gameOverMenuButton))
			{
				OnButtonDown(gameOverMenuButton);
				ToScene(1);
			}
			else if(Helpers.CheckButtonHits(gameOverLeaderboardButtonAndroid))
			{
				Debug.Log("HITTING ANDROID LEADERBOARD BUTTON HERE");
				OnButtonDown(gameOverLeaderboardButtonAndroid);
				// When the player is not signed in, this press only starts sign-in; a second press
				// is needed to open the leaderboard.
				if(PlayGameServices.isSignedIn())
				{
					PlayGameServices.showLeaderboard(GlobalSettings.leaderboardID);
				}
				else
				{
					PlayGameServices.authenticate();
				}
			}
			else
			if(Helpers.CheckButtonHits(gameOverOkButton))
			{
				OnButtonDown(gameOverOkButton);
				AdMobAndroid.destroyBanner();
				// Scene 3 is loaded only once the games-played count reaches the threshold, and
				// only if the player has neither been redirected before nor visited the shop;
				// otherwise scene 2 loads.
				if(GlobalSettings.GetNumberOfGamesPlayed() >= GlobalSettings.gamesBeforeRedirectToShop)
				{
					if(!GlobalSettings.HasRedirectedToShopFromIngame() &&
	   					!GlobalSettings.AlreadyVisitedShopFirstTime())
					{
						// The flag is set before loading, so later OK presses go straight to scene
						// 2.
						GlobalSettings.SetHasRedirectedToShopFromIngame();
						ToScene(3);
					}
					else
					{
						Debug.Log("Loading ingame here 2");
						ToScene(2);
					}
				}
				else
				{
					Debug.Log("Loading ingame here 1");
					ToScene(2);
				}
				
			}
		}
		else
		if(finishedCapture &&
			clickedShare)
		{	
			Debug.Log("FINISHED CAPTURE");
			bestScoreTextMesh.text = "IN ERE CAPPY";
			
			//convert to byte file
			try
			{
				string shareMessage = "OMG! I just scored "+currentScore+" points on #hoppyfrog2 -> " + GlobalSettings.shareMessageTwitterLink + " Beat that!";
				// The flag is cleared before any image work, so if a step below throws, the share
				// is not retried on every frame.
				clickedShare = false;
				
				string overlayResourceName = "HOPPY_CITY_OVERLAY";
				// Screens up to 960 pixels high use the small overlay. For example, a 960-high
				// screen gets the small one and an 1136-high screen the normal one.
				if(Screen.height <= 960)
				{
					overlayResourceName = "HOPPY_CITY_OVERLAY_SMALL";
				}
					
				Texture2D overlayTexture = (Texture2D)Resources.Load(overlayResourceName, typeof(Texture2D));
				Texture2D blendedTexture = CombineTextures(texCaptureScreen, overlayTexture);
				
				byte[] bytesTex = blendedTexture.EncodeToPNG();
				
				// The PNG bytes already hold the image, so the blended texture can be destroyed
				// straight after encoding.
				Destroy(blendedTexture);
				
				if(bytesTex != null && 
					bytesTex.Length > 0)
				{
					// The file name is fixed, so each share overwrites the previous image.
					string tempSaveImageToFileLocation = Path.Combine(Application.persistentDataPath, "GameOverShareImage.png");
	
					File.WriteAllBytes(tempSaveImageToFileLocation, bytesTex);
				
					if(File.Exists(tempSaveImageToFileLocation))
					{				
						EtceteraAndroid.shareWithNativeShareIntent(shareMessage, "Hoppy Frog 2 best score!", "Share", tempSaveImageToFileLocation);
					}
				}
			}
			catch(UnityException uException)
			{
				// A UnityException shows an alert with its message; any other exception ends the
				// share without a message.
				EtceteraAndroid.showAlert("OOPS", "Something went wrong! " + uException.Message, "OK");
			}
			catch(System.Exception)
			{
			}
		}
	}
	
	private Texture2D CropTextureToNew(int cropWidth, int cropHeight, int centerXPos, int centerYPos, Texture2D originalTexture)
	{
		// The crop rectangle starts half its size before the centre and is clamped to 0. For
		// example, a width of 200 centred at 50 starts at -50, which becomes 0.
		int startX = centerXPos - cropWidth/2;
		int startY = centerYPos - cropHeight/2;

		if(startX < 0)
		{
			startX = 0;
		}
		
		if(startY < 0)
		{
			startY = 0;
		}
		
		try
		{
			// A rectangle that would run past the screen edge is moved back inside it. For
			// example, a 640-wide screen, a width of 200 and a start of 500 give 700 > 640, so the
			// start becomes 439.
			if(startY + cropHeight > Screen.height)
			{
				startY = Screen.height - cropHeight - 1;
			}
			
			if(startX + cropWidth > Screen.width)
			{
				startX = Screen.width - cropWidth - 1;
			}
		}
		catch(System.Exception)
		{
		}
		
		// Pixels are copied from the captured screen texture into a new ARGB32 texture without
		// mipmaps; Apply uploads them before the texture is returned.
		Color[] pixels = texCaptureScreen.GetPixels(startX, 
												 startY, 
												 cropWidth, 
												 cropHeight);
		
		Texture2D destTex = new Texture2D(cropWidth, cropHeight, TextureFormat.ARGB32, false);
		destTex.SetPixels(pixels);
		destTex.Apply();		
		return destTex;
	}
	
	
	private Texture2D CombineTextures(Texture2D background, Texture2D overlay)
	{
		Texture2D newTex = new Texture2D(background.width, background.height, TextureFormat.ARGB32, false);
				
		float cornerSpacing = 20;
		 
		// Texture y runs upward from the bottom, so this puts the overlay's top edge 20 pixels
		// below the background's top edge. For example, a 960-high background and a 100-high
		// overlay give a start row of 840.
		int middleYPos = background.height - overlay.height - (int)cornerSpacing;
		
		Vector2 startPos = new Vector2(cornerSpacing, middleYPos);
				
		// The whole background is copied first, so pixels outside the overlay area keep their
		// original colours.
		newTex.SetPixels(background.GetPixels());
		
		for(int y = 0; y < overlay.height; y ++)
		{
			for(int x = 0; x < overlay.width; x ++)
			{
				// Each pixel is blended by the overlay's alpha, overlay times a plus background
				// times (1 - a): at a = 1 the overlay replaces the background, and at a = 0 the
				// background is unchanged.
				Color overlayColor = overlay.GetPixel(x, y) * overlay.GetPixel(x, y).a;
				
				Color backColor = 
					newTex.GetPixel((int)(x + startPos.x), 
									(int)(y + startPos.y)) * (1f - overlay.GetPixel(x, y).a);
				
				newTex.SetPixel((int)(x + startPos.x), 
								(int)(y + startPos.y), 
								(backColor) + overlayColor);
			}
		}
		
		newTex.Apply();
		return newTex;
	}

	
	void OnChuteOpen()
	{
		// After a deadly hit, the chute press is ignored completely, including the count and the
		// gravity change.
		if(hitDeadlyObject)
		{
			return;
		}
		
		activatedParachuteCount ++;
		bool opening = false;
		
		// In flappy mode every press restarts the flap and counts as opening. Otherwise the chute
		// opens only if it was closed, or if the player is back on the normal frame.
		if(flappyMode)
		{
			flapOn = flapOnStart;
			firstFlap = true;
			flappyTimer = 0;
			opening = true;
		}
		else
		if(!chuteOpen)
		{
			opening = true;
		}
		else if(thePlayerScript.GetFrame() == PlayerScript.PlayerAnimation.FRAME_NORMAL)
		{
			opening = true;
		}
		
		if(opening)
		{
			if(hasParachuteStartFrame)
			{
				thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_PARASTART);
				if(flappyMode)
				{
					thePlayerScript.PlaySound(PlayerScript.PlayerAnimation.FRAME_FLAP);	
				}
			}
			else
			{
				thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_PARACHUTE);
			}
		}
		
		// The timer reset and the chute gravity apply on every accepted press, whether or not the
		// frame changed, so holding or repeating the press keeps the chute open.
		chuteTimer = 0;
		chuteOpen = true;
		gravityForce = chuteGravityForce;
	}
	
	void OnChuteClose()
	{
		chuteTimer = 0;
		chuteTimerElapsed = false;
		chuteOpen = false;
		
		// After a deadly hit, closing the chute shows the current death frame instead of the
		// normal one.
		if(hitDeadlyObject)
		{
           	thePlayerScript.SetFrame(currentDeathFrame);	
			
		}
		else
		{
			thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_NORMAL);
			
			if(flappyMode)
			{
				thePlayerScript.StopSound(PlayerScript.PlayerAnimation.FRAME_FLAP);	
			}
		}
		
		// Closing always restores the default gravity, undoing the chute gravity set in
		// OnChuteOpen.
		gravityForce = defaultGravityForce;
	}
	
	
	
	bool CheckReadyToCreateNewTerrain() {
		//when player is x distance away from first ground slice, create new ground slice
		if(playerFrog.position.x - firstGroundSlice.position.x > offscreenScrollBuffer) {
			return true;
		}
		
		return false;
	}
	
	void InitChoppers()
	{		
		Vector3 origChopperPos = chopperMaster.transform.position;
										
		// The buffer length is set elsewhere; this loop only fills each slot, with a clone parked
		// 9999 units left of the master.
		for(int i = 0; i < chopperBuffer.Length; i ++)
		{
			chopperBuffer[i] = (Chopper)Instantiate(chopperMaster, new Vector3(origChopperPos.x-9999, origChopperPos.y, origChopperPos.z), chopperMaster.transform.rotation);
		}
	}
	void InitSteam()
	{
		//create a set of steams
		Vector3 origSteamPos = steamMaster.transform.position;
										
		for(int i = 0; i < steamBuffer.Length; i ++)
		{
			steamBuffer[i] = (Steam)Instantiate(steamMaster, new Vector3(origSteamPos.x-9999, origSteamPos.y, origSteamPos.z), steamMaster.transform.rotation);
			// IDs run S0, S1 and so on, in buffer order; the pipes below get P0, P1 and so on the
			// same way.
			steamBuffer[i].steamID = "S" + i;
		}
		
		//create a set of pipes
		Vector3 origPipePos = steamPipeMaster.transform.position;
										
		for(int i = 0; i < steamPipeBuffer.Length; i ++)
		{
			steamPipeBuffer[i] = (SteamPipe)Instantiate(steamPipeMaster, new Vector3(origPipePos.x-9999, origPipePos.y, origPipePos.z), steamPipeMaster.transform.rotation);
			steamPipeBuffer[i].pipeID = "P" + i;
		}
	}
	void InitBoosts()
	{
		Vector3 origBoostPos = boostMaster.transform.position;
										
		for(int i = 0; i < boostBuffer.Length; i ++)
		{
			boostBuffer[i] = (Boost)Instantiate(boostMaster, new Vector3(origBoostPos.x-9999, origBoostPos.y, origBoostPos.z), boostMaster.transform.rotation);
		}
	}
	void InitFires()
	{
		Vector3 origFirePos = fireMaster.transform.position;
										
		for(int i = 0; i < fireBuffer.Length; i ++)
		{
			fireBuffer[i] = (Fire)Instantiate(fireMaster, new Vector3(origFirePos.x-9999, origFirePos.y, origFirePos.z), fireMaster.transform.rotation);
		}
	}
	void InitParkSharks()
	{
		Vector3 origSharkPos = parkSharkMaster.transform.position;
										
		for(int i = 0; i < parkSharkBuffer.Length; i ++)
		{
			parkSharkBuffer[i] = (ParkShark)Instantiate(parkSharkMaster, new Vector3(origSharkPos.x-9999, origSharkPos.y, origSharkPos.z), parkSharkMaster.transform.rotation);
		}
	}
	void InitCrocs()
	{
		Vector3 origCrocPos = crocMaster.transform.position;
										
		for(int i = 0; i < crocBuffer.Length; i ++)
		{
			crocBuffer[i] = (Croc)Instantiate(crocMaster, new Vector3(origCrocPos.x-9999, origCrocPos.y, origCrocPos.z), crocMaster.transform.rotation);
		}
	}
	void InitCats()
	{
		Vector3 origCatPos = catMaster.transform.position;
										
		for(int i = 0; i < catBuffer.Length; i ++)
		{
			catBuffer[i] = (Cat)Instantiate(catMaster, new Vector3(origCatPos.x-9999, origCatPos.y, origCatPos.z), catMaster.transform.rotation);
		}
	}
	void InitSpiders()
	{
		Vector3 origSpiderPos = spiderMaster.transform.position;
										
		for(int i = 0; i < spiderBuffer.Length; i ++)
		{
			spiderBuffer[i] = (Spider)Instantiate(spiderMaster, new Vector3(origSpiderPos.x-9999, origSpiderPos.y, origSpiderPos.z), spiderMaster.transform.rotation);
		}
	}
	void InitSquids()
	{
		Vector3 origSquidPos = squidMaster.transform.position;
										
		for(int i = 0; i < squidBuffer.Length; i ++)
		{
			squidBuffer[i] = (Squid)Instantiate(squidMaster, new Vector3(origSquidPos.x-9999, origSquidPos.y, origSquidPos.z), squidMaster.transform.rotation);
		}
	}
	void InitLetters()
	{
		Vector3 origLetterPos = letterMaster.transform.position;
										
		for(int i = 0; i < letterBuffer.Length; i ++)
		{
			letterBuffer[i] = (Letter)Instantiate(letterMaster, new Vector3(origLetterPos.x-9999, origLetterPos.y, origLetterPos.z), letterMaster.transform.rotation);
		}
	}
	void InitSnakes()
	{
		Vector3 origSnakePos = snakeMaster.transform.position;
										
		for(int i = 0; i < snakeBuffer.Length; i ++)
		{
			snakeBuffer[i] = (Snake)Instantiate(snakeMaster, new Vector3(origSnakePos.x-9999, origSnakePos.y, origSnakePos.z), snakeMaster.transform.rotation);
		}
	}
	void InitCrabs()
	{
		Vector3 origCrabPos = crabMaster.transform.position;
										
		for(int i = 0; i < crabBuffer.Length; i ++)
		{
			crabBuffer[i] = (Crab)Instantiate(crabMaster, new Vector3(origCrabPos.x-9999, origCrabPos.y, origCrabPos.z), crabMaster.transform.rotation);
		}
	}
	void InitFlies()
	{
		Vector3 origFlyPos = flyMaster.transform.position;
										
		for(int i = 0; i < flyBuffer.Length; i ++)
		{
			flyBuffer[i] = (Fly)Instantiate(flyMaster, new Vector3(origFlyPos.x-9999, origFlyPos.y, origFlyPos.z), flyMaster.transform.rotation);
		}
	}
	void InitRafters()
	{
		Vector3 origRafterPos = rafterMaster.transform.position;
										
		for(int i = 0; i < rafterPool.Length; i ++)
		{
			rafterPool[i] = (Rafter)Instantiate(rafterMaster, new Vector3(origRafterPos.x-9999, origRafterPos.y, origRafterPos.z), rafterMaster.transform.rotation);
		}
	}
	
	void InitGround()
	{
		Vector3 origPos = groundCityFenceMaster.transform.position;
										
		// Ground slices are plain Transforms, unlike the other pools, which clone Ground
		// components.
		for(int i = 0; i < groundSliceBuffer.Length; i ++)
		{
			groundSliceBuffer[i] = (Transform)Instantiate(groundCityFenceMaster, new Vector3(origPos.x-9999, origPos.y, origPos.z), groundCityFenceMaster.transform.rotation);
		}
	}
	void InitShortBuildings()
	{
		//create buffer of ground slices
		Vector3 origPos = shortBuildingSliceMaster.transform.position;
										
		for(int i = 0; i < shortBuildingPool.Length; i ++)
		{
			shortBuildingPool[i] = (Ground)Instantiate(shortBuildingSliceMaster, new Vector3(origPos.x-9999, origPos.y, origPos.z), shortBuildingSliceMaster.transform.rotation);
		}
		
		//create buffer of ground slices
		origPos = shortBuildingSliceMasterLHS.transform.position;
										
		for(int i = 0; i < shortBuildingPoolLHS.Length; i ++)
		{
			shortBuildingPoolLHS[i] = (Ground)Instantiate(shortBuildingSliceMasterLHS, new Vector3(origPos.x-9999, origPos.y, origPos.z), shortBuildingSliceMasterLHS.transform.rotation);
		}
		
		//create buffer of ground slices
		origPos = shortBuildingSliceMasterRHS.transform.position;
										
		for(int i = 0; i < shortBuildingPoolRHS.Length; i ++)
		{
			shortBuildingPoolRHS[i] = (Ground)Instantiate(shortBuildingSliceMasterRHS, new Vector3(origPos.x-9999, origPos.y, origPos.z), shortBuildingSliceMasterRHS.transform.rotation);
		}
	}
	
	void InitBuildings()
	{
		//create buffer of ground slices
		Vector3 origPos = groundBuildingSliceMaster.transform.position;
										
		for(int i = 0; i < groundPool.Length; i ++)
		{
			groundPool[i] = (Ground)Instantiate(groundBuildingSliceMaster, new Vector3(origPos.x-9999, origPos.y, origPos.z), groundBuildingSliceMaster.transform.rotation);
		}
		
		//create buffer of ground slices
		origPos = groundBuildingSliceMasterLHS.transform.position;
										
		for(int i = 0; i < groundPoolLHS.Length; i ++)
		{
			groundPoolLHS[i] = (Ground)Instantiate(groundBuildingSliceMasterLHS, new Vector3(origPos.x, origPos.y, origPos.z), groundBuildingSliceMasterLHS.transform.rotation);
		}
		
		//create buffer of ground slices
		origPos = groundBuildingSliceMasterRHS.transform.position;
										
		for(int i = 0; i < groundPoolRHS.Length; i ++)
		{
			groundPoolRHS[i] = (Ground)Instantiate(groundBuildingSliceMasterRHS, new Vector3(origPos.x, origPos.y, origPos.z), groundBuildingSliceMasterRHS.transform.rotation);
		}
	}
	
	void InitParkGround()
	{
		//create buffer of ground slices
		Vector3 origPos = parkGroundSliceMaster.transform.position;
										
		for(int i = 0; i < parkGroundPool.Length; i ++)
		{
			parkGroundPool[i] = (Ground)Instantiate(parkGroundSliceMaster, new Vector3(origPos.x-9999, origPos.y, origPos.z), parkGroundSliceMaster.transform.rotation);
		}
		
		//create buffer of ground slices
		origPos = parkGroundSliceMasterLHS.transform.position;
										
		for(int i = 0; i < parkGroundPoolLHS.Length; i ++)
		{
			parkGroundPoolLHS[i] = (Ground)Instantiate(parkGroundSliceMasterLHS, new Vector3(origPos.x, origPos.y, origPos.z), parkGroundSliceMasterLHS.transform.rotation);
		}
		
		//create buffer of ground slices
		origPos = parkGroundSliceMasterRHS.transform.position;
										
		for(int i = 0; i < parkGroundPoolRHS.Length; i ++)
		{
			parkGroundPoolRHS[i] = (Ground)Instantiate(parkGroundSliceMasterRHS, new Vector3(origPos.x, origPos.y, origPos.z), parkGroundSliceMasterRHS.transform.rotation);
		}
	}
	
	
	void InitLakeGround()
	{
		//create buffer of ground slices
		Vector3 origPos = lakeGroundSliceMaster.transform.position;
										
		for(int i = 0; i < lakeGroundPool.Length; i ++)
		{
			lakeGroundPool[i] = (Ground)Instantiate(lakeGroundSliceMaster, new Vector3(origPos.x-9999, origPos.y, origPos.z), lakeGroundSliceMaster.transform.rotation);
		}
		
		//create buffer of ground slices
		origPos = lakeGroundSliceMasterLHS.transform.position;
										
		for(int i = 0; i < lakeGroundPoolLHS.Length; i ++)
		{
			lakeGroundPoolLHS[i] = (Ground)Instantiate(lakeGroundSliceMasterLHS, new Vector3(origPos.x, origPos.y, origPos.z), lakeGroundSliceMasterLHS.transform.rotation);
		}
		
		//create buffer of ground slices
		origPos = lakeGroundSliceMasterRHS.transform.position;
										
		for(int i = 0; i < lakeGroundPoolRHS.Length; i ++)
		{
			lakeGroundPoolRHS[i] = (Ground)Instantiate(lakeGroundSliceMasterRHS, new Vector3(origPos.x, origPos.y, origPos.z), lakeGroundSliceMasterRHS.transform.rotation);
		}
	}
	
	void AddEel (Vector3 eelPos) {
		// Pools are used round-robin: the slot under the counter is reset, then the counter wraps
		// at the length. With 3 eels, slots go 0, 1, 2, 0, so the oldest eel is reused even if it
		// is still on screen.
		eelBuffer[addEelCount].transform.position = eelPos;
		eelBuffer[addEelCount].InitEel(eelPos, currentScore);
		
		addEelCount ++;
		
		if(addEelCount >= eelBuffer.Length) {
			addEelCount = 0;
		}
	}
		
	void AddChopper (Vector3 chopperPos) {
		chopperBuffer[addChopperCount].transform.position = chopperPos;
		chopperBuffer[addChopperCount].InitChopper(chopperPos, currentScore);
		
		addChopperCount ++;
		
		if(addChopperCount >= chopperBuffer.Length) {
			addChopperCount = 0;
		}
	}
	
	void AddFire (Vector3 firePos, bool includeFly = true) {
		// Only the position is set for a fire; by default a fly is placed 1.2 units above it.
		fireBuffer[addFireCount].transform.position = firePos;
		
		addFireCount ++;
		
		if(addFireCount >= fireBuffer.Length) {
			addFireCount = 0;
		}
		
		if(includeFly)
		{
				Vector3 flyPos = new Vector3(firePos.x, firePos.y + 1.2f, firePos.z);
				AddFly(flyPos);
		}
	}
	
	void AddFly (Vector3 flyPos) {
		AddFly(flyPos, null);
	}
	
	void AddFly (Vector3 flyPos, Transform parentObject) {
		// The fly is detached first so that its position is set in world space; parenting
		// afterwards keeps that world position and makes the fly move with the parent.
		if(flyBuffer[addFlyCount].transform.parent != null) {
			flyBuffer[addFlyCount].transform.parent = null;
		}
		
		flyBuffer[addFlyCount].transform.parent = null;
		flyBuffer[addFlyCount].transform.position = flyPos;
		if(parentObject != null) {
			flyBuffer[addFlyCount].transform.parent = parentObject;
		}
		
		addFlyCount ++;
		
		if(addFlyCount >= flyBuffer.Length) {
			addFlyCount = 0;
		}
	}
	
	void AddCat (Vector3 catPos) {
		catBuffer[addCatCount].transform.position = catPos;
		catBuffer[addCatCount].InitCat(catPos, currentScore);
		
		addCatCount ++;
		
		if(addCatCount >= catBuffer.Length) {
			addCatCount = 0;
		}
		
		if(lastWasUpDownPlatform)
		{
			// After an up-down platform, the fly's height offset is 2.5
			// rather than the fixed 1.7.
			Vector3 flyPos = new Vector3(catPos.x, catPos.y + 2.5f, catPos.z);
			AddFly(flyPos);
		}
		else
		{
			Vector3 flyPos = new Vector3(catPos.x, catPos.y + 1.7f, catPos.z);
				AddFly(flyPos);
		}
		
		// Each cat also places an easy letter 1 unit to its right and 1.7 units up.
		AddNextLetter(new Vector3(catPos.x + 1f, catPos.y + 1.7f, catPos.z), LetterDifficulty.LETTER_EASY);
	}
	
	void AddCroc (Vector3 crocPos) {
		crocBuffer[addCrocCount].transform.position = crocPos;
		crocBuffer[addCrocCount].Initialize(crocPos, currentScore);
			
		// The first croc ever seen only records the flag and never carries the scuba. Later crocs
		// show it when the chance object says so, and showingScubaInCroc reflects the most
		// recently added croc.
		if(GlobalSettings.HasSeenAtleatOneCroc()) {
			if(mysteryFrogTriggerShowChances[scubaNumber].ShouldBeShownNow())
			{
				crocBuffer[addCrocCount].ShowScubaInMouth();
				showingScubaInCroc = true;
			}
			else
			{
				crocBuffer[addCrocCount].HideScubaInMouth();
				showingScubaInCroc = false;
			}
		} else {
			GlobalSettings.FlagHasSeenAtleatOneCroc();
			showingScubaInCroc = false;
		}
		
		addCrocCount ++;
		
		if(addCrocCount >= crocBuffer.Length) {
			addCrocCount = 0;
		}
	}
	
	void AddParkShark (Vector3 sharkPos) {
		parkSharkBuffer[addParkSharkCount].transform.position = sharkPos;
		parkSharkBuffer[addParkSharkCount].Initialize(thePlayerScript, sharkPos, currentScore);
			
		addParkSharkCount ++;
		
		if(addParkSharkCount >= parkSharkBuffer.Length) {
			addParkSharkCount = 0;
		}
	}
	
	bool GetIsAddingSecretPipe()
	{
		// The counter rises on every call, even below the score threshold, so the first eligible
		// pipe may already be secret. With one-in-5, calls 1 to 4 return false and the 5th returns
		// true and resets the counter.
		normalPipeCounter ++;
		
		if(currentScore < GlobalSettings.scoreBeforeSecretPipes)
		{
			return false;
		}

		if(normalPipeCounter >= GlobalSettings.chanceOfSecretPipeOneInX)
		{
			normalPipeCounter = 0;
			return true;
		}
		
		return false;
	}

	
	void AddSteam (Vector3 steamPos) {
		// After a secret pipe, the next call is skipped entirely, with no pipe, steam or fly, and
		// the flag is cleared.
		if(lastSteamAddedWasSecret)
		{
			lastSteamAddedWasSecret = false;
			return;
		}
		
		bool addingSecretPipe = GetIsAddingSecretPipe();
		
		// The pipe is placed 0.3 units back in z from the steam position.
		steamPipeBuffer[addSteamPipeCount].InitSteamPipe(new Vector3(steamPos.x, steamPos.y, steamPos.z - 0.3f), currentScore, addingSecretPipe);

		
		if(!addingSecretPipe)
		{
			steamBuffer[addSteamCount].transform.position = steamPos;
			// The steam starts 2.4 units below the given position and is linked to the pipe in the
			// matching slot.
			steamBuffer[addSteamCount].InitSteam(new Vector3(steamPos.x, steamPos.y - 2.4f, steamPos.z), currentScore, steamPipeBuffer[addSteamPipeCount]);
		}
		else
		{
			lastSteamAddedWasSecret = true;
		}
		
		// Both counters advance even when no steam was set up for a secret pipe, so steam and pipe
		// slots stay paired.
		addSteamCount ++;
		addSteamPipeCount ++;
		
		if(addSteamCount >= steamBuffer.Length) {
			addSteamCount = 0;
		}
		
		if(addSteamPipeCount >= steamPipeBuffer.Length) {
			addSteamPipeCount = 0;
		}
		
		// Each added pipe gets a fly 1 unit to the right and 1.2 units up.
		Vector3 flyPos = new Vector3(steamPos.x+1, steamPos.y + 1.2f, steamPos.z);
		AddFly(flyPos);
	}
}
