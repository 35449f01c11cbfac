using UnityEngine;

/// <summary>
/// A number with a text (a frog's explode parts: the texture index and how many parts).
/// </summary>
public class intString
{
	public int valueInt;
	public string valueString;

	public intString(int valueInt, string valueString)
	{
		this.valueInt = valueInt;
		this.valueString = valueString;
	}
}
