using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What blank filling cannot give, as data only. Roots: the script on "Main Camera" per build index.
/// Fields: per scene, by field name, or "Script.field" where names clash; an array element may have its own
/// entry "field[i]", else the array's entry applies to its elements.
/// </summary>
public static class SceneTable
{
	public class Entry
	{
		/// <summary>The game script the field's object carries (when the field's own type is wider or not a script).</summary>
		public string Script;
		public string Tag;
		/// <summary>localPosition (world for scene roots); default: the next free point of the grid.</summary>
		public Vector3? Position;
		/// <summary>localScale; default 0.3 for scene roots, world 0.3 for children.</summary>
		public Vector3? Scale;
		/// <summary>Length of a null array field (default 2).</summary>
		public int Length = 2;
		/// <summary>Blank children made under the object (named "field.child0"...).</summary>
		public int Children;
	}

	public static readonly Dictionary<int, string> Roots = new Dictionary<int, string>
	{
		[1] = "StartScene",
		[2] = "GamePlay",
		[3] = "ShopScript",
		[4] = "GiftBox",
		[5] = "SettingsScript",
	};

	public static readonly Dictionary<int, Dictionary<string, Entry>> Fields = new Dictionary<int, Dictionary<string, Entry>>
	{
		[1] = new Dictionary<string, Entry>
		{
		},
		[2] = new Dictionary<string, Entry>
		{
		},
		[3] = new Dictionary<string, Entry>
		{
		},
		[4] = new Dictionary<string, Entry>
		{
		},
		[5] = new Dictionary<string, Entry>
		{
		},
	};
}
