/*
 * Builds a scene's objects from SceneTable before the game runs. Build makes the main camera and
 * adds the scene's root script from the Game assembly, then Fill walks that script's public
 * fields. Fill hands each empty field to Make or FillArray. Make creates assets directly, or makes
 * a Blank object and fills any script on it the same way, so the fields become a tree of child
 * objects. The shared `filling` map lets a field that points back to a script still being filled
 * reuse that script's object. `slot` places each blank on its own grid point. After filling, Build
 * applies the table's Parent links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>Builds scene n as Unity would load it: the root script on "Main Camera", its inspector fields filled.</summary>
public class Scenes
{
	/// <summary>
	/// Loaded once, when the class is first used; GetType on it returns null for a name it lacks,
	/// which the callers report instead of failing.
	/// </summary>
	static readonly Assembly game = Assembly.Load("Game");

	/// <summary>
	/// The current scene's field entries, keyed "Script.field" or "field" (array elements as
	/// "field[i]", Blank children as "name.childN").
	/// </summary>
	readonly Dictionary<string, SceneTable.Entry> table;
	/// <summary>
	/// Scripts whose fields are being filled right now, keyed by type; Fill adds its own type on
	/// entry and removes it on exit.
	/// </summary>
	readonly Dictionary<Type, MonoBehaviour> filling = new Dictionary<Type, MonoBehaviour>();
	/// <summary>
	/// Counts the blanks made so far, so each one gets the next grid point.
	/// </summary>
	int slot;

	Scenes(int scene)
	{
		SceneTable.Fields.TryGetValue(scene, out table);
		// A scene with no entries gets an empty table, so later lookups never meet null.
		table = table ?? new Dictionary<string, SceneTable.Entry>();
	}

	public static void Build(int n)
	{
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		// Camera at z = -10 looks at the grid of blanks, which lie at z = 0.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		string name;
		// The camera is made first, so it stays even when the scene or its script is missing.
		if (!SceneTable.Roots.TryGetValue(n, out name)) { Console.WriteLine("scene " + n + ": no such scene"); return; }
		Type type = game.GetType(name);
		if (type == null) { Console.WriteLine("scene " + n + ": script " + name + " is not in the build yet"); return; }
		Console.WriteLine("scene " + n + ": " + name);
		var scene = new Scenes(n);
		scene.Fill((MonoBehaviour)cam.AddComponent(type), null);
		// Parents are linked only after all filling, so both ends already exist; First throws when
		// no object has the name, so every entry with a Parent must name made objects.
		foreach (var e in scene.table)
			if (e.Value.Parent != null) Named(e.Key).transform.parent = Named(e.Value.Parent).transform;
	}

	static GameObject Named(string name) { return Runtime.Objects.First(o => o.name == name); }

	SceneTable.Entry Find(Type script, string field)
	{
		SceneTable.Entry e;
		// A script-qualified key wins: for field "ball" on script Player, "Player.ball" is tried
		// before "ball".
		return table.TryGetValue(script.Name + "." + field, out e) || table.TryGetValue(field, out e) ? e : null;
	}

	/// <summary>Every null public field (and null array element) of an engine or script type gets a blank object.</summary>
	void Fill(MonoBehaviour script, Transform parent)
	{
		Type type = script.GetType();
		filling[type] = script;
		foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Readonly fields and types Fillable rejects are left as they are.
			if (f.IsInitOnly || !Fillable(f.FieldType)) continue;
			SceneTable.Entry e = Find(type, f.Name);
			// An entry marked Empty keeps the field null.
			if (e != null && e.Empty) continue;
			object value = f.GetValue(script);
			// Only null fields are replaced; the cast compares through Unity's == so a destroyed
			// object also counts as empty, while a field that already holds an object is kept.
			if (f.FieldType.IsArray)
				f.SetValue(script, FillArray((Array)value, f.FieldType, f.Name, e, type, parent));
			else if (value == null || (value is UnityEngine.Object && (UnityEngine.Object)value == null))
				f.SetValue(script, Make(f.FieldType, f.Name, e, parent));
		}
		filling.Remove(type);
	}

	Array FillArray(Array array, Type arrayType, string name, SceneTable.Entry e, Type script, Transform parent)
	{
		// A missing array is created with the entry's Length, or 2 elements when there is no
		// entry.
		array = array ?? Array.CreateInstance(arrayType.GetElementType(), e != null ? e.Length : 2);
		for (int i = 0; i < array.Length; i++)
		{
			object v = array.GetValue(i);
			string element = name + "[" + i + "]";
			// Each element looks up its own entry ("grid[1]", then "grid[1][0]" for nested arrays)
			// and otherwise takes the array's entry.
			SceneTable.Entry ee = Find(script, element) ?? e;
			if (arrayType.GetElementType().IsArray)
				array.SetValue(FillArray((Array)v, arrayType.GetElementType(), element, ee, script, parent), i);
			else if (v == null || (v is UnityEngine.Object && (UnityEngine.Object)v == null))
				array.SetValue(Make(arrayType.GetElementType(), element, ee, parent), i);
		}
		return array;
	}

	static bool Fillable(Type t)
	{
		while (t.IsArray) t = t.GetElementType();
		return t == typeof(GameObject) || t == typeof(Material) || t == typeof(AudioClip)
			|| typeof(Component).IsAssignableFrom(t) || typeof(Texture).IsAssignableFrom(t);
	}

	object Make(Type type, string name, SceneTable.Entry e, Transform parent)
	{
		// Assets are made on their own, with no GameObject, and named after the field.
		if (type == typeof(Material)) return new Material { name = name };
		if (type == typeof(AudioClip)) return new AudioClip { name = name };
		if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(4, 4, TextureFormat.ARGB32, false) { name = name };
		// The entry's Script wins; otherwise a field typed as a script uses that type, and plain
		// component types such as Transform get no script.
		Type script = e != null && e.Script != null ? game.GetType(e.Script) : typeof(MonoBehaviour).IsAssignableFrom(type) ? type : null;
		if (e != null && e.Script != null && script == null)
			Console.WriteLine("fill " + name + ": script " + e.Script + " is not in the build yet");
		MonoBehaviour existing;
		GameObject go;
		// A script still being filled is reused rather than made again; this ends the loop when
		// two scripts point at each other.
		if (script != null && filling.TryGetValue(script, out existing)) go = existing.gameObject;
		else
		{
			go = Blank(name, e, parent);
			if (script != null)
			{
				if (script.IsAbstract) Console.WriteLine("fill " + name + ": " + script.Name + " is abstract; the table must name a script");
				else Fill((MonoBehaviour)go.AddComponent(script), go.transform);
			}
		}
		// A field of an abstract type whose blank has no matching component gets null.
		return type == typeof(GameObject) ? go : go.GetComponent(type) ?? (type.IsAbstract ? null : go.AddComponent(type));
	}

	/// <summary>
	/// A blank object with the plain components, at its own point of a 0.4 grid over the view, scale 0.3, so that no two
	/// touch; children (the fields of a script on a blank object) follow their parent on the grid. A child made for
	/// Children takes the entry named "field.childN", if the table has one, and the script it names.
	/// </summary>
	GameObject Blank(string name, SceneTable.Entry e, Transform parent)
	{
		var go = new GameObject(name);
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name };
		go.AddComponent<Collider>().center = e != null ? e.ColliderCenter : Vector3.zero;
		go.AddComponent<AudioSource>().clip = new AudioClip { name = name };
		go.AddComponent<TextMesh>();
		go.AddComponent<ParticleEmitter>();
		if (e != null && e.Tag != null) go.tag = e.Tag;
		// The grid is 37 points wide: slot 38 is column 1, row 1, at (-6.8, 4.2); column 36 is at
		// x = 7.2.
		int column = slot % 37, row = slot / 37;
		slot++;
		go.transform.position = new Vector3(-7.2f + 0.4f * column, 4.6f - 0.4f * row, 0);
		go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		go.transform.parent = parent;
		// The entry's Position and Scale are set after parenting, as local values, and override
		// the grid.
		if (e != null && e.Position != null) go.transform.localPosition = e.Position.Value;
		if (e != null && e.Scale != null) go.transform.localScale = e.Scale.Value;
		for (int i = 0; e != null && i < e.Children; i++)
		{
			SceneTable.Entry child;
			// A child with no entry gets plain components only.
			table.TryGetValue(name + ".child" + i, out child);
			GameObject c = Blank(name + ".child" + i, child, go.transform);
			if (child != null && child.Script != null) Fill((MonoBehaviour)c.AddComponent(game.GetType(child.Script)), c.transform);
		}
		return go;
	}
}
