using UnityEngine;

/// <summary>
/// Park spider that drops on its thread from its start to dropRadius below and climbs back,
/// faster at higher scores. Frames, sounds and visibility come from EnemySimple under Cat-style
/// names.
/// </summary>
public class Spider : EnemySimple
{
	const float spiderFrameTime = 0.25f;
	const float dropRadius = 1.5f;

	float spiderVelocity = 1.0f;
	float spiderVelocityEasy = 1.0f;
	float spiderVelocityMedium = 1.5f;
	float spiderVelocityHard = 2.0f;

	public void InitSpider(Vector3 startPos, int currentScore)
	{
		Initialize (startPos, currentScore);
	}

	public void EnableSpiderSounds()
	{
		EnableSounds();
	}

	public void DisableSpiderSounds()
	{
		DisableSounds();
	}

	protected override void OnInitialize()
	{
		SetFrameTime (spiderFrameTime);

		if (enemyStartScore > GlobalSettings.hardDifficultyScore) {
			spiderVelocity = spiderVelocityHard;
		} else if (enemyStartScore > GlobalSettings.mediumDifficultyScore) {
			spiderVelocity = spiderVelocityMedium;
		} else {
			spiderVelocity = spiderVelocityEasy;
		}
	}

	protected override void OnReset() {}

	protected override void OnUpdateMovement(Transform thePlayer)
	{
		Patrol (Vector3.down, spiderVelocity, dropRadius);
	}

	protected override void OnUpdateFrame() {}
}
