/*
 * Builds error-message strings for the log by joining the given values and labels with fixed
 * wording; nothing here writes to the log itself.
 */
using UnityEngine;

/// <summary>
/// Error texts for the log.
/// </summary>
public static class HelpProof
{
	public static string ErrorUnexpected(object value, string what)
	{
		return "Unexpected " + what + ": " + value;
	}

	public static string ErrorUnhandled(object value, string what, string where)
	{
		return "Unhandled " + what + " " + value + " in " + where;
	}

	public static string ErrorNull(GameObject obj, string what, string owner)
	{
		return what + " is null in " + owner;
	}

	public static string ErrorButton(Transform button)
	{
		// A null button throws here, before any text is built.
		return "Button " + button.name + " has no action";
	}
}
