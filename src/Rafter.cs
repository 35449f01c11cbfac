using UnityEngine;

/// <summary>
/// The girder the frog rides (tag "Rafter"). GamePlay sets its movement with InitPlatform and
/// locks the frog to it on landing.
/// </summary>
public class Rafter : MovingPlatform
{
	public Rafter()
	{
		// See the base class constructor for setting this up.
		initPlatformHorizontalVelocity = 1.5f;
		initPlatformVerticalVelocity = 1.5f;
		initPlatformMoveTimer = 0;
	}
}
