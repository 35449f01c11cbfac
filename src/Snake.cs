using UnityEngine;

/// <summary>
/// Park snake that slithers from its start to moveRadius to the left and back, faster at higher
/// scores. Frames, sounds and visibility come from EnemySimple under Cat-style names.
/// </summary>
public class Snake : EnemySimple
{
	const float snakeFrameTime = 0.2f;
	const float moveRadius = 1.5f;

	float snakeVelocity = 1.0f;
	float snakeVelocityEasy = 1.0f;
	float snakeVelocityMedium = 1.4f;
	float snakeVelocityHard = 1.8f;

	public void InitSnake(Vector3 startPos, int currentScore)
	{
		Initialize (startPos, currentScore);
	}

	public void EnableSnakeSounds()
	{
		EnableSounds();
	}

	public void DisableSnakeSounds()
	{
		DisableSounds();
	}

	protected override void OnInitialize()
	{
		SetFrameTime (snakeFrameTime);

		if (enemyStartScore > GlobalSettings.hardDifficultyScore) {
			snakeVelocity = snakeVelocityHard;
		} else if (enemyStartScore > GlobalSettings.mediumDifficultyScore) {
			snakeVelocity = snakeVelocityMedium;
		} else {
			snakeVelocity = snakeVelocityEasy;
		}
	}

	protected override void OnReset() {}

	protected override void OnUpdateMovement(Transform thePlayer)
	{
		Patrol (new Vector3 (-1, 0, 0), snakeVelocity, moveRadius);
	}

	protected override void OnUpdateFrame() {}
}
