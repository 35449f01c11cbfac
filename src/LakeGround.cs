using UnityEngine;

/// <summary>
/// Lake slice: the frog over it is in the lake, and below the water surface it swims.
/// </summary>
public class LakeGround : Ground
{
	public Transform waterSurface;

	public override bool IsInLakeTerrain(Transform thePlayer, float sliceWidth)
	{
		return IsPlayerOver (thePlayer, sliceWidth);
	}

	public override bool IsInLakeWater(Transform thePlayer, float sliceWidth)
	{
		return IsPlayerOver (thePlayer, sliceWidth) && thePlayer.position.y < waterSurface.position.y;
	}
}
