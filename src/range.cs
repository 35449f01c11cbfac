using UnityEngine;

/// <summary>
/// A span from min to max.
/// </summary>
public class range
{
	float min, max;

	public range(float min, float max)
	{
		this.min = min;
		this.max = max;
	}

	public float random { get { return Random.Range(min, max); } }

	/// <summary>
	/// 0 gives min, 1 gives max.
	/// </summary>
	public float FromPercent(float percent)
	{
		return min + percent * (max - min);
	}
}
