using UnityEngine;

/// <summary>
/// Random index into a set of count things.
/// </summary>
public class randIndex
{
	int count;

	public randIndex(int count)
	{
		this.count = count;
	}

	/// <summary>
	/// Any index from 0 to count - 1, each as likely.
	/// </summary>
	public int next { get { return Random.Range(0, count); } }

	public int ForcedTo(int index)
	{
		return index;
	}
}
