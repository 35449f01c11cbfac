using UnityEngine;

/// <summary>
/// Base of every walkable piece in platformBuffer. GamePlay calls UpdateMovement on each piece
/// every frame and asks which terrain the frog is over; a plain piece stands still and is none.
/// </summary>
public class Platform : MonoBehaviour
{
	public enum PlatformType
	{
		PLATFORM_NONE,
		PLATFORM_LEFT_RIGHT,
		PLATFORM_UP_DOWN,
		PLATFORM_FALL
	}

	protected bool lockedToPlatform = false;

	public bool GetLockedToPlatform()
	{
		return lockedToPlatform;
	}

	/// <summary>
	/// While locked, a moving piece carries the frog with it.
	/// </summary>
	public virtual void SetLockedToPlatform(bool isLocked, Transform thePlayer)
	{
		lockedToPlatform = isLocked;
	}

	public virtual void UpdateMovement(Transform thePlayer)
	{
	}

	public virtual bool IsInLowerTerrain(Transform thePlayer, float sliceWidth)
	{
		return false;
	}

	public virtual bool IsInLakeTerrain(Transform thePlayer, float sliceWidth)
	{
		return false;
	}

	public virtual bool IsInLakeWater(Transform thePlayer, float sliceWidth)
	{
		return false;
	}
}
