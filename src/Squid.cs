using UnityEngine;

/// <summary>
/// Lake squid: swims up from its start to swimRadius above it and back, faster at higher scores.
/// </summary>
public class Squid : EnemySimple
{
	const float squidFrameTime = 0.25f;
	const float swimRadius = 1.5f;

	float squidVelocity = 1.0f;
	float squidVelocityEasy = 1.0f;
	float squidVelocityMedium = 1.3f;
	float squidVelocityHard = 1.6f;

	protected override void OnInitialize()
	{
		SetFrameTime (squidFrameTime);

		if (enemyStartScore > GlobalSettings.hardDifficultyScore) {
			squidVelocity = squidVelocityHard;
		} else if (enemyStartScore > GlobalSettings.mediumDifficultyScore) {
			squidVelocity = squidVelocityMedium;
		} else {
			squidVelocity = squidVelocityEasy;
		}
	}

	protected override void OnReset() {}

	protected override void OnUpdateMovement(Transform thePlayer)
	{
		Patrol (Vector3.up, squidVelocity, swimRadius);
	}

	protected override void OnUpdateFrame() {}
}
