using UnityEngine;

public class Cloud : MovingPlatform
{
	/// <summary>
	/// Only sets the base class's starting velocities. No timer offset is applied.
	/// </summary>
	public Cloud()
	{
		// See the base class constructor for setting this up.
		// Here we set velocity and things specific to this class of object.
		initPlatformHorizontalVelocity = 2.0f;
		initPlatformVerticalVelocity = 2.0f;
		initPlatformMoveTimer = 0;
	}
}
