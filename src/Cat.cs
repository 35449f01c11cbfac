/*
 * An enemy cat that animates by showing one of six frame transforms and swaps the frame every
 * catFrameDelay seconds in Update. InitCat sets its start position and its difficulty values from
 * the score. UpdateMovement starts the chase once, when the player has passed the cat within a
 * window. The cat then walks right until a LandEnd trigger stops it. SetAttacking switches it to
 * the attack frames, and from then on UpdateMovement does not move it.
 */
using UnityEngine;

public class Cat : MonoBehaviour
{
	public Transform buzzSound;

	public Transform walkingLeftFrame1;
	public Transform walkingLeftFrame2;

	public Transform walkingRightFrame1;
	public Transform walkingRightFrame2;

	public Transform attackingFrame1;
	public Transform attackingFrame2;

	Vector3 catStartPos;
	Vector3 moveVector = new Vector3 (0, 0, 0);

	bool walkingLeft = true;
	bool attacking = false;

	bool startedChasing = false;

	/// <summary>
	/// Velocities are negative and the chase moves by their negation, so a larger magnitude gives a
	/// faster chase.
	/// </summary>
	float catVelocity = -1.8f;
	float catVelocityEasy = -1.8f;
	float catVelocityMedium = -2.0f;
	float catVelocityHard = -2.1f;

	float moveRadius = 2.9f;
	float hardMoveRadius = 4.0f;
	float easyMoveRadius = 2.7f;

	float catActivationDistance = 1.3f;
	float catActivationDistanceHard;
	float catActivationDistanceEasy = 1.3f;
	float catActivationDistanceMedium = 0.6f;

	float catFrameTimer = 0.0f;
	float catFrameDelay = 0.3f;
	float catFrameAttackingDelay = 0.3f;
	bool frameOneOn = true;

	bool disabled = false;

	int collisionCount = 0;

	bool reachedEndOfLand = false;

	bool eelGrounded = false;

	bool catSoundDisabled = true;

	public void ResetCat()
	{
		startedChasing = false;
		walkingLeft = true;
		catVelocity = -1.8f;
		moveVector = new Vector3 (0, 0, 0);

		reachedEndOfLand = false;
	}

	public void DisableCat()
	{
		disabled = true;
	}

	public void InitCat(Vector3 startPos, int currentScore)
	{
		ResetCat();

		catStartPos = startPos;

		// The comparisons are strict, so a score exactly equal to a threshold falls to the next
		// band down.
		if (currentScore > GlobalSettings.hardDifficultyScore) {
			catVelocity = catVelocityHard;
			catActivationDistance = catActivationDistanceHard;
		} else if (currentScore > GlobalSettings.mediumDifficultyScore) {
			catVelocity = catVelocityMedium;
			catActivationDistance = catActivationDistanceMedium;
		}
		else {
			catVelocity = catVelocityEasy;
			catActivationDistance = catActivationDistanceEasy;
		}

		moveRadius = easyMoveRadius;
	}

	void Start()
	{
		UpdateFrame ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (disabled) return;

		// The timer is reset to zero rather than reduced by the delay, so any time left over past
		// the delay is dropped.
		catFrameTimer += Time.smoothDeltaTime;
		if (catFrameTimer >= catFrameDelay) {
			UpdateFrame();
			catFrameTimer = 0.0f;
		}
	}

	// --- below is specific for Cat update ---

	void HideAllFrames()
	{
		Helpers.HideItem (walkingLeftFrame1);
		Helpers.HideItem (walkingLeftFrame2);

		Helpers.HideItem (walkingRightFrame1);
		Helpers.HideItem (walkingRightFrame2);

		Helpers.HideItem (attackingFrame1);
		Helpers.HideItem (attackingFrame2);
	}

	void UpdateFrame()
	{
		if (attacking)
		{
			if (frameOneOn) {
				HideAllFrames ();
				Helpers.ShowItem (attackingFrame1);
			}
			else {
				HideAllFrames ();
				Helpers.ShowItem (attackingFrame2);
			}
		}
		else if (walkingLeft)
		{
			if (frameOneOn) {
				HideAllFrames ();
				Helpers.ShowItem (walkingLeftFrame2);
			}
			else {
				HideAllFrames ();
				Helpers.ShowItem (walkingLeftFrame1);
			}
		} else
		{
			if (frameOneOn) {
				HideAllFrames ();
				Helpers.ShowItem (walkingRightFrame2);
			}
			else {
				HideAllFrames ();
				Helpers.ShowItem (walkingRightFrame1);
			}
		}

		// Flipping the flag after drawing makes each call alternate between the two frames of the
		// current pose.
		frameOneOn = !frameOneOn;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "LandEnd") {
			Debug.Log("CAT REACHED END OF LAND HERE ------------------------");
			reachedEndOfLand = true;
		}
	}

	public bool IsVisible()
	{
		if (walkingRightFrame1.renderer.isVisible ||
		    walkingRightFrame2.renderer.isVisible ||
		    walkingLeftFrame1.renderer.isVisible ||
		    walkingLeftFrame2.renderer.isVisible ||
		    attackingFrame1.renderer.isVisible ||
		    attackingFrame2.renderer.isVisible)
		{
			return true;
		}

		return false;
	}

	public void DisableCatSounds()
	{
		catSoundDisabled = true;
	}

	public void EnableCatSounds()
	{
		catSoundDisabled = false;
	}

	public void SetAttacking(bool isAttacking, Vector3 victimPosition)
	{
		attacking = isAttacking;

		// This takes the lower y of the two.
		float lowerY = Mathf.Min (transform.position.y, victimPosition.y);

		// Moves the cat halfway to the victim on x (cat at 4 and victim at 6 gives 5), at the
		// lower of the two heights.
		transform.position = new Vector3 ((victimPosition.x + transform.position.x) / 2.0f, lowerY, transform.position.z);

		catFrameDelay = catFrameAttackingDelay;
		// Setting the timer equal to the delay makes the next Update swap frames at once.
		catFrameTimer = catFrameDelay;
	}

	public void UpdateMovement(Transform thePlayer)
	{
		if (attacking) return;

		// To activate, the cat must trail the player by more than the activation distance but by
		// less than that distance plus 20. For example, with 1.3 and the player at x 10, the cat's
		// x must lie between -11.3 and 8.7. startedChasing makes this happen once.
		if (transform.position.x < (thePlayer.position.x - catActivationDistance)) {
			if (transform.position.x > (thePlayer.position.x - catActivationDistance - 20.0f) && !startedChasing) {
				startedChasing = true;
				moveVector.x = -catVelocity;

				moveVector.y = 0.0f;
				walkingLeft = false;

				UpdateFrame ();
			}
		}

		// Movement is velocity times the smoothed frame time, so speed is measured in units per
		// second.
		if (startedChasing && !reachedEndOfLand) {
			transform.position = new Vector3 (transform.position.x + moveVector.x * Time.smoothDeltaTime, 
			                                        transform.position.y + moveVector.y * Time.smoothDeltaTime, transform.position.z);

			float startX = catStartPos.x;
			float currentX = transform.position.x;

			bool moveDown = false;
		}
	}

	public bool IsChasing()
	{
		return startedChasing;
	}
}
