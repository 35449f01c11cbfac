/*
 * Snaps the landing player to 1.3 units above this ground's Y.
 */
using UnityEngine;

public class ShortBuildingGround : Ground
{
	public override void SnapPlayerToLandSurface(Transform thePlayer, Transform collisionPoint)
	{
		thePlayer.position = new Vector3(thePlayer.position.x, transform.position.y + 1.3f, thePlayer.position.z);
	}
}
