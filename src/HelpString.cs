using UnityEngine;

/// <summary>
/// Text shortcuts.
/// </summary>
public static class HelpString
{
	public static string Concat(params string[] parts)
	{
		return string.Concat(parts);
	}
}
