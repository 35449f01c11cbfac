/*
 * A ground piece that lands the player 2.6 units above its own y, keeping the player's x and z.
 */
using UnityEngine;

public class BuildingGround : Ground
{
	public override void SnapPlayerToLandSurface (Transform thePlayer, Transform collisionPoint) {
		thePlayer.position = new Vector3 (thePlayer.position.x, transform.position.y + 2.6f, thePlayer.position.z);
	}
}
