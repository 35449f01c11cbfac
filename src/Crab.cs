/*
 * An EnemySimple crab that sets a 0.15-second frame time on initialize; its other hooks do
 * nothing.
 */
using UnityEngine;

public class Crab : EnemySimple {

	const float crabFrameTime = 0.15f; // speed to begin with

	protected override void OnInitialize() {
		SetFrameTime (crabFrameTime);
	}

	protected override void OnReset() {}

	protected override void OnUpdateMovement(Transform thePlayer) {}

	protected override void OnUpdateFrame() {}
}
