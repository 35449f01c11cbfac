/*
 * Runs the game for the start program, one session at a time. The constructor sends console output
 * to both the log and the real output. It then resets Runtime and the game's static state,
 * installs Scenes.Build as the scene builder, loads the scene and runs one frame. Run and Do turn
 * text commands into mouse, key and alert input and advance Runtime frame by frame. Once the game
 * has asked to quit, no further commands or frames are run. Show, Find and Log read back what the
 * game shows and printed, and End closes the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// One run of the game as the start program drives it: resets the engine, loads a scene, runs commands
/// (tap NAME, tap, press NAME, press, release, key KEY, alert BUTTON, wait SECONDS, show) and keeps what was printed.
/// </summary>
public class Session
{
	/// <summary>
	/// Taken when the class is first used, before any Tee is installed, so a later session echoes
	/// to the console and not into an earlier session's Tee.
	/// </summary>
	static readonly TextWriter stdout = Console.Out;
	readonly StringBuilder log = new StringBuilder();

	public Session(int scene, string saveDir)
	{
		// Installed first, so output printed during the reset and the load is logged too.
		Console.SetOut(new Tee(log, stdout));
		Runtime.Reset();
		Directory.CreateDirectory(saveDir);
		// The directory exists before its full path is handed to the game.
		Runtime.PersistentDataPath = Path.GetFullPath(saveDir);
		// Static state is reset before the scene loads, so the new scene's scripts start from
		// fresh values.
		NewProcess();
		// The builder must be set before LoadLevel, which builds the scene through it.
		Runtime.BuildScene = Scenes.Build;
		Runtime.LoadLevel(scene);
		Runtime.Frame();
	}

	/// <summary>The static state of the game and the plug-ins as a new process has it: defaults, then the static initialisers.</summary>
	public static void NewProcess()
	{
		// Types are handled one at a time, in the order GetTypes returns them: fields reset, then
		// the initializer run again.
		foreach (Type type in typeof(GamePlay).Assembly.GetTypes().Concat(typeof(GoogleIAB).Assembly.GetTypes()))
		{
			// An open generic type's static fields cannot be set, so it is skipped.
			if (type.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (type.TypeInitializer == null) continue;
			// A dynamic method in the type's module with visibility checks skipped may call the
			// private static constructor directly; running it assigns the initial values again,
			// readonly ones included.
			var rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			rerun.Invoke(null, null);
		}
	}

	public int LoadedLevel { get { return Application.loadedLevel; } }
	/// <summary>Everything printed since the session started.</summary>
	public string Log { get { return log.ToString(); } }
	public List<Exception> Exceptions { get { return Runtime.Exceptions; } }
	/// <summary>The game called Application.Quit.</summary>
	public bool Quit { get { return Runtime.QuitRequested; } }

	public GameObject Find(string name) { return Runtime.Objects.FirstOrDefault(o => o.name == name); }

	public void Run(string lines)
	{
		// Each line is run in turn until the game quits; a trailing "\r" is removed by Do's Trim.
		foreach (string line in lines.Split('\n'))
			if (!Quit) Do(line);
	}

	public void Do(string command)
	{
		command = command.Trim();
		// Blank lines and "#" comments are neither run nor echoed.
		if (command.Length == 0 || command.StartsWith("#")) return;
		Console.WriteLine("> " + command);
		// Splits at the first space: "tap Play Button" gives verb "tap" and arg "Play Button".
		int space = command.IndexOf(' ');
		string verb = space < 0 ? command : command.Substring(0, space);
		string arg = space < 0 ? null : command.Substring(space + 1).Trim();
		switch (verb)
		{
			case "tap":
				// With no name, the tap goes to a spot no collider covers.
				Vector3? point = arg == null ? EmptySpot() : PointOf(arg);
				if (point == null) return;
				Runtime.MousePosition = point.Value;
				Runtime.MouseHeld = true;
				// Held for one frame, released, then two frames, so the game sees the press, the
				// release and what follows.
				Frames(1);
				Runtime.MouseHeld = false;
				Frames(2);
				break;
			case "press":
				point = arg == null ? EmptySpot() : PointOf(arg);
				if (point == null) return;
				Runtime.MousePosition = point.Value;
				Runtime.MouseHeld = true;
				Frames(1);
				// The mouse stays held until a "release" command.
				break;
			case "release":
				Runtime.MouseHeld = false;
				Frames(1);
				break;
			case "key":
				KeyCode key;
				// Key names are parsed as KeyCode names; a missing argument also fails here and
				// prints "no key".
				if (!Enum.TryParse(arg, out key)) { Console.WriteLine("no key " + arg); return; }
				Runtime.PressKey(key);
				Frames(2);
				break;
			case "alert":
				EtceteraAndroidManager.alertButtonClicked(arg);
				Frames(1);
				break;
			case "wait":
				// Seconds become whole frames: with a Step of 0.02, "wait 0.5" runs 25 frames. The
				// invariant culture makes "0.5" parse the same on every machine.
				Frames((int)Math.Round(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / Runtime.Step));
				break;
			case "show":
				Console.Write(Show());
				break;
			default:
				Console.WriteLine("unknown command: " + command);
				break;
		}
	}

	/// <summary>The scene index, then "name: text" of every visible text mesh.</summary>
	public string Show()
	{
		var text = new StringBuilder("scene " + Application.loadedLevel + "\n");
		foreach (GameObject go in Runtime.Objects)
		{
			TextMesh mesh = go.GetComponent<TextMesh>();
			Renderer r = go.GetComponent<Renderer>();
			// Lists only objects that have a TextMesh with text and a Renderer that is visible.
			if (mesh != null && mesh.text != null && r != null && r.isVisible) text.Append(go.name + ": " + mesh.text + "\n");
		}
		return text.ToString();
	}

	/// <summary>Ends the run as Unity does at quit: OnApplicationQuit, PlayerPrefs saved.</summary>
	public void End() { Runtime.Quit(); }

	void Frames(int n)
	{
		// Stops early once the game asks to quit.
		for (int i = 0; i < n && !Quit; i++) Runtime.Frame();
	}

	/// <summary>
	/// The screen edges themselves count as on screen.
	/// </summary>
	static bool OnScreen(Vector3 p) { return p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height; }

	Vector3? PointOf(string name)
	{
		// Finds the first object with that name; blanks are named after fields, so two objects can
		// share one.
		GameObject go = Find(name);
		Camera cam = Camera.main;
		if (go == null || cam == null) { Console.WriteLine(go == null ? "no object " + name : "no camera"); return null; }
		Vector3 p = cam.WorldToScreenPoint(go.transform.position);
		if (!OnScreen(p)) { Console.WriteLine(name + " is off screen: nothing tapped"); return null; }
		// The depth from WorldToScreenPoint is dropped; only x and y are used as the mouse
		// position.
		return new Vector3(p.x, p.y, 0);
	}

	/// <summary>A screen point that no collider covers.</summary>
	static Vector3? EmptySpot()
	{
		Camera cam = Camera.main;
		// With no camera, the corner point (1, 1) is used.
		if (cam == null) return new Vector3(1, 1, 0);
		var boxes = Runtime.Objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).Select(c => c.bounds).ToList();
		// Searches an 8-pixel grid from (4, 4), row by row from the bottom, and returns the first
		// point that lies outside every collider in x and y; depth is ignored.
		for (int y = 4; y < Screen.height; y += 8)
			for (int x = 4; x < Screen.width; x += 8)
			{
				Vector3 w = cam.ScreenToWorldPoint(new Vector3(x, y, 0));
				if (!boxes.Any(b => Math.Abs(b.center.x - w.x) <= b.extents.x && Math.Abs(b.center.y - w.y) <= b.extents.y))
					return new Vector3(x, y, 0);
			}
		Console.WriteLine("no empty spot: nothing tapped");
		return null;
	}

	/// <summary>Writes to the log and to the real standard output.</summary>
	class Tee : TextWriter
	{
		readonly StringBuilder log;
		readonly TextWriter echo;

		public Tee(StringBuilder log, TextWriter echo) { this.log = log; this.echo = echo; }
		public override Encoding Encoding { get { return echo.Encoding; } }
		/// <summary>
		/// The other TextWriter overloads all end up in these two writes, so everything printed
		/// reaches both the log and the console.
		/// </summary>
		public override void Write(char value) { log.Append(value); echo.Write(value); }
		public override void Write(string value) { log.Append(value); echo.Write(value); }
		/// <summary>
		/// Only the echo is flushed; the log is kept in memory.
		/// </summary>
		public override void Flush() { echo.Flush(); }
	}
}
