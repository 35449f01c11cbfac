using UnityEngine;

/// <summary>
/// Repeating countdown read once a frame: tick is true once each time the length has passed since
/// the last tick (or Reset), and the count restarts from there.
/// </summary>
public class ticker
{
	float length;
	float start;

	public ticker(float length)
	{
		this.length = length;
		Reset();
	}

	public void Reset()
	{
		start = Time.time;
	}

	public void SetLength(float length)
	{
		this.length = length;
	}

	public void SetLength(float length, bool reset)
	{
		this.length = length;
		if (reset)
			Reset();
	}

	public bool tick
	{
		get
		{
			if (Time.time - start < length)
				return false;
			Reset();
			return true;
		}
	}

	/// <summary>
	/// 0 just after a tick, 1 when the next is due.
	/// </summary>
	public float percentElapsed { get { return Mathf.Clamp01((Time.time - start) / length); } }

	public float percentLeft { get { return 1f - percentElapsed; } }
}
