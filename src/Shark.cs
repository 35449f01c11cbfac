/*
 * Drives a shark that swims right along x and, when attacking, jumps up and then sinks back down.
 * Start records the resting position, shows only the fin and loads a legs texture named after the
 * current frog number. Nothing moves until StartShark, and then only after a short start delay.
 * SetSharkUnderwaterAttack sets an x limit; reaching it triggers StartAttack, and CatchFrog cuts
 * the jump short by swapping to the caught sprite. A normal attack rises at 6 units per second to
 * 4 units above the start, falls back at the same speed, and restores the fin. An underwater
 * attack rises 2 units, sinks at a third of the speed to 3 units below the start, then snaps back
 * and stops the shark.
 */
using UnityEngine;

public class Shark : MonoBehaviour {
	
	public Transform sharkFin;
	public Transform sharkAttack;
	public Transform sharkAttackCaught;
	public Transform sharkLegs;
	Transform currentJumpTransform;
	
	public enum SharkSpeed {
		SPEED_PAUSED = 0,
		SPEED_SLOW = 1,
		SPEED_MED = 2,
		SPEED_FAST = 3
	}
	
	//movement stuff
	bool started = false;
	bool attacking = false;
	bool noMoreJumps = false;
	float sharkSpeedSlow = 2;
	float sharkSpeedMedium = 7;
	float sharkSpeedFast = 10;
	float sharkJumpSpeed = 6f;
	float sharkStartDelay = 1;
	
	float jumpDistance = 5;
	float underwaterAttackJumpDistance = 2;
	float normalAttackJumpDistance = 4;
	float currentSharkSpeed = 0;
	float sharkStartTimer = 0;
	
	Vector3 sharkStartPos;
	bool jumpingUp = true;
	
	bool paused = false;
	
	bool setMaxXPos = false;
	bool underwaterAttack = false;
	float maxXPos = 0;
	
	bool frogCaught = false;
	
	bool hasUnderwaterAttacked = false;
	
	// Use this for initialization
	void Start () {
		currentJumpTransform = sharkAttack;
		
		HideItem(sharkAttackCaught);
		HideItem(sharkAttack);
		ShowItem(sharkFin);
		
		sharkStartPos = transform.position;
		currentSharkSpeed = sharkSpeedSlow;
		jumpDistance = normalAttackJumpDistance;
		
		int frogNumber = GlobalSettings.GetCurrentFrog();
		sharkLegs.renderer.material.mainTexture = (Texture2D)Resources.Load("LEGS_" + frogNumber, typeof(Texture2D));
	}
	
	
	public void StartShark()
	{
		started = true;
	}
	
	public void SetSharkUnderwaterAttack(float sharkX)
	{
		setMaxXPos = true;
		maxXPos = sharkX;
		underwaterAttack = true;
		
		jumpDistance = underwaterAttackJumpDistance;
	}
	
	public void CatchFrog()
	{
		HideItem(sharkFin);
		HideItem(sharkAttack);
		ShowItem(sharkAttackCaught);
		currentJumpTransform = sharkAttackCaught;
		frogCaught = true;
	}
	
	public void SetSharkSpeed(SharkSpeed theSpeed)
	{
		if(theSpeed == SharkSpeed.SPEED_SLOW)
		{
			currentSharkSpeed = sharkSpeedSlow;
		}
		
		if(theSpeed == SharkSpeed.SPEED_MED)
		{
			currentSharkSpeed = sharkSpeedMedium;
		}
		
		if(theSpeed == SharkSpeed.SPEED_FAST)
		{
			currentSharkSpeed = sharkSpeedFast;
		}
		
		if(theSpeed == SharkSpeed.SPEED_PAUSED)
		{
			currentSharkSpeed = 0;	
		}
	}
	
	public void ResetShark()
	{
	}
	
	public void StopShark()
	{
	}
	
	public bool HasUnderwaterAttacked()
	{
		// This flag can be read only once: a true result clears it, so a second call for the same
		// attack returns false.
		if(hasUnderwaterAttacked)
		{
			hasUnderwaterAttacked = false;
			return true;
		}
		return false;
	}
	
	public void StartAttack()
	{
		if(underwaterAttack)
		{
			// The underwater attack shows the caught sprite, not the plain attack sprite, and
			// raises the one-time flag read by HasUnderwaterAttacked.
			ShowItem(sharkAttackCaught);
			HideItem(sharkFin);
			attacking = true;
			hasUnderwaterAttacked = true;
		}
		else
		{
			ShowItem(sharkAttack);
			HideItem(sharkFin);	
			attacking = true;
		}
	}
	
	void HideItem(Transform theItem)
	{
		// Moving the item 999999 units along x hides it, and the -500 threshold makes repeated
		// calls harmless. For example, x = 2 becomes -999997, a second HideItem does nothing, and
		// ShowItem brings x back to 2.
		if(theItem.position.x > -500)
		{
			theItem.position = new Vector3(theItem.position.x - 999999, theItem.position.y, theItem.position.z);
		}
	}
	
	void ShowItem(Transform theItem)
	{
		if(theItem.position.x < -500)
		{
			theItem.position = new Vector3(theItem.position.x + 999999, theItem.position.y, theItem.position.z);
		}
	}
	
	public void Pause()
	{
		paused = true;	
	}
	
	public void Resume()	
	{
		paused = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (paused) {
			return;	
		}
		
		// Because Update returns until StartShark is called, the start delay begins counting only
		// after the shark is started.
		if (!started) {
			return;	
		}
		
		if (attacking)
		{
			if(jumpingUp)
			{
				transform.Translate(0,sharkJumpSpeed * Time.smoothDeltaTime,0);
				
				// Catching the frog ends the rise at once, whatever the height reached.
				if((transform.position.y - sharkStartPos.y > jumpDistance) || frogCaught)
				{
					jumpingUp = false;	
				} 
			}
			else
			{
				if(underwaterAttack)
				{
					transform.Translate(0,-sharkJumpSpeed/3 * Time.smoothDeltaTime,0);
				}
				else
				{
					transform.Translate(0,-sharkJumpSpeed * Time.smoothDeltaTime,0);
				}
				
				if(underwaterAttack)
				{
					// The underwater fall continues 3 units below the start height. Setting
					// started to false then stops all movement until StartShark is called again;
					// the fin is not shown again on this path.
					if(transform.position.y < sharkStartPos.y - 3)
					{
						transform.position = new Vector3(transform.position.x,sharkStartPos.y,transform.position.z);
						
						attacking = false;
						started = false;
	
					} 
				}
				
				if(!underwaterAttack)
				{
					if(transform.position.y < sharkStartPos.y)
					{
						// Snapping back to the start height and setting jumpingUp again leave the
						// shark ready for another normal attack.
						transform.position = new Vector3(transform.position.x,sharkStartPos.y,transform.position.z);
						
						attacking = false;
						if(!underwaterAttack)
						{
							jumpingUp = true;
							
					
							HideItem(sharkAttackCaught);
							HideItem(sharkAttack);
							ShowItem(sharkFin);
						}
	
					} 	
				}
			}
		}
		else
		{
			if(sharkStartTimer > sharkStartDelay)
			{			
				transform.Translate(currentSharkSpeed * Time.smoothDeltaTime,0,0);
				
				if(setMaxXPos)
				{
					// On reaching maxXPos, the shark is clamped to that x and the attack begins.
					// Without SetSharkUnderwaterAttack, it swims right without limit.
					if(transform.position.x > maxXPos)
					{
						transform.position = new Vector3(maxXPos, transform.position.y, transform.position.z);										   
						StartAttack();
					}
				}
			}
			else
			{
				// The timer keeps adding smoothDeltaTime until it passes sharkStartDelay (1). It
				// is never reset, so the delay happens only once.
				sharkStartTimer += Time.smoothDeltaTime;	
			}
		}
	}
}
