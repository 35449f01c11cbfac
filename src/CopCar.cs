/*
 * A pursuing car that, after StartCopCar, waits one second and then drives right at its current
 * speed, carrying the bullet at its own x and y. StartAttack raises the attacking flag. While
 * jumpingUp is set, the bullet climbs until the frog is caught or it passes jumpDistance, which
 * ends the attack. While jumpingUp is clear, the car itself sinks toward its start height.
 * SetCopCarArrest switches to the shorter underwater jump and caps the car's x.
 */
using UnityEngine;

public class CopCar : MonoBehaviour
{
	public Transform copCarFrame;
	public Transform bulletTransform;

	private Transform currentJumpTransform;

	public Transform bulletShootAudio;
	public Transform policeSirenAudio;

	bool started = false;
	bool attacking = false;
	bool jumpingUp = true;
	bool noMoreJumps = false;

	float currentSpeed;
	Vector3 bulletStartPos;

	float bulletStartTimer = 0.0f;
	float bulletStartDelay = 1.0f;

	bool paused = false;

	public enum CopCarSpeed {
		SPEED_PAUSED,
		SPEED_SLOWEST,
		SPEED_SLOW,
		SPEED_MED,
		SPEED_FAST,
	}

	float jumpDistance = 15.0f;
	
	float speedSlowest = 1.4f;
	float speedSlow = 2.0f;
	float speedMedium = 7f;
	float speedFast = 10f;

	float bulletSpeed = 9;

	bool setMaxXPos = false;
	float maxXPos = 0;

	bool underwaterAttack = false;

	bool frogCaught = false;

	float underwaterAttackJumpDistance = 2;
	float normalAttackJumpDistance = 6;

	void Start()
	{
		ShowItem (copCarFrame);

		// This is the reference height for both the bullet's climb and the car's drop, taken once
		// at start.
		bulletStartPos = transform.position;

		currentSpeed = speedSlowest;

		jumpDistance = normalAttackJumpDistance;

		int currentFrog = GlobalSettings.GetCurrentFrog();
	}

	public void StartCopCar()
	{
		started = true;
	}

	public void SetCopCarArrest(float bulletX)
	{
		setMaxXPos = true;
		maxXPos = bulletX;

		underwaterAttack = true;

		jumpDistance = underwaterAttackJumpDistance;
	}

	public void CatchFrog()
	{
		frogCaught = true;
	}
		
	public void SetCopCarSpeed(CopCarSpeed theSpeed)
	{
		if (theSpeed == CopCarSpeed.SPEED_SLOWEST) {
			currentSpeed = speedSlowest;
		}
		else if (theSpeed == CopCarSpeed.SPEED_SLOW) {
			currentSpeed = speedSlow;
		}
		else if (theSpeed == CopCarSpeed.SPEED_MED) {
			currentSpeed = speedMedium;
		}
		else if (theSpeed == CopCarSpeed.SPEED_FAST) {
			currentSpeed = speedFast;
		}
		else if (theSpeed == CopCarSpeed.SPEED_PAUSED){
			currentSpeed = 0;
		}
	}

	public void ResetBullet()
	{
	}

	public void StopBullet()
	{
	}

	bool hasUnderwaterAttacked = false;
	/// <summary>
	/// Reports a pending underwater attack once and then clears it, so each StartAttack is seen by
	/// a single poll.
	/// </summary>
	public bool HasUnderwaterAttacked()
	{
		if (hasUnderwaterAttacked) {
			hasUnderwaterAttacked = false;
			return true;
		}

		return false;
	}

	public void StartAttack()
	{
		if (underwaterAttack) {
			attacking = true;

			hasUnderwaterAttacked = true;
		} else {
			attacking = true;

			OnBulletShoot ();
		}
	}

	private void HideItem(Transform theItem)
	{
		// Hidden items sit 999999 units to the left, and anything below x -500 counts as hidden,
		// so repeated calls never shift an item twice.
		if (theItem.position.x > -500) {
			theItem.position = new Vector3 (theItem.position.x - 999999, theItem.position.y, theItem.position.z);
		}
	}

	private void ShowItem(Transform theItem)
	{
		if (theItem.position.x < -500) {
			theItem.position = new Vector3 (theItem.position.x + 999999, theItem.position.y, theItem.position.z);
		}
	}

	public void Pause ()
	{
		paused = true;
	}

	public void Resume ()
	{
		paused = false;
	}

	public bool GetFrogCaught()
	{
		return frogCaught;
	}

	public bool GetIsAttacking()
	{
		return attacking;
	}

	public void OnBulletHit ()
	{
		Helpers.HideItem (bulletTransform);

		Pause ();
	}

	public bool GetCopCarReachedFrog ()
	{
		// Exact equality can hold because, after SetCopCarArrest, Update clamps x to maxXPos
		// whenever the car overtakes it.
		return transform.position.x == maxXPos;
	}

	private void OnBulletShoot ()
	{
		bulletTransform.position = new Vector3 (transform.position.x, transform.position.y, bulletTransform.position.z);

		if (GlobalSettings.soundEnabled) {
			bulletShootAudio.audio.Play();
		}
	}

	bool sirenEnabled = true;
	float copCarSirenTimer = 3.0f;
	float copCarSirenDelay = 8.0f;
	public void DisableSiren()
	{
		sirenEnabled = false;
	}

	private void OnCopCarEnteredView ()
	{
		if (!sirenEnabled) return;

		// While the car is visible, the siren plays at most once every 8 seconds. The timer starts
		// at 3, so the first chance comes 5 running seconds after start.
		if (copCarSirenTimer >= copCarSirenDelay) {
			copCarSirenTimer = 0;

			if (GlobalSettings.soundEnabled) {
				policeSirenAudio.audio.Play();
			}
		}
	}

	void Update()
	{
		if (paused) return;
		if (!started) return;

		copCarSirenTimer += Time.smoothDeltaTime;

		if (transform.renderer.isVisible) {
			OnCopCarEnteredView();
		}

		if (attacking) {
			if (jumpingUp) {
				bulletTransform.Translate (0, bulletSpeed * Time.smoothDeltaTime, 0);

				// A caught frog ends the climb at once. Otherwise the bullet must rise more than
				// jumpDistance (6 normally, 2 underwater) above the start. A dodge queues its
				// achievement only if one is not already queued.
				if (frogCaught || ((bulletTransform.position.y - bulletStartPos.y) > jumpDistance)) {
					jumpingUp = false;
					attacking = false;

					if (!frogCaught && !AchievementManager.HasQueuedDodgedBulletAchievement ()) {
						AchievementManager.QueueDodgedBulletAchievement ();
					}
				}
			} else {
				if (underwaterAttack) {
					// Underwater, the car sinks at a third of bulletSpeed, which is 3 units per
					// second.
					transform.Translate (0, -bulletSpeed / 3 * Time.smoothDeltaTime, 0);
				}
				else {
					transform.Translate (0, -bulletSpeed * Time.smoothDeltaTime, 0);
				}

				if (underwaterAttack) {
					// Underwater, sinking 3 units below the start restores the start height and
					// clears started, so Update does nothing until StartCopCar is called again.
					if (transform.position.y < bulletStartPos.y - 3) {
						transform.position = new Vector3 (transform.position.x, bulletStartPos.y, transform.position.z);
						started = false;
					}
				}

				if (!underwaterAttack) {
					// Otherwise, reaching the start height clamps the car there and sets jumpingUp
					// again for the next attack.
					if (transform.position.y < bulletStartPos.y) {
						transform.position = new Vector3 (transform.position.x, bulletStartPos.y, transform.position.z);
						
						if (!underwaterAttack) {	
							jumpingUp = true;
						}
					}
				}
			}
		} else {
			// Keeps the bullet on the car while not attacking, so the next shot leaves from the
			// car's position.
			bulletTransform.position = new Vector3(transform.position.x, transform.position.y, bulletTransform.position.z);

			if (bulletStartTimer > bulletStartDelay) {
				transform.Translate (currentSpeed * Time.smoothDeltaTime, 0, 0);

				if (setMaxXPos) {
					if (transform.position.x > maxXPos) {
						transform.position = new Vector3 (maxXPos, transform.position.y, transform.position.z);
					}
				}
			} else {
				bulletStartTimer += Time.smoothDeltaTime;
			}
		}
	}
}
