using System.Text.RegularExpressions;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Check
{
	/// <summary>Not moved away by the game's hiding.</summary>
	public static bool Shown(Session s, string name) { return s.Find(name).transform.position.x > -500; }

	public static int Count(string log, string text) { return Regex.Matches(log, Regex.Escape(text)).Count; }
}
