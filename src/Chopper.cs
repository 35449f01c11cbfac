/*
 * An enemy chopper that swaps between an on frame and an off frame every 0.09 seconds and can play
 * its buzz sound on each swap. Each UpdateMovement call moves it vertically around its start
 * height. InitChopper resets it and chooses the climb height and speed from the score.
 * GroundChopper stops it from turning back up at the bottom.
 */
using UnityEngine;

public class Chopper : MonoBehaviour
{
	public Transform buzzSound;

	public Transform chopperOnFrame;
	public Transform chopperOffFrame;

	Vector3 chopperStartPos;
	/// <summary>
	/// It first climbs at 5 units per second; after the first turn the speed is chopperVelocity.
	/// </summary>
	Vector3 moveVector = new Vector3 (0, 5, 0);

	bool movingUp = true;
	bool chopperOn = true; // while the engines are on, toggle between the two frames
	bool chopperGrounded = false;

	float chopperVelocity = 4.0f;

	float moveDownRadius = 0.5f;
	float hardMoveDownRadius = 0.5f;
	float mediumMoveDownRadius = 0.5f;
	float easyMoveDownRadius = 0.5f;

	float moveUpRadius = 2.9f;
	float hardMoveUpRadius = 3.5f;
	float mediumMoveUpRadius = 3.0f;
	float easyMoveUpRadius = 2.0f;

	float chopperFrameTimer = 0.0f;
	float chopperFrameDelay = 0.09f;

	int collisionCount = 0;

	bool chopperSoundDisabled = true;

	public void ResetChopper()
	{
		chopperGrounded = false;
		chopperSoundDisabled = true;

		moveVector = new Vector3 (0, 5, 0);

		moveUpRadius = 2.9f;
		moveDownRadius = 0.5f;

		movingUp = true;
		chopperFrameTimer = 0.0f;
		chopperOn = true;

		collisionCount = 0;
	}

	/// <summary>
	/// Must be called before UpdateMovement, which measures travel from chopperStartPos.
	/// </summary>
	public void InitChopper(Vector3 startPos, int currentScore)
	{
		ResetChopper();

		chopperStartPos = startPos;

		// The bands are compared against score thresholds.
		if (currentScore > GlobalSettings.hardDifficultyScore) {
			moveUpRadius = hardMoveUpRadius;
			moveDownRadius = hardMoveDownRadius;
			chopperVelocity = 3.5f;
		} else if (currentScore > GlobalSettings.mediumDifficultyScore) {
			moveUpRadius = mediumMoveUpRadius;
			moveDownRadius = mediumMoveDownRadius;
			chopperVelocity = 3.0f;
		} else {
			moveUpRadius = easyMoveUpRadius;
			moveDownRadius = easyMoveDownRadius;
			chopperVelocity = 2.75f;
		}
	}

	void Start()
	{
		ToggleFrame();
	}

	// Update is called once per frame
	void Update ()
	{
		chopperFrameTimer += Time.smoothDeltaTime;
		if (chopperFrameTimer >= chopperFrameDelay) {
			ToggleFrame();
			chopperFrameTimer = 0.0f;
		}

	}

	// --- below is specific for Chopper update ---

	void ToggleFrame()
	{
		if (chopperOn) {
			Helpers.HideItem (chopperOffFrame);
			Helpers.ShowItem (chopperOnFrame);
		}
		else {
			Helpers.HideItem (chopperOnFrame);
			Helpers.ShowItem (chopperOffFrame);
		}

		// Sound plays only when it is enabled both globally and for this chopper; ResetChopper
		// turns it off until EnableChopperSounds.
		if (GlobalSettings.soundEnabled && !chopperSoundDisabled) {
			buzzSound.audio.Play();
		}

		chopperOn = !chopperOn;
	}

	void OnTriggerEnter(Collider other)
	{

	}

	public bool IsVisible()
	{
		if (chopperOnFrame.renderer.isVisible ||
			chopperOffFrame.renderer.isVisible)
		{
			return true;
		}

		return false;
	}

	public void GroundChopper()
	{
		chopperGrounded = true;
	}

	public void DisableChopperSounds()
	{
		chopperSoundDisabled = true;
	}

	public void EnableChopperSounds()
	{
		chopperSoundDisabled = false;
	}

	public void UpdateMovement(Transform thePlayer)
	{
		transform.position = new Vector3 (transform.position.x + moveVector.x * Time.smoothDeltaTime, 
		                                  transform.position.y + moveVector.y * Time.smoothDeltaTime, transform.position.z);

		float startY = chopperStartPos.y;
		float currentY = transform.position.y;

		bool moveDown = false;

		if (movingUp) {
			moveDown = true;

			// While climbing, the chopper reverses once it is moveUpRadius above the start. For
			// example, a start at y 1 with radius 2 turns at y 3.
			if ((currentY - startY) >= moveUpRadius) {

				moveVector.y = -chopperVelocity;
				moveVector.x = 0;

				// Clamping removes any overshoot from a large frame step, so the turning point
				// stays fixed.
				transform.position = new Vector3 (transform.position.x, startY + moveUpRadius, transform.position.z);

				movingUp = false;
			}
		} else if ((startY - currentY) >= moveDownRadius && !chopperGrounded) {

			moveVector.y = chopperVelocity;
			moveVector.x = 0;

			transform.position = new Vector3 (transform.position.x, startY - moveDownRadius, transform.position.z);

			movingUp = true;
		}
	}
}
