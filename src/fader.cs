using UnityEngine;

/// <summary>
/// Rises from 0 to 1 over its length, counted from the first read of value.
/// </summary>
public class fader
{
	float length;
	float start;
	bool started;

	public fader(float length)
	{
		this.length = length;
	}

	public float value { get { return Mathf.Clamp01(elapsed / length); } }

	public bool hasElapsed { get { return started && elapsed >= length; } }

	float elapsed
	{
		get
		{
			if (!started)
			{
				started = true;
				start = Time.time;
			}
			return Time.time - start;
		}
	}
}
