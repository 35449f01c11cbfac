using UnityEngine;

/// <summary>
/// Park slice: the lower terrain, over which GamePlay pans the camera down.
/// </summary>
public class ParkGround : Ground
{
	public override bool IsInLowerTerrain(Transform thePlayer, float sliceWidth)
	{
		return IsPlayerOver (thePlayer, sliceWidth);
	}
}
