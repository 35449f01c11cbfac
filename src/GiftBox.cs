/*
 * Runs a gift-box reward scene: the box pulses until tapped, a prize is drawn at the tap, the box
 * then contracts, wobbles and grows while fading out, and finally the prize is revealed and
 * credited. Update reads currentGiftBoxState each frame and hands off to one animation method,
 * which steps through its own sub-state enum and ends by calling SetGiftBoxState. Every scale
 * animation lerps toward a target and moves on once HasGrownToEqualScale or HasShrunkToEqualScale
 * reports it reached. SetGiftBoxState(PrizeShown) is where flies or gems are added and the next
 * gift is scheduled, and a tap or Escape on that screen leaves the scene.
 */
using UnityEngine;

public class GiftBox : MonoBehaviour
{
	private enum GiftBoxState
	{
		Unopened, Opened, PrizeShown
	}
	
	private enum UnopenedAnimationState
	{
		Initial, FirstExpand, FirstContract, SecondExpand, SecondContract
	}
	
	private enum OpenAnimationState
	{
		Initial, Contract, ReadyToExplode, Explode
	}
	
	private enum PrizeType
	{
		Flies, Gem
	}
	
	private enum GemDisplayAnimationState
	{
		Initial, Expanded	
	}
	
	/// <summary>
	/// Filled by DrawPrize at the tap; amount counts flies or gems depending on type.
	/// </summary>
	private struct Prize
	{
		public PrizeType type;
		public int amount;
	}
	
	public Transform soundGiftUnopenedPulsate;
	public Transform soundGiftOpenFireworks;
	public Transform soundGemRevealed;
	public Transform soundGemRevealedRotating;
	public Transform soundFlyJackpot;
	public Transform soundGiftOpening;
	public Transform soundGiftClick;

	public GameObject confettiExplosionParticles;
	public GameObject flyJackpotExplosionParticles;
	
	public GameObject prizeCountText;
	public GameObject prizeCountShadowText;
	
	public Transform giftBoxFrame;
	public Transform giftBoxOpenBackLayerFrame;
	public Transform giftBoxOpenFrontLayerFrame;

	public GameObject gemFrameParent;
	public Transform gemFrame1;
	public Transform gemFrame2;
	public Transform gemFrame3;
	
	public Transform youWonFrame1;
	public Transform youWonFrame2;
	public Transform youWonFrame3;
	public Transform youWonFliesSymbol;
	public Transform youWonGemsSymbol;
	
	/// <summary>
	/// Each sequence cycles three frames, built in Start and advanced by ShowNext on a timer in the
	/// PrizeShown state.
	/// </summary>
	private sequence youWon;
	private sequence gem;
	
	/// <summary>
	/// Set to true whenever a prize adds flies or gems; this class never sets it back to false.
	/// </summary>
	public static bool flyOrGemChanged = false;

	private GiftBoxState currentGiftBoxState = GiftBoxState.Unopened;
	
	/// <summary>
	/// Base for every scale target below; targets copy its z, so only x and y are animated.
	/// </summary>
	private Vector3 giftBoxInitialScale;

	private UnopenedAnimationState currentUnopenedAnimationState = UnopenedAnimationState.Initial;
	private float unopenedInitialDelay = 2.0f;
	private float unopenedInitialDelayCounter = 0.0f;
	private float unopenedAnimationSpeed = 8.0f;
	/// <summary>
	/// Used by both reach checks for every animation, not only the unopened pulse.
	/// </summary>
	private float unopenedAnimationReachedScaleBuffer = 0.1f;
	private Vector3 unopenedScaleTo;

	/// <summary>
	/// SetGiftBoxState(Opened) resets this to Initial before AnimateOpenState first reads it.
	/// </summary>
	private OpenAnimationState currentOpenAnimationState = OpenAnimationState.Contract;
	private float openAnimationSpeed = 3.0f;
	private Vector3 openScaleTo;
	private float openAnimationReadyToExplodeDelay = 0.7f;
	/// <summary>
	/// This counter is not reset, so the wobble before the explosion runs once per component.
	/// </summary>
	private float openAnimationReadyToExplodeDelayCounter = 0.0f;
	private bool openAnimationReadyToExplodeExpanding = false;
	private Vector3 openAnimationReadyToExplodeMaxScale;
	private Vector3 openAnimationReadyToExplodeMinScale;
	
	private TextMesh prizeCountTextMesh;
	private TextMesh prizeCountShadowTextMesh;
	
	private Prize prizeWon;
	
	private GemDisplayAnimationState currentGemDisplayAnimationState = GemDisplayAnimationState.Initial;
	private float gemAnimationFrameCounter = 0.0f;
	private float gemAnimationFrameDefaultDelay = 0.12f;
	/// <summary>
	/// Starts below gemAnimationFrameDefaultDelay and creeps toward it while the gem grows.
	/// </summary>
	private float gemAnimationFrameDelay = 0.05f;
	private Vector3 expandGemToScale;
	
	private float youWonAnimationFrameCounter = 0.0f;
	private float youWonAnimationFrameDelay = 0.05f;
	
	private bool repeatJackpotSoundOffCompleted = false;
	/// <summary>
	/// Seconds after the prize appears before the jackpot and rotating-gem sounds are cut off.
	/// </summary>
	private float repeatJackpotSoundOffDelay = 8.0f;
	private float repeatJackpotSoundOffCounter = 0.0f;
	
	private void Start ()
	{
		Helpers.HideItem(giftBoxOpenBackLayerFrame.transform);
		Helpers.HideItem(giftBoxOpenFrontLayerFrame.transform);
		
		// The Unopened branch only resets pulse counters, so this can run before
		// giftBoxInitialScale is read.
		SetGiftBoxState(GiftBoxState.Unopened);
		
		giftBoxInitialScale = giftBoxFrame.transform.localScale;
		
		//Gets the text mesh part, which is where the number will be placed.
		prizeCountTextMesh = prizeCountText.GetComponent<TextMesh>();
		prizeCountShadowTextMesh = prizeCountShadowText.GetComponent<TextMesh>();
		
		Helpers.HideItem(prizeCountText.transform);
		Helpers.HideItem(prizeCountShadowText.transform);
		
		// For example, a parent scale of (1, 1, 1) gives a gem target of (2.1, 2.1, 1).
		float expandGemFrameByScale = 2.1f;
		expandGemToScale = new Vector3(gemFrameParent.transform.localScale.x * expandGemFrameByScale, gemFrameParent.transform.localScale.y * expandGemFrameByScale, gemFrameParent.transform.localScale.z);
		
		Helpers.HideItem(youWonFliesSymbol.transform);
		Helpers.HideItem(youWonGemsSymbol.transform);
		
		youWon = new sequence(true, youWonFrame1, youWonFrame2, youWonFrame3);
		gem = new sequence(true, gemFrame1, gemFrame2, gemFrame3);
	}
	
	private void Update ()
	{
		// The state check makes only the first tap count; the prize is drawn now, so it is fixed
		// before the open animation plays, and that animation starts in this same frame.
		if (Input.GetMouseButtonDown(0) && Helpers.CheckButtonHit(giftBoxFrame) && currentGiftBoxState == GiftBoxState.Unopened)
		{
			prizeWon = DrawPrize();
			
			SetGiftBoxState(GiftBoxState.Opened);
			
			if (GlobalSettings.soundEnabled) {
				soundGiftClick.audio.Play();
				soundGiftOpening.audio.Play();
			}
		}
		
		if (currentGiftBoxState == GiftBoxState.Unopened)
		{
			AnimateUnOpenedState();
		}
		else if (currentGiftBoxState == GiftBoxState.Opened) 
		{
			AnimateOpenState();
		}
		else if (currentGiftBoxState == GiftBoxState.PrizeShown) 
		{
			if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Escape))
			{
				// GiftNotificationHandler sets this flag when a launch notification arrives
				// outside SceneMain; clearing it after loading means later gift scenes go to level
				// 2.
				Application.LoadLevel(GlobalSettings.redirectToMainMenuAfterGiftScene ? 1 : 2);
				GlobalSettings.redirectToMainMenuAfterGiftScene = false;
			}
			
			AnimateYouWonDisplay();
			
			if (prizeWon.type == PrizeType.Gem)
			{
				AnimateGemDisplay();
			}
			
			// Timer runs only in PrizeShown and stops checking once it has fired.
			if(!repeatJackpotSoundOffCompleted)
			{
				repeatJackpotSoundOffCounter += Time.smoothDeltaTime;
			 
				if(repeatJackpotSoundOffCounter > repeatJackpotSoundOffDelay)
				{
					repeatJackpotSoundOffCompleted = true;
					
					if(soundFlyJackpot.audio.isPlaying)
					{
						soundFlyJackpot.audio.Stop();
					}
					
					if(soundGemRevealedRotating.audio.isPlaying)
					{
						soundGemRevealedRotating.audio.Stop();
					}
				}
			}
		}
	}
	
	private void SetGiftBoxState(GiftBoxState giftBoxState)
	{
		if (giftBoxState == GiftBoxState.Unopened)
		{
			currentUnopenedAnimationState 	= UnopenedAnimationState.Initial;
			unopenedInitialDelayCounter 	= 0.0f;
		}
		else if (giftBoxState == GiftBoxState.Opened) 
		{
			currentOpenAnimationState = OpenAnimationState.Initial;
		}
		else if (giftBoxState == GiftBoxState.PrizeShown) 
		{
			// PrizeShown is set only from AnimateOpenState while Opened, and the state changes
			// right after, so this bookkeeping and the credit below happen once per scene.
			GlobalSettings.DisableFreeGift();
			GlobalSettings.IncrementPrizeOpenCount();
			GiftRewardScheduler.ScheduleNextGiftDateTime();
			
			youWon.Show();
			
			// Only the flies prize shows the opened box layers and the count text; the gem prize
			// shows the gem sequence instead.
			if (prizeWon.type == PrizeType.Flies)
			{
				GlobalSettings.AddFlies(prizeWon.amount);		
				flyOrGemChanged = true;
				
				Helpers.ShowItem(giftBoxOpenBackLayerFrame.transform);
				Helpers.ShowItem(giftBoxOpenFrontLayerFrame.transform);
				Helpers.HideItem(giftBoxFrame.transform);
				Helpers.ShowItem(youWonFliesSymbol.transform);
				
				prizeCountTextMesh.text = prizeWon.amount.ToString();
				prizeCountShadowTextMesh.text = prizeWon.amount.ToString();
				
				Helpers.ShowItem(prizeCountText.transform);
				Helpers.ShowItem(prizeCountShadowText.transform);
				
				ParticleEmitter[] emitters1 = flyJackpotExplosionParticles.GetComponentsInChildren<ParticleEmitter>();
					
				foreach (ParticleEmitter p in emitters1)
				{
					p.emit = true;
				}
				
				if (GlobalSettings.soundEnabled) {
					soundFlyJackpot.audio.Play();
				}
			}
			else if (prizeWon.type == PrizeType.Gem) 
			{			
				if (GlobalSettings.soundEnabled) {
					soundGemRevealed.audio.Play();
				}
				
				if (GlobalSettings.soundEnabled) {
					// The rotating loop is scheduled on the audio DSP clock to start when the
					// reveal clip ends.
					soundGemRevealedRotating.audio.PlayScheduled(AudioSettings.dspTime + soundGemRevealed.audio.clip.length);
				}
				
				GlobalSettings.AddGems(prizeWon.amount);		
				flyOrGemChanged = true;
				
				Helpers.ShowItem(youWonGemsSymbol.transform);
				Helpers.HideItem(giftBoxFrame.transform);
				
				gem.Show();
			}
		}
		
		currentGiftBoxState = giftBoxState;
	}
	
	private void AnimateYouWonDisplay()
	{
		youWonAnimationFrameCounter += Time.smoothDeltaTime;
		
		if (youWonAnimationFrameCounter > youWonAnimationFrameDelay)
		{
			youWonAnimationFrameCounter = 0.0f;
			youWon.ShowNext();
		}
	}
	
	private void AnimateGemDisplay()
	{
		// A frame advances whenever the counter exceeds the current delay, so a smaller delay
		// means faster cycling.
		gemAnimationFrameCounter += Time.smoothDeltaTime;
		
		if (gemAnimationFrameCounter > gemAnimationFrameDelay)
		{
			gemAnimationFrameCounter = 0.0f;
			gem.ShowNext();
		}
		
		if (currentGemDisplayAnimationState == GemDisplayAnimationState.Initial)
		{
			// While expanding, the frame delay grows by 0.01 per second from 0.05; once the reach
			// check passes, Expanded snaps it to 0.12.
			gemFrameParent.transform.localScale = Vector3.Lerp(gemFrameParent.transform.localScale, expandGemToScale, 5.0f * Time.smoothDeltaTime);
			
			if (gemAnimationFrameDelay < gemAnimationFrameDefaultDelay)
				gemAnimationFrameDelay += 0.01f * Time.smoothDeltaTime;
			
			if (HasGrownToEqualScale(gemFrameParent.transform.localScale, expandGemToScale))
			{
				currentGemDisplayAnimationState = GemDisplayAnimationState.Expanded;
			}
		}	
		else if (currentGemDisplayAnimationState == GemDisplayAnimationState.Expanded)
		{
			gemAnimationFrameDelay = gemAnimationFrameDefaultDelay;
		}
	}
	
	private PrizeType CalculateDrawPrizeType()
	{
		//Always draw gem on first open
		if (GlobalSettings.GetPrizeOpenCount() == 0 && GlobalSettings.drawPrizeWinGemOnFirstOpen)
		 	return PrizeType.Gem;
		else
		{
			// Pity rule: once the non-gem streak reaches the range minimum, a threshold is drawn
			// each time from min to max minus one (integer Random.Range excludes max). With min 3,
			// max 6 and a streak of 4, the threshold is 3, 4 or 5, and a gem is given if it is 3
			// or 4.
			int numberOfTimesNotWonGem = GlobalSettings.PrizeDrawGetNonGemWinCount();
			
			if (numberOfTimesNotWonGem >= GlobalSettings.drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMin)
			{
				int numberOfDrawsBeforeGemWin = UnityEngine.Random.Range(GlobalSettings.drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMin, GlobalSettings.drawPrizeGiveGemAfterNumberOfDrawsWithoutGemsRangeMax);
				if (numberOfTimesNotWonGem >= numberOfDrawsBeforeGemWin)
				{
					GlobalSettings.PrizeDrawResetNonGemWinCount();
					return PrizeType.Gem;
				}
			}				
			
			// Without a pity win, a roll in 0 to 100 at or below the gem percent gives a gem and
			// resets the streak; anything else adds one to it.
			float prizeDraw = UnityEngine.Random.Range(0,100.0f);
			
			if (prizeDraw <= GlobalSettings.drawPrizeChanceToWinGemPercent)
			{
				GlobalSettings.PrizeDrawResetNonGemWinCount();
				return PrizeType.Gem;
			}
			else
			{
				GlobalSettings.PrizeDrawIncrementNonGemWinCount();
				return PrizeType.Flies;
			}
		}
	}
	
	private int CalculatePrizeFliesAmount()
	{
		// Ceilings are checked in order, so the first one the roll does not exceed wins; with
		// ceilings 50 and 80, a roll of 65 gives amount 2.
		float prizeFliesDraw = UnityEngine.Random.Range(0,100.0f);
		
		if (prizeFliesDraw <= GlobalSettings.drawPrizeFliesRewardPercentCeiling1)
			return GlobalSettings.drawPrizeFliesRewardAmount1;
		else if (prizeFliesDraw <= GlobalSettings.drawPrizeFliesRewardPercentCeiling2)
			return GlobalSettings.drawPrizeFliesRewardAmount2;
		else if (prizeFliesDraw <= GlobalSettings.drawPrizeFliesRewardPercentCeiling3)
			return GlobalSettings.drawPrizeFliesRewardAmount3;
		else if (prizeFliesDraw <= GlobalSettings.drawPrizeFliesRewardPercentCeiling4)
			return GlobalSettings.drawPrizeFliesRewardAmount4;
		else if (prizeFliesDraw <= GlobalSettings.drawPrizeFliesRewardPercentCeiling5)
			return GlobalSettings.drawPrizeFliesRewardAmount5;
		
		// A roll above every ceiling falls back to amount 1.
		return GlobalSettings.drawPrizeFliesRewardAmount1;
	}
	
	private Prize DrawPrize()
	{
		Prize prize;
		prize = new Prize();
		
		prize.type = CalculateDrawPrizeType();
		
		if (prize.type == PrizeType.Gem)
		{
			prize.amount = GlobalSettings.drawPrizeGemRewardAmount;
		}
		else
		{
			prize.amount = CalculatePrizeFliesAmount();
		}

		return prize;
	}
	
	private void AnimateUnOpenedState()
	{
		// One cycle: wait 2 s, grow to 1.3x, shrink to 0.85 of that (1.105x), grow to 1.4x, return
		// to 1.0x, then wait again; the pulse sound plays at each grow.
		if (currentUnopenedAnimationState == UnopenedAnimationState.Initial)
		{
			unopenedInitialDelayCounter += Time.smoothDeltaTime;
			
			if (unopenedInitialDelayCounter > unopenedInitialDelay)
			{
				unopenedInitialDelayCounter = 0.0f;
				
				float firstExpandScale = 1.3f;
				unopenedScaleTo = new Vector3(giftBoxInitialScale.x * firstExpandScale, giftBoxInitialScale.y * firstExpandScale, giftBoxInitialScale.z);
				
				currentUnopenedAnimationState = UnopenedAnimationState.FirstExpand;
				
				if (GlobalSettings.soundEnabled) {
					soundGiftUnopenedPulsate.audio.Play();
				}
			}
		}
		else if (currentUnopenedAnimationState == UnopenedAnimationState.FirstExpand)
		{
			giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, unopenedScaleTo, unopenedAnimationSpeed * Time.smoothDeltaTime);
			
			// Lerp only approaches its target, so the buffer in the reach check is what lets each
			// step finish.
			if (HasGrownToEqualScale(giftBoxFrame.transform.localScale, unopenedScaleTo))
			{
				float firstContractScale = 0.85f;
				unopenedScaleTo = new Vector3(unopenedScaleTo.x * firstContractScale, unopenedScaleTo.y * firstContractScale, giftBoxInitialScale.z);
				currentUnopenedAnimationState = UnopenedAnimationState.FirstContract;
			}
		}
		else if (currentUnopenedAnimationState == UnopenedAnimationState.FirstContract)
		{
			giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, unopenedScaleTo, unopenedAnimationSpeed * Time.smoothDeltaTime);
			if (HasShrunkToEqualScale(giftBoxFrame.transform.localScale, unopenedScaleTo))
			{
				float secondExpandScale = 1.4f;
				unopenedScaleTo = new Vector3(giftBoxInitialScale.x * secondExpandScale, giftBoxInitialScale.y * secondExpandScale, giftBoxInitialScale.z);
				currentUnopenedAnimationState = UnopenedAnimationState.SecondExpand;
				
				if (GlobalSettings.soundEnabled) {
					soundGiftUnopenedPulsate.audio.Play();
				}
			}
		}
		else if (currentUnopenedAnimationState == UnopenedAnimationState.SecondExpand)
		{
			// The second pulse lerps at 8 × 1.15 = 9.2 per second instead of 8.
			giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, unopenedScaleTo, unopenedAnimationSpeed * 1.15f * Time.smoothDeltaTime);
			if (HasGrownToEqualScale(giftBoxFrame.transform.localScale, unopenedScaleTo))
			{
				unopenedScaleTo = new Vector3(giftBoxInitialScale.x, giftBoxInitialScale.y, giftBoxInitialScale.z);
				currentUnopenedAnimationState = UnopenedAnimationState.SecondContract;
			}
		}
		else if (currentUnopenedAnimationState == UnopenedAnimationState.SecondContract)
		{
			giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, unopenedScaleTo, unopenedAnimationSpeed * 1.15f * Time.smoothDeltaTime);
			if (HasShrunkToEqualScale(giftBoxFrame.transform.localScale, unopenedScaleTo))
			{
				currentUnopenedAnimationState = UnopenedAnimationState.Initial;
			}
		}
	}
	
	private void AnimateOpenState()
	{
		// Steps: shrink to 0.7x, wobble between 0.8x and 1.2x for 0.7 s, then grow to 1.5x and
		// fade before the prize is shown.
		if (currentOpenAnimationState == OpenAnimationState.Initial)
		{
			float scaleSize = 0.7f;
			openScaleTo = new Vector3(giftBoxInitialScale.x * scaleSize, giftBoxInitialScale.y * scaleSize, giftBoxInitialScale.z);
			
			currentOpenAnimationState = OpenAnimationState.Contract;
		}
		else if (currentOpenAnimationState == OpenAnimationState.Contract)
		{
			giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, openScaleTo, openAnimationSpeed * 3.0f * Time.smoothDeltaTime);
			
			if (HasShrunkToEqualScale(giftBoxFrame.transform.localScale, openScaleTo))
			{
				Vector3 displayScale = new Vector3(giftBoxInitialScale.x, giftBoxInitialScale.y, giftBoxInitialScale.z);
				
				float minScaleSize = 0.8f;
				openAnimationReadyToExplodeMinScale = new Vector3(displayScale.x * minScaleSize, displayScale.y * minScaleSize, displayScale.z);
				
				float maxScaleSize = 1.2f;
				openAnimationReadyToExplodeMaxScale = new Vector3(displayScale.x * maxScaleSize, displayScale.y * maxScaleSize, displayScale.z);
				
				currentOpenAnimationState = OpenAnimationState.ReadyToExplode;
			}
		}
		else if (currentOpenAnimationState == OpenAnimationState.ReadyToExplode)
		{	
			if (openAnimationReadyToExplodeDelayCounter < openAnimationReadyToExplodeDelay)
			{
				openAnimationReadyToExplodeDelayCounter += Time.smoothDeltaTime;
				
				// The wobble starts by shrinking, since the expanding flag starts false, and flips
				// direction each time a bound is reached.
				if (openAnimationReadyToExplodeExpanding)
				{
					giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, openAnimationReadyToExplodeMaxScale, openAnimationSpeed * 2.5f * Time.smoothDeltaTime);
					
					if (HasGrownToEqualScale(giftBoxFrame.localScale, openAnimationReadyToExplodeMaxScale))
					{	
						openAnimationReadyToExplodeExpanding = !openAnimationReadyToExplodeExpanding;
					}
				}
				else if (!openAnimationReadyToExplodeExpanding)
				{					
					giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, openAnimationReadyToExplodeMinScale, openAnimationSpeed * 2.5f * Time.smoothDeltaTime);
					
					if (HasShrunkToEqualScale(giftBoxFrame.localScale, openAnimationReadyToExplodeMinScale))
					{
						openAnimationReadyToExplodeExpanding = !openAnimationReadyToExplodeExpanding;
					}
				}
			}
			else
			{
				// The wobble ends when the timer passes 0.7 s, wherever the scale then is.
				float openScaleSize = 1.5f;
				openScaleTo = new Vector3(giftBoxInitialScale.x * openScaleSize, giftBoxInitialScale.y * openScaleSize, giftBoxInitialScale.z);
				
				currentOpenAnimationState = OpenAnimationState.Explode;
			}
		}
		else if (currentOpenAnimationState == OpenAnimationState.Explode)
		{
			giftBoxFrame.transform.localScale = Vector3.Lerp(giftBoxFrame.transform.localScale, openScaleTo, openAnimationSpeed * 7.5f * Time.smoothDeltaTime);

			float fadeSpeed = 20.0f;
			
			bool started = false;
			
			// Fading starts only after the 1.5x target is reached; PrizeShown is set once alpha is
			// no longer above zero.
			if (HasGrownToEqualScale(giftBoxFrame.localScale, openScaleTo))
			{
				Color color = giftBoxFrame.renderer.material.color;
				
				if (color.a > 0)
				{
					color.a -= (fadeSpeed * Time.smoothDeltaTime);
					giftBoxFrame.renderer.material.color = color;
					
					
					// Since started is a local reset every frame, the emitters are switched on
					// again on each fading frame where alpha is below 15.
					if (!started && color.a < 15.0f)
					{
						started = true;
						
						ParticleEmitter[] emitters1 = confettiExplosionParticles.GetComponentsInChildren<ParticleEmitter>();
					
						foreach (ParticleEmitter p in emitters1)
						{
							p.emit = true;
						}
					}
				}			
				else
				{				
					SetGiftBoxState(GiftBoxState.PrizeShown);
				}
			}
		}
	}
	
	/// <summary>
	/// True when either x or y is within the buffer of the target or past it. For example, x = 1.21
	/// against 1.3 gives 1.31 ≥ 1.3, which counts as reached.
	/// </summary>
	private bool HasGrownToEqualScale(Vector3 scale1, Vector3 scale2)
	{
		if (scale1.x + unopenedAnimationReachedScaleBuffer >= scale2.x || scale1.y + unopenedAnimationReachedScaleBuffer >= scale2.y)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Mirror of HasGrownToEqualScale: true when either axis is within the buffer above the target
	/// or below it.
	/// </summary>
	private bool HasShrunkToEqualScale(Vector3 scale1, Vector3 scale2)
	{
		if (scale1.x - unopenedAnimationReachedScaleBuffer <= scale2.x || scale1.y - unopenedAnimationReachedScaleBuffer <= scale2.y)
		{
			return true;
		}
		
		return false;
	}
}
