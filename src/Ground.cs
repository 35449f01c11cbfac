using UnityEngine;

/// <summary>
/// A ground slice (tag "Land"). Landing on it puts the frog on its surface.
/// </summary>
public class Ground : Platform
{
	/// <summary>
	/// Marks the slice's surface; only the default SnapPlayerToLandSurface reads it.
	/// </summary>
	public Transform collisionPoint;

	public void SetLanded(bool isLanded, Transform thePlayer)
	{
		if (isLanded) {
			SnapPlayerToLandSurface (thePlayer, collisionPoint);
		}
	}

	/// <summary>
	/// Puts the player at the height of the collision point, keeping its own x and z. Slices whose
	/// surface sits at a fixed height above their origin override this.
	/// </summary>
	public virtual void SnapPlayerToLandSurface (Transform thePlayer, Transform collisionPoint)
	{
		thePlayer.position = new Vector3 (thePlayer.position.x, collisionPoint.position.y, thePlayer.position.z);
	}

	/// <summary>
	/// The slice is centred on its position, so a slice at x 10 of width 3 covers 8.5 to 11.5.
	/// </summary>
	protected bool IsPlayerOver(Transform thePlayer, float sliceWidth)
	{
		return thePlayer.position.x >= transform.position.x - sliceWidth / 2.0f &&
			thePlayer.position.x < transform.position.x + sliceWidth / 2.0f;
	}
}
