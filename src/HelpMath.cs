using UnityEngine;

/// <summary>
/// Number shortcuts. Percents run from 0 to 1.
/// </summary>
public static class HelpMath
{
	/// <summary>
	/// 0 to 1.
	/// </summary>
	public static float RandomFloat()
	{
		return Random.Range(0f, 1f);
	}

	/// <summary>
	/// min to max, both included.
	/// </summary>
	public static int RandomInt(int min, int max)
	{
		return Random.Range(min, max + 1);
	}

	/// <summary>
	/// True with the given chance, e.g. 0.1 is true one time in ten.
	/// </summary>
	public static bool RollAgainst(float chance)
	{
		return Random.Range(0f, 1f) < chance;
	}

	public static float FromPercent(float percent, float min, float max)
	{
		return min + percent * (max - min);
	}

	public static float FromPercent(float percent, float max)
	{
		return percent * max;
	}

	/// <summary>
	/// 0.25 gives 0.75.
	/// </summary>
	public static float Inverse(float percent)
	{
		return 1f - percent;
	}

	/// <summary>
	/// Eases a 0-1 value at its start, its end or both.
	/// </summary>
	public static float Smooth(float percent, bool smoothStart, bool smoothEnd)
	{
		if (smoothStart && smoothEnd)
			return percent * percent * (3f - 2f * percent);
		if (smoothStart)
			return percent * percent;
		if (smoothEnd)
			return 1f - (1f - percent) * (1f - percent);
		return percent;
	}
}
