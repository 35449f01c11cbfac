/*
 * Resolves what happens to the player frog each frame: landings, hazard hits, extra lives, letter
 * and fly pickups, the lake-pipe suction ride, and the per-frame driving of hazard buffers.
 * CheckCollisions tests ground landing first and then obstacles, and its result is true for a
 * landing, a survived hit or a platform ride. Most hazard branches go through PlayerSurvived,
 * which either spends a life and bounces the frog via UseLife or kills it and continues to
 * OnPlayerDeath and then OnHitDeadlyObject. These methods share the movement state (jumping,
 * falling, moveVelocity, lockedToMovingPlatform, jumpTriggeredByBoost) and read the hit flags held
 * on thePlayerScript.
 */
using UnityEngine;
using Assets.Scripts.Frogger.Admin;
using Assets.Scripts.Frogger.Frogger_SDK;
using Assets.Scripts.Frogger.Data_Model.Player;
using Assets.Scripts.Frogger.Data_Model.App_Settings;
using Assets.Scripts.Frogger.Data_Model.Event_Message;
using Assets.Scripts.Frogger.Data_Model.Frog;
using Assets.Scripts.Frogger.Monetization;
using Assets.Scripts.Frogger;
using System;
using LitJson;
using TapjoyUnity;

public partial class GamePlay : MonoBehaviour
{
	/// <summary>
	/// Both the ground and the rafter landing paths end here. It clears the entry-pipe fall flag
	/// first when it is set, then closes the chute and ends the jump and fall.
	/// </summary>
	private void OnLand ()
	{	
		if(fallingDownEntryPipe)
		{
			OnLandInsideBuilding();
		}
		OnChuteClose();
		jumping = false;
		falling = false;
	}
	private void OnLandInsideBuilding()
	{
		fallingDownEntryPipe = false;
	}
	
	/// <summary>
	/// The jump state is handed to the player script before any test, so hit detection sees this
	/// frame's value. A ground landing returns at once and skips every obstacle check for the
	/// frame.
	/// </summary>
	private bool CheckCollisions()
	{
		thePlayerScript.UpdatePlayerJumpState(jumping);
		if (CheckLandCollision())
		{
			return true;
		}
		if(CheckObstacleCollision())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Succeeds only when the hit object carries a Ground component. Even without one, the boost
	/// flag and crash state are still reset, and the caller goes on to the obstacle checks. A
	/// ground landing turns the cop car off and releases any moving platform, which is the reverse
	/// of the rafter landing.
	/// </summary>
	private bool CheckLandCollision()
	{	
		if(thePlayerScript.hasLandedOnGround)
		{
			jumpTriggeredByBoost = false;
			thePlayerScript.ResetCrash();
			GameObject hitGroundObject = thePlayerScript.hitGroundObject;
			if(hitGroundObject!=null)
			{
				Ground ground = hitGroundObject.GetComponent<Ground>();
				if(ground!=null)
				{
					ground.SetLanded(true, playerFrog);
					copCarDisabled = true;
					lockedToMovingPlatform = false;
					OnLand();
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Runs the pipe ride in three legs: pull to the entrance, slide along, rise. Each leg snaps
	/// the frog onto its target once it is within 0.1 units, then sets the next target.
	/// SHOOT_OUT_TOP has no branch here, so later calls do nothing until the suction hit sets
	/// SUCK_ENTRANCE again.
	/// </summary>
	private void UpdateLakePipeExit()
	{
		if(currentPipeExitState == LakePipeExitState.SUCK_ENTRANCE)
		{
			frogDistanceFromPipeEntrance = Vector3.Distance(thePlayerScript.transform.position, suckingIntoLakePipeDestinationPosition);
            if (frogDistanceFromPipeEntrance > 0.1f)
            {
				// No pull is applied while the frog is still farther away than the distance
				// recorded when suction started.
				if(frogDistanceFromPipeEntrance <= distanceSuctionStart)
				{
					// The pull grows as the frog nears the entrance. For example, with
					// distanceSuctionStart 4, distance 1 and suctionSpeed 10, the pull is
					// (4-1)/4*10 = 7.5. It is then raised to at least suctionMin.
					scaledSuction =((distanceSuctionStart-frogDistanceFromPipeEntrance)/distanceSuctionStart)*suctionSpeed;
					scaledSuction = Mathf.Max(suctionMin, scaledSuction);
                   	playerFrog.position = Vector3.MoveTowards(playerFrog.position, suckingIntoLakePipeDestinationPosition, scaledSuction * Time.deltaTime);
				}
				
            }
            else
            {
                Debug.Log("Switching mode here 1");
                // Snapping removes the last fraction of distance, so the next leg starts exactly
                // at this target.
                thePlayerScript.transform.position = suckingIntoLakePipeDestinationPosition;
                moveVelocity.x = 2f;
				moveVelocity.y = 0f;
                currentPipeExitState = LakePipeExitState.SUCK_ALONG;
			    GlobalSettings.PlaySFX(soundDropDownPipe);
				// The entrance target lies 0.5 left of the suction object, so this leg runs 2.5
				// units right at the same height and depth.
				suckingIntoLakePipeDestinationPosition = new Vector3(theHitSuction.position.x + 2f,suckingIntoLakePipeDestinationPosition.y, suckingIntoLakePipeDestinationPosition.z);
            }
		}
		else if(currentPipeExitState == LakePipeExitState.SUCK_ALONG)
		{
			if (Vector3.Distance(thePlayerScript.transform.position, suckingIntoLakePipeDestinationPosition) > 0.1f)
            {
                Debug.Log("Updating position here 2");
                playerFrog.position = Vector3.MoveTowards(playerFrog.position, suckingIntoLakePipeDestinationPosition, suctionSpeed * Time.deltaTime);
            }
            else
            {
                Debug.Log("Switching mode here 2");
                thePlayerScript.transform.position = suckingIntoLakePipeDestinationPosition;
                moveVelocity.x = 0f;
                moveVelocity.y = 2f;
                currentPipeExitState = LakePipeExitState.SUCK_UP;
				// The final leg goes straight up by 4.5 units from where the slide ended.
				suckingIntoLakePipeDestinationPosition = new Vector3(suckingIntoLakePipeDestinationPosition.x,suckingIntoLakePipeDestinationPosition.y+4.5f, suckingIntoLakePipeDestinationPosition.z);
            }
		}
		else if(currentPipeExitState == LakePipeExitState.SUCK_UP)
		{
			if (Vector3.Distance(thePlayerScript.transform.position, suckingIntoLakePipeDestinationPosition) > 0.1f)
            {
                Debug.Log("Updating position here 3");
                playerFrog.position = Vector3.MoveTowards(playerFrog.position, suckingIntoLakePipeDestinationPosition, suctionSpeed * Time.deltaTime);
            }
            else
            {
                Debug.Log("Switching mode here 3");
                thePlayerScript.transform.position = suckingIntoLakePipeDestinationPosition;
				// Ejects the frog with x velocity 4 and the configured upward velocity. The jump
				// and boost flags hand movement back to normal jump physics, and clearing
				// lakePipeExitMode ends the pipe sequence.
				moveVelocity = new Vector3(4f, lakePipeEjectYVelocity, moveVelocity.z);
				jumpTriggeredByBoost = true;
				jumpTriggeredByPipeExit = true;
			    jumping = true;
			    falling = false;
				Debug.Log("PLAYING SOUND HERE 2");
				GlobalSettings.PlaySFX(soundSteam);
                currentPipeExitState = LakePipeExitState.SHOOT_OUT_TOP;
				lakePipeExitMode = false;
            }
		}
	}
	
	/// <summary>
	/// Plays the death presentation. Frogs that die in lake water use the underwater z depth.
	/// </summary>
	private void OnHitDeadlyObject()
	{
		if(playerInLakeWater)
		{
			playerFrogZDepthDead = playerFrogZDepthDeadUnderwater;
		}
		soundMusic.audio.Stop();
		if(GlobalSettings.soundEnabled)
		{
			thePlayerScript.PlaySound(PlayerScript.PlayerAnimation.FRAME_DEAD);
		}
	    hitDeadlyObject = true;
	    jumping = true;
		moveVelocity.x = 0f;
	    // A shark kill shows bones in place of the frog. Any other death resets gravity, tosses
	    // the frog up at y velocity 8 and moves it to the negative dead z depth. Choppers are
	    // grounded in both cases.
	    if (thePlayerScript.wasEatenByShark)
	    {
			ShowSharkPlayerBones();
	    }
	    else
	    { 
		    gravityForce = defaultGravityForce; 

            moveVelocity.y = 8f;          
            playerFrog.position = new Vector3(playerFrog.position.x, playerFrog.position.y, -playerFrogZDepthDead);
	    }
		GroundAllChoppers();
    }

	private void UpdateBackground ()
	{		
		// Background offset is the distance travelled since the start times the scroll speed. For
		// example, 10 units travelled at speed 0.2 gives an offset of 2.
		float playerDistanceMovedX = playerPosition.x - startPlayerPosX;
		float newBackgroundScrollPos = playerDistanceMovedX*backgroundScrollSpeed;
		float newForegroundScrollPos = playerDistanceMovedX*foregroundScrollSpeed;
   
		
		// Plane scrolling and plane animation are skipped when the travelled distance equals
		// lastPlayerPosX. The party animator below is updated on every call.
		if(playerDistanceMovedX!=lastPlayerPosX)
		{
			for(int i=0; i<backplanesTotal; i++)
			{
				ScrollPlane(currentBackground[i], newBackgroundScrollPos, i, 0);

				if(currentBackgroundAnimator[i]!=null)
				{
					currentBackgroundAnimator[i].UpdateAnimation();
				}

			}
		}

		partyAnimator.UpdatePositionAndAnimation(newBackgroundScrollPos);
	}
	
	/// <summary>
	/// A plane's x is its stored start minus the scroll offset. Once a plane has moved a full
	/// backplaneWidth or more to the left, it wraps forward by 27.8, and the stored start moves by
	/// the same amount so later frames keep the wrapped position. For example, with start 0 and
	/// offset 28.5, a wrap gives x = -0.7 and start 27.8. At most one wrap happens per call.
	/// </summary>
	private void ScrollPlane(Transform currentPlane, float newScrollPos, int panelNum, int layerNum)
	{
		float backplaneX = currentBackplaneStartingPosition[panelNum, layerNum] - newScrollPos;

		if(backplaneX <= -backplaneWidth)
		{
			float widthDiff = 27.8f;
			backplaneX += widthDiff;
			currentBackplaneStartingPosition[panelNum, layerNum] +=widthDiff;
		}

		HelpUnity.SetX(currentPlane, backplaneX, true);

	}

	
	/// <summary>
	/// Hit flags are tested in a fixed order, and the first one that is set decides the outcome.
	/// Letter and fly pickups do not return, so they fall through to the platform checks in the
	/// same frame.
	/// </summary>
	private bool CheckObstacleCollision ()
	{
		if(thePlayerScript.hitCop)
		{
			Debug.Log("COP CAUGHT FROG HERE!");
			// An already arrested frog returns here, so the arrest, the game-over countdown and
			// the banner run only on the first frame of the catch.
			if(thePlayerScript.isArrested)
			{
				return false;
			}
			thePlayerScript.Arrest();

			StartGameOverCountdown();
            TryShowBanner();
			soundMusic.audio.Stop();
			if(GlobalSettings.soundEnabled)
			{
				thePlayerScript.PlaySound(PlayerScript.PlayerAnimation.FRAME_DEAD);
			}

			copCarScriptObject.CatchFrog();

			return false;
		}
		if(thePlayerScript.hitBullet)
		{
				// Shared pattern for hazards: a survived hit returns true with no death; otherwise
				// the cause is recorded and the death sequence runs.
				if(PlayerSurvived(AttackType.Bullet))
				{
					return true;
				}

			deathCause = "hit_bullet";
			copCarScriptObject.OnBulletHit();
			jumping = true;
			falling = false;
			lockedToMovingPlatform = false;
			
			OnPlayerDeath ();
			return false;
		}
		if(thePlayerScript.hitEel)
		{
			if(PlayerSurvived(AttackType.Eel))
			{
				return true;
			}

			deathCause = "hit_eel";
			Debug.Log("DYING ON EEL HERE");
			GlobalSettings.diedByEelLastGame = true;
			OnPlayerDeath ();
			return false;
		}
		if(thePlayerScript.hitCroc)
		{
			if(PlayerSurvived(AttackType.Croc))
			{			
				// On a survived croc hit the croc is told not to count a croc death, and it may
				// only eat frogs that are not croc-proof. The mystery popup appears only while the
				// scuba frog is shown in the croc, the player is croc-proof, and that frog is
				// unowned.
				bool countsAsDiedByCrocLastGame = false;
				
				bool canEatPlayer = true;
				
				if(thePlayerScript.IsCrocProof())
				{
					canEatPlayer = false; 
				}
				TellCrocIfCanEatPlayer(countsAsDiedByCrocLastGame, canEatPlayer);
				 
				 if(showingScubaInCroc && thePlayerScript.IsCrocProof()&&GlobalSettings.IsFrogUnowned(scubaNumber))
				 {
				 	ShowPopup(Popup.Mystery, scubaNumber); 
				 }

				return true;
			}
			
			deathCause = "hit_croc";
			Debug.Log("DYING ON CROC HERE");
			
			// A fatal croc hit counts as a croc death, and the croc is always allowed to eat the
			// frog.
			bool countsAsDiedByCroc = true; 
            TellCrocIfCanEatPlayer(countsAsDiedByCroc, true);

			OnPlayerDeath ();
			
			return false;
		}
		if(thePlayerScript.hitCrab)
		{
			if(PlayerSurvived(AttackType.Crab))
			{
				return true;
			}
			deathCause = "hit_crab";
			Debug.Log("DYING ON CRAP HERE");
			OnPlayerDeath ();
			return false;
		}
		if(thePlayerScript.hitFire)
		{
			if(PlayerSurvived(AttackType.Fire))
			{
				return true;
			}
			deathCause = "hit_fire";
			Debug.Log("DYING ON FIRE HERE");
			OnPlayerDeath ();
			return false;
		}
		if(thePlayerScript.hitLakePipeSuction)
		{
			Debug.Log("Playing Turtle Jump Sound here");
			// Sets up the pipe ride. The target is 0.5 left of the suction object at the frog's
			// own depth. The starting distance is kept to scale the pull, and the minimum pull is
			// 1.3 times the current x velocity.
			theHitSuction = thePlayerScript.hitLakePipeSuctionObject.transform;
			suckingIntoLakePipeDestinationPosition = theHitSuction.position;
			suckingIntoLakePipeDestinationPosition.x-=0.5f;
			suckingIntoLakePipeDestinationPosition.z = playerFrog.transform.position.z;
			distanceSuctionStart = Vector3.Distance(thePlayerScript.transform.position, suckingIntoLakePipeDestinationPosition);
			suctionMin = moveVelocity.x*1.3f;
			lakePipeExitMode = true;
            currentPipeExitState = LakePipeExitState.SUCK_ENTRANCE;
            
			thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_JUMP);
   			thePlayerScript.ResetHits();
    		
    		// Returns false, so CheckCollisions does not report a landing while the ride begins.
    		return false;
		}
		if(thePlayerScript.hitCat)
		{
			if(GlobalSettings.soundEnabled)
			{
				soundCatFight.audio.Play();
			}
			if(PlayerSurvived(AttackType.Cat))
			{
				return true;
			}
			deathCause="hit_cat";
			// The hit cat object must carry a Cat component; the cat is told to attack at the
			// frog's position.
			Cat currentCatScript = thePlayerScript.hitCatObject.GetComponent<Cat>();

			 currentCatScript.SetAttacking(true, playerFrog.position);
			GlobalSettings.diedByCatLastGame = true;

			
			OnPlayerDeath ();
			return false;
		}	
		if(thePlayerScript.hitShark)  
	  	{	
			if(GlobalSettings.soundEnabled)
			{
				soundSharkCrunch.audio.Play();
			}   
			if(PlayerSurvived(AttackType.Shark))
			{
				return true;
			}
			deathCause="hit_shark";
			OnPlayerDeath();
			return false;
	  	}
	  	if(thePlayerScript.hitSharkMouth)
	  	{  
			if(GlobalSettings.soundEnabled)
			{
				soundSharkCrunch.audio.Play();
			}    
			if(PlayerSurvived(AttackType.SharkMouth))
			{
				return true;
			}
			deathCause="hit_sharkMouth";
			// Every park shark shows the eating animation before the usual death sequence runs.
			ShowSharkPlayerEatings();
			OnPlayerDeath();	
			return false;
	  	}
		if (thePlayerScript.hitSnake)  
	  	{  
			if(PlayerSurvived(AttackType.Snake))
			{
				return true;
			}
			deathCause="hit_snake";
			OnPlayerDeath();
			return false;
	  	}
		if (thePlayerScript.hitCrab)  
	  	{  
			if(PlayerSurvived(AttackType.Crab))
			{
				return true;
			}
			deathCause="hit_crab";
			OnPlayerDeath ();
			return false;
	  	}
	  	if (thePlayerScript.hitSpider)  
	  	{
			if(PlayerSurvived(AttackType.Spider))
			{
				return true;
			}
			deathCause="hit_spider";
			Debug.Log("PLAYER HIT SPIDER HERE IN GAMEPLAY!");
			OnPlayerDeath ();
			return false;
	  	}

		if (thePlayerScript.hitSquid)  
	  	{    
			if(PlayerSurvived(AttackType.Squid))
			{
				return true;
			}
			deathCause = "hit_squid";
			OnPlayerDeath();
			return false;
	  	}
		if (thePlayerScript.hitSpear)  
	  	{     
			if(PlayerSurvived(AttackType.Spear))
			{
				return true;
			}
			deathCause = "hit_spear";
			OnPlayerDeath();
			return false;
	  	}
		if (thePlayerScript.hitChopper)  
	  	{     
			if(PlayerSurvived(AttackType.Chopper))
			{
				return true;
			}
			deathCause = "hit_chopper";
			GlobalSettings.diedByChopperLastGame = true;
			OnPlayerDeath();
			return false;
	  	}
		if(thePlayerScript.hitLetter)
		{
			// The letter flag is cleared before the letter is handled, so a single touch is
			// processed once.
			thePlayerScript.SetHasHitLetter(false);
			Letter theLetter = thePlayerScript.hitLetterObject.GetComponent<Letter>();
			OnPlayerHitLetter(theLetter);
		}
		
		if(thePlayerScript.HasCaughtFly())
		{
			// Each fly adds one point. A score above the best raises the new-best flag and updates
			// the best score.
			currentScore++;
			currentScoreString.value = currentScore;

			if(currentScore>bestScore)
			{
				newBestScore = true;
				bestScore = currentScore;
				bestScoreString.value = bestScore;
			}
			RefreshScoreText();

			if(polyMode){
				// Shapeshifting starts at the threshold score and repeats every
				// scoreNeededPerShapeshift points. For example, with a threshold of 10 and a step
				// of 5, scores 10, 15 and 20 trigger it, and 12 does not.
				int scoreDif = currentScore - GlobalSettings.scoreNeededToStartShapeshifting;
				if(scoreDif >=0)
				{
					if((scoreDif) % GlobalSettings.scoreNeededPerShapeshift == 0)
					{
						PolymorphFrog();
					}
				}
			}

		}

		// While riding a platform, the check returns early, before the moving-platform landing
		// check.
		if(lockedToMovingPlatform)
		{
			return true;
		}
		
		// Rafter landing requires a Rafter component. Unlike a ground landing, it turns the cop
		// car back on and locks the frog to the platform.
		if(thePlayerScript.hasLandedOnMovingPlatform)
		{
			thePlayerScript.ResetCrash();
			GameObject hitRafterObject = thePlayerScript.hitRafterObject;
			if(hitRafterObject!=null)
			{
				Rafter rafter = hitRafterObject.GetComponent<Rafter>();
				if(rafter!=null)
				{
					copCarDisabled = false;
					rafter.SetLockedToPlatform(true, playerFrog);
					lockedToMovingPlatform = true;
					OnLand();
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// The player script decides whether a life is available for this attack type. With a life, one
	/// is spent and the frog bounces away; without one, the player script kills the frog and the
	/// caller runs the death sequence.
	/// </summary>
	private bool PlayerSurvived(AttackType attackType)
	{
		if(thePlayerScript.HasLife(attackType))
		{
			thePlayerScript.TakeLife();
			UseLife(attackType);
			return true;
		}
		thePlayerScript.Kill(attackType);
		return false;
	}

	/// <summary>
	/// Shows an AdMob banner at bottom centre only when ads have not been removed and game-over
	/// banners are enabled. Smart or standard size follows the setting.
	/// </summary>
	private void TryShowBanner()
	{
		if(!GlobalSettings.HasRemovedAds())
        {
			if(GlobalSettings.showAdmobBannerAdsGameOver)
			{
				if(GlobalSettings.admobUseSmartBanners){
					AdMobAndroid.createBanner(GlobalSettings.adMobBannerID, AdMobAndroidAd.SmartBanner, AdMobAdPlacement.BC);
				}else{
					AdMobAndroid.createBanner(GlobalSettings.adMobBannerID, AdMobAndroidAd.Banner, AdMobAdPlacement.BC);
			
				}
			}
        }
	}
	 
	/// <summary>
	/// Order of the death sequence: start the game-over countdown, pause the cop car, set the
	/// global dead flag, try the banner, then play the death presentation.
	/// </summary>
	private void OnPlayerDeath ()
	{  	
		StartGameOverCountdown();
		copCarScriptObject.Pause();
		GlobalSettings.playerDead = true;		  		
		TryShowBanner();
		OnHitDeadlyObject ();
	}

	/// <summary>
	/// Bounces the frog clear of the hazard after a life is spent. Zero x velocity becomes 5 so the
	/// frog still moves forward.
	/// </summary>
	private void UseLife(AttackType attackType)
	{

		thePlayerScript.SwitchToGenericFrame();
		float xVel = moveVelocity.x;
		if(xVel==0f)
		{
			xVel=5f;
		}
		// A croc-proof frog hit by a croc takes a low hop: x velocity plus 1 and y velocity 5. For
		// example, a standing frog gets (6, 5). Every other case uses y velocity 12.
		if(attackType==AttackType.Croc&&thePlayerScript.IsCrocProof())
		{
			moveVelocity = new Vector3(xVel+1f, 5, moveVelocity.z);
		}
		else{
			moveVelocity = new Vector3(xVel, 12, moveVelocity.z);
		}
		jumpTriggeredByBoost = true;
		bool prevLockedToMovingPlatform = false;
		// Unlocks the frog from every platform in the buffer that reports it is locked, so the
		// bounce is not pinned to a raft.
		if(lockedToMovingPlatform)
		{
			for(int i=0; i<platformBuffer.Length; i++)
			{
				if(platformBuffer[i]!=null && platformBuffer[i].GetLockedToPlatform()){
					platformBuffer[i].SetLockedToPlatform(false, playerFrog);

					prevLockedToMovingPlatform = true;
					lockedToMovingPlatform = false;
				}
			}
		}
			jumping = true;
			falling = false;
		thePlayerScript.ResetHits();

		if(GlobalSettings.soundEnabled)
		{
			soundTurtleJump.audio.Play();
		}
		// The armour explosion spawns at the frog's position for the current frog number.
		armourExploder.TriggerExplosion(thePlayerScript.transform.position, currentFrogNum);
		
	}


	/// <summary>
	/// The target word is H, O, P, P, Y. The found flags match its length, and the mini letters are
	/// built for this word.
	/// </summary>
	private void InitWords()
	{
		word1Array = new Letter.LetterChar[5];
		//H O P P Y

		word1Array[0] = Letter.LetterChar.H;
		word1Array[1] = Letter.LetterChar.O;
		word1Array[2] = Letter.LetterChar.P;
		word1Array[3] = Letter.LetterChar.P;
		word1Array[4] = Letter.LetterChar.Y;
		

		currentWordArray = word1Array;
		
		currentWordArrayFound = new bool[currentWordArray.Length];

		CreateMiniLettersForCurrentWord();
	}

	private void OnPlayerHitLetter(Letter theLetter)
	{
		// Hides any mini letters still flashing from the last completed word before the new letter
		// is counted.
		if(showingGiftCollection)
		{
			miniLetters[0].DisableLetter();
			miniLetters[1].DisableLetter();
			miniLetters[2].DisableLetter();
			miniLetters[3].DisableLetter();
			miniLetters[4].DisableLetter();
		}

		Letter.LetterChar thisLetterChar = theLetter.GetCurrentCharachter();
		
		bool flippedALetter = false;
		int currentMiniLetterIndex = 0;
		// Marks the first unfound slot holding this character, so the repeated P fills slot 2 and
		// then slot 3. A letter that matches no unfound slot is still hidden and does not light a
		// mini letter.
		for(int i=0; i<currentWordArray.Length; i++)
		{
			if(!currentWordArrayFound[i] && currentWordArray[i]==thisLetterChar)
			{
				currentWordArrayFound[i] = true;
				flippedALetter = true;
				currentMiniLetterIndex = i;
				break;
			}
		}

		Helpers.HideItem(theLetter.transform);
		if(flippedALetter)
		{
			Letter theMiniLetter = miniLetters[currentMiniLetterIndex];
			theMiniLetter.EnableLetter();
		}

		// The word is complete only when every slot is found.
		allHoppyLettersCollected = true;
		for(int i=0; i<currentWordArray.Length; i++)
		{
			if(!currentWordArrayFound[i])
			{
				allHoppyLettersCollected = false;
				break;
			}
		}
		if(allHoppyLettersCollected)
		{
			if(GlobalSettings.soundEnabled)
			{
				soundHoppyLettersComplete.audio.Play();
			}

			// Completing the word awards the gem, logs the collection event and queues the
			// achievement.
			TriggerGift(thePlayerScript.transform.position);
			Helpers.RegisterAppEventWithParameters("GEM_COLLECT", "GEM_PLACEMENT", "CollectHoppy", this.GetGameParams());
			AchievementManager.QueueUnlockCollectedHOPPYAchievement();
		}else{
			if(GlobalSettings.soundEnabled)
			{
				soundCollectLetter.audio.Play();
			}
			// The big gem icon from the last gift is replaced by a row of small icons on the next
			// letter.
			if(showingBigGemIcon)
			{	
				// The first gem reveals the template icon. The nth gem clones it at x + (n-1)*gap;
				// for example, with a gap of 0.5 the third gem sits 1.0 right of the template.
				if(gemsEarnedThisGame==1)   
				{
					Helpers.ShowItem(gemIconSmall);
				}else{
				Transform newGemIconSmall = (Transform) Instantiate(gemIconSmall);
				
				float newGemXPos = gemIconSmall.transform.position.x + (gemsEarnedThisGame-1)*gemSmallIconGap;

				Debug.Log ("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^ newGemXPos:"+newGemXPos+ " gemIconSmall.transform.position.x:"+gemIconSmall.transform.position.x);
				newGemIconSmall.position = new Vector3(newGemXPos, gemIconSmall.transform.position.y, gemIconSmall.transform.position.z);
				
				// The first clone is parented to the main camera, and later clones are parented to
				// that first clone.
				if(duplicateGemIconSmallParent == null){
					duplicateGemIconSmallParent = newGemIconSmall;

					duplicateGemIconSmallParent.parent = mainCamera.transform;
				}else{
					newGemIconSmall.parent = duplicateGemIconSmallParent;
				}
				
				}
				showingBigGemIcon = false;
				showingGiftCollection = false;
				Helpers.HideItem(gemIcon);
			}

		}

		// Points the letters still in the world at the next unfound character. After a completed
		// word, the flags have already been reset, so this picks H again.
		bool updateLetterBuffer = false;
		for(int i=0; i<currentWordArrayFound.Length; i++)
		{
			if(!currentWordArrayFound[i])
			{
				wordLetterIndexCurrent = i;
			  	updateLetterBuffer = true;
				break;
			}
		}

		if(updateLetterBuffer)
		{
			UpdateAllLettersToNewChar(currentWordArray[wordLetterIndexCurrent]);
		}
	}

	/// <summary>
	/// Adds one gem to the saved total and to this game's count, places the gift icon at the given
	/// point while keeping its own depth, starts the gift timer and resets the word.
	/// </summary>
	private void TriggerGift(Vector3 thePosition)
	{
		GlobalSettings.IncrementTimesEarnedGemLetters();
		GlobalSettings.AddGems(1);
		gemsEarnedThisGame++;

		showingBigGemIcon = true;
		giftIcon.position = new Vector3(thePosition.x, thePosition.y, giftIcon.position.z);

		giftCollectTimer=0;
		showingGiftCollection = true;
		ResetHoppyLetters();
    }


	private void ResetHoppyLetters()
	{
		for(int i=0; i<currentWordArrayFound.Length; i++)
		{
			currentWordArrayFound[i] = false;
		}
		UpdateAllLettersToNewChar(Letter.LetterChar.H);
	}
	
	/// <summary>
	/// The gift icon rises 3 units per second. After giftCollectDelay it hides, the gem icon
	/// returns unless the game is waiting for game over, and the mini letters clear. Until then,
	/// the mini letters toggle on and off every lettersFlashDelay.
	/// </summary>
	private void UpdateGiftCollection()
	{
		giftCollectTimer+=Time.smoothDeltaTime;
		
		giftIcon.Translate(new Vector3(0,3*Time.smoothDeltaTime,0));
		if(giftCollectTimer>giftCollectDelay)
		{
			giftCollectTimer=0;
			Helpers.HideItem(giftIcon);
			
			showingGiftCollection = false;
			if(!waitingForGameOver)
			{
				Helpers.ShowItem(gemIcon);
			}
			miniLetters[0].DisableLetter();
			miniLetters[1].DisableLetter();
			miniLetters[2].DisableLetter();
			miniLetters[3].DisableLetter();
			miniLetters[4].DisableLetter();
		}
		else if(showingGiftCollection)
		{
				lettersFlashTimer+=Time.smoothDeltaTime;
				if(lettersFlashTimer>=lettersFlashDelay)
				{
					lettersFlashTimer=0;
					lettersFlashOn = !lettersFlashOn;

					if(!lettersFlashOn)
					{
						miniLetters[0].DisableLetter();
						miniLetters[1].DisableLetter();
						miniLetters[2].DisableLetter();
						miniLetters[3].DisableLetter();
						miniLetters[4].DisableLetter();
					}else{
						miniLetters[0].EnableLetter();
						miniLetters[1].EnableLetter();
						miniLetters[2].EnableLetter();
						miniLetters[3].EnableLetter();
						miniLetters[4].EnableLetter();
					}
				}
		}
	}
	
	private void UpdatePlatforms ()
	{
		if(platformBuffer==null)
		{
			Debug.Log("PLATFORM BUFFER IS NULL"+Time.time);
			return;
		}
		
		// Terrain flags are rebuilt from false every frame. The previous water value is kept so
		// that entering water fires OnPlayerHitWater only on the frame the frog goes in.
		prevPlayerInLakeWaterValue = playerInLakeWater;
		playerInPark = false;
		playerInLakeTerrain = false;
        playerInLakeWater = false;
		
		for(int i=0; i < platformBuffer.Length; i++){	
			if(platformBuffer[i]!=null){
				platformBuffer[i].UpdateMovement(playerFrog);
				// For one platform, park terrain takes precedence over lake terrain, and the water
				// test runs only inside lake terrain.
				if(platformBuffer[i].IsInLowerTerrain(playerFrog, ground1SliceWidth))
				{
					playerInPark = true;
				}
				else if(platformBuffer[i].IsInLakeTerrain(playerFrog, ground1SliceWidth))
				{
					playerInLakeTerrain = true;
					if(platformBuffer[i].IsInLakeWater(playerFrog, ground1SliceWidth))
	                {
	                    if(!prevPlayerInLakeWaterValue)
						{
							OnPlayerHitWater();
						}
	                    playerInLakeWater = true;
	                    // Records once, in saved preferences, that the lake has been seen.
	                    if(!PlayerPrefs.HasKey("HASSEENLAKE"))
	                    {
	                        PlayerPrefs.SetInt("HASSEENLAKE", 1);
	                    }
	                }
				}
			}
		}
	}

    private void OnPlayerHitWater()
    {
        // Emits 70 splash particles half a unit below the frog at a fixed depth of 0.6. The frog
        // then sinks slowly with a small forward drift.
        splashParticles.transform.position = new Vector3(playerFrog.transform.position.x, playerFrog.transform.position.y-0.5f, 0.6f);
        splashParticles.Emit(70);
        Debug.Log("PLAYER HIT WATER");
        moveVelocity.y = -1f;
        moveVelocity.x = 2f;
		GlobalSettings.PlaySFX(soundWaterSplash);
		thePlayerScript.SetFrame(PlayerScript.PlayerAnimation.FRAME_JUMP, true);       
    }

	private void UpdateSteamPipes ()
	{
		if(steamPipeBuffer==null)
		{
			Debug.Log("STEAM PIPE BUFFER IS NULL"+Time.time);
			return;
		}
		
		for(int i=0; i<steamPipeBuffer.Length; i++){
			if(steamPipeBuffer[i]!=null)
			{
				steamPipeBuffer[i].UpdateMovement(playerFrog);
				// Steam pipe sounds play only while the pipe is visible and the game is not in
				// game-over mode. The steam and spear loops below check visibility alone.
				if(steamPipeBuffer[i].IsVisible()&&!gameOverMode)
				{
					steamPipeBuffer[i].EnableSteamPipeSounds();
				}else{
					steamPipeBuffer[i].DisableSteamPipeSounds();
				}
			}
		}
		
	}

	private void UpdateSteam ()
	{
		if(steamBuffer==null)
		{
			Debug.Log("STEAM BUFFER IS NULL"+Time.time);
			return;
		}
		
		for(int i=0; i<steamBuffer.Length; i++){
			if(steamBuffer[i]!=null)
			{
				steamBuffer[i].UpdateMovement(playerFrog);
				if(steamBuffer[i].IsVisible())
				{
					steamBuffer[i].EnableSteamSounds();
				}else{
					steamBuffer[i].DisableSteamSounds();
				}
			}
		}
		
	}

	private void UpdateSpears ()
	{
		if(spearBuffer==null)
		{
			Debug.Log("SPEAR BUFFER IS NULL"+Time.time);
			return;
		}
		
		for(int i=0; i<spearBuffer.Length; i++){
			if(spearBuffer[i]!=null)
			{
				spearBuffer[i].UpdateMovement(playerFrog);
				if(spearBuffer[i].IsVisible())
				{
					spearBuffer[i].EnableSpearSounds();
				}else{
					spearBuffer[i].DisableSpearSounds();
				}
			}
		}
		
	}
	

	private void UpdateBoosts ()
	{
		if(boostBuffer==null)
        {
            Debug.Log("BOOST BUFFER IS NULL"+Time.time);
            return;
        }

		for (int i = 0; i < boostBuffer.Length; i++)
		{
			if(boostBuffer[i]!=null){

				boostBuffer[i].UpdateMovement(playerFrog);
				// A firing boost launches the frog with y velocity 14 while it is still left of
				// the boost, or 12 once past it. The frog is placed 1.3 units above the boost and
				// released from any platform.
				if(boostBuffer[i].IsBoosting()){
					float xVel = moveVelocity.x;
					if(xVel==0f)
					{
						xVel=5f;
					}
					if(playerFrog.position.x>boostBuffer[i].transform.position.x)
					{
						moveVelocity = new Vector3(xVel, 12f, moveVelocity.z);
					}else{
						moveVelocity = new Vector3(xVel, 14f, moveVelocity.z);
					}
					playerFrog.transform.position = new Vector3(playerFrog.transform.position.x, boostBuffer[i].transform.position.y + 1.3f, playerFrog.transform.position.z);
					if(GlobalSettings.soundEnabled)
					{
						soundTurtleJump.audio.Play();
					}
					jumping = true;
					falling = false;
					lockedToMovingPlatform = false;
					boostBuffer[i].FinishBoosting();
					jumpTriggeredByBoost = true;
				}
			}

		}
	}

	private void UpdateSnakes ()
	{
		if(snakeBuffer==null)
		{
			return;
		}
		
		for(int i=0; i<snakeBuffer.Length; i++){
			if(snakeBuffer[i]!=null)
			{
				snakeBuffer[i].UpdateMovement(playerFrog);
				if(snakeBuffer[i].IsVisible()&&!gameOverMode)
				{
					snakeBuffer[i].EnableSnakeSounds();
				}else{
					snakeBuffer[i].DisableSnakeSounds();
				}
			}
		}
		
	}

	private void UpdateCrabs ()
	{
		if(crabBuffer==null)
		{
			return;
		}
		
		for(int i=0; i<crabBuffer.Length; i++){
			if(crabBuffer[i]!=null)
			{
				crabBuffer[i].UpdateMovement(playerFrog);
				if(crabBuffer[i].IsVisible()&&!gameOverMode)
				{
					crabBuffer[i].EnableSounds();
				}else{
					crabBuffer[i].DisableSounds();
				}
			}
		}
		
	}

	private void UpdateSpiders ()
	{
		if(spiderBuffer==null)
		{
			return;
		}
		
		for(int i=0; i<spiderBuffer.Length; i++){
			if(spiderBuffer[i]!=null)
			{
				spiderBuffer[i].UpdateMovement(playerFrog);
				if(spiderBuffer[i].IsVisible()&&!gameOverMode)
				{
					spiderBuffer[i].EnableSpiderSounds();
				}else{
					spiderBuffer[i].DisableSpiderSounds();
				}
			}
		}
		
	}

	private void UpdateSquids ()
	{
		if(squidBuffer==null)
		{
			return;
		}
		
		for(int i=0; i<squidBuffer.Length; i++){
			if(squidBuffer[i]!=null)
			{
				squidBuffer[i].UpdateMovement(playerFrog);
				if(squidBuffer[i].IsVisible()&&!gameOverMode)
				{
					squidBuffer[i].EnableSounds();
				}else{
					squidBuffer[i].DisableSounds();
				}
			}
		}
		
	}
	
	private void UpdateParkSharks ()
	{
		if(parkSharkBuffer==null)
		{
			return;
		}
		for(int i=0; i<parkSharkBuffer.Length; i++)
		{
			if(parkSharkBuffer[i]!=null)
			{
				parkSharkBuffer[i].UpdateMovement();
				// The first chasing shark queues the cleared-shark achievement. Each buffer slot
				// adds to the shared counter at most once, because the tracker is keyed by slot
				// index, and reaching 5 queues the five-times achievement.
				if(!AchievementManager.HasQueuedClearedSharkAchievement() && parkSharkBuffer[i].IsChasing())
				{
					AchievementManager.QueueClearedSharkAchievement();
				}
				if(!AchievementManager.HasQueuedClearedShark5TimesAchievement() && parkSharkBuffer[i].IsChasing() && !achievementLogSharkNumberTracker.Contains(i))
                {
					achievementLogSharkNumberTracker.Add(i);
					AchievementManager.clearedSharkCounter++;
					if(AchievementManager.clearedSharkCounter>=5)
					{
						AchievementManager.QueueClearedShark5TimesAchievement();
					}
                }
			}
		}
	}

	private void ShowSharkPlayerEatings()
	{
		if(parkSharkBuffer!=null)
		{
			for(int i=0; i<parkSharkBuffer.Length; i++)
			{
				if(parkSharkBuffer[i]!=null)
				{
					parkSharkBuffer[i].ShowPlayerEaten();
				}
			}
		}	
	}
	
  
}
