using UnityEngine;

/// <summary>
/// A chance between 0 and 1; each read of roll is a new throw.
/// </summary>
public class randChance
{
	float chance;

	public randChance(float chance)
	{
		this.chance = chance;
	}

	public bool roll { get { return HelpMath.RollAgainst(chance); } }
}
