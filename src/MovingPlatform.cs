using UnityEngine;

/// <summary>
/// A platform that moves left-right or up-down, turning every platformMoveTime seconds, or falls
/// once the frog lands on it. A locked frog is moved by the same step as the platform.
/// </summary>
public class MovingPlatform : Platform
{
	protected float initPlatformHorizontalVelocity;
	protected float initPlatformVerticalVelocity;
	protected float initPlatformMoveTimer;

	float platformMoveTime;
	float platformFallVelocity;

	PlatformType platformType = PlatformType.PLATFORM_NONE;
	Vector3 moveVector = new Vector3 (0, 0, 0);
	float moveTimer = 0.0f;

	/// <summary>
	/// Defaults; a subclass constructor then sets its own starting velocities and timer offset.
	/// </summary>
	public MovingPlatform()
	{
		initPlatformHorizontalVelocity = 1.0f;
		initPlatformVerticalVelocity = 1.0f;
		initPlatformMoveTimer = 0;

		platformMoveTime = 1.5f;
		platformFallVelocity = 2.0f;
	}

	/// <summary>
	/// The starting velocities are scaled by score: 1.25 times above medium, 1.5 times above
	/// hard. A falling platform stays still until the frog lands on it.
	/// </summary>
	public void InitPlatform(PlatformType theType, int currentScore)
	{
		platformType = theType;
		lockedToPlatform = false;
		moveTimer = initPlatformMoveTimer;

		float speed = 1.0f;
		if (currentScore > GlobalSettings.hardDifficultyScore) {
			speed = 1.5f;
		} else if (currentScore > GlobalSettings.mediumDifficultyScore) {
			speed = 1.25f;
		}

		moveVector = new Vector3 (0, 0, 0);
		if (platformType == PlatformType.PLATFORM_LEFT_RIGHT) {
			moveVector.x = initPlatformHorizontalVelocity * speed;
		} else if (platformType == PlatformType.PLATFORM_UP_DOWN) {
			moveVector.y = initPlatformVerticalVelocity * speed;
		}
	}

	public override void SetLockedToPlatform(bool isLocked, Transform thePlayer)
	{
		base.SetLockedToPlatform (isLocked, thePlayer);

		if (isLocked && platformType == PlatformType.PLATFORM_FALL) {
			moveVector.y = -platformFallVelocity;
		}
	}

	public override void UpdateMovement(Transform thePlayer)
	{
		Vector3 step = moveVector * Time.smoothDeltaTime;
		transform.position = transform.position + step;

		if (lockedToPlatform) {
			thePlayer.position = thePlayer.position + step;
		}

		// Falling never turns back.
		if (platformType == PlatformType.PLATFORM_FALL) return;

		moveTimer += Time.smoothDeltaTime;
		if (moveTimer >= platformMoveTime) {
			moveTimer = 0.0f;
			moveVector = -moveVector;
		}
	}
}
