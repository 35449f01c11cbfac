/*
 * A ground piece that lands the player 1.25 units above its own y, keeping the player's x and z.
 */
using UnityEngine;

public class BrickPillar : Ground {

	public override void SnapPlayerToLandSurface (Transform thePlayer, Transform collisionPoint) {
		thePlayer.position = new Vector3 (thePlayer.position.x, transform.position.y + 1.25f, thePlayer.position.z);
	}

}
