using UnityEngine;

/// <summary>
/// A fader that rises in steps: with 5 steps the value goes 0, 0.2, 0.4 ... 1.
/// </summary>
public class stepper : fader
{
	int steps;
	int lastStep = -1;

	public stepper(float length, int steps) : base(length)
	{
		this.steps = steps;
	}

	public new float value { get { return (float)step / steps; } }

	/// <summary>
	/// True on the first read after the step changed (and on the very first read).
	/// </summary>
	public bool hasChanged
	{
		get
		{
			int now = step;
			bool changed = (now != lastStep);
			lastStep = now;
			return changed;
		}
	}

	int step { get { return (int)(base.value * steps); } }
}
