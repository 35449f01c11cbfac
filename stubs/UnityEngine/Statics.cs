// Stand-in for the Unity engine: Time, Input, Screen, Application, PlayerPrefs, Debug, Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Time
	{
		internal static float dt, t, scale = 1, maxDelta = 1f / 3;

		public static float deltaTime { get { return dt; } }
		/// <summary>
		/// This returns the plain deltaTime, where Unity returns a smoothed value.
		/// </summary>
		public static float smoothDeltaTime { get { return dt; } }
		public static float time { get { return t; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
		public static float maximumDeltaTime { get { return maxDelta; } set { maxDelta = value; } }
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, B = 98 }

	public static class Input
	{
		internal static bool held, down, up;
		internal static Vector3 mouse;
		internal static KeyCode key;

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == Input.key; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 960 by 640, while Unity reports the size of the actual
		/// window or display.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static void LoadLevel(int index) { Runtime.pendingLevel = index; }
		public static int loadedLevel { get { return Runtime.level; } }
		public static string loadedLevelName { get { return Runtime.LevelName(Runtime.level); } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; }
		public static string unityVersion { get { return "4.6.9f1"; } }
		public static string persistentDataPath { get { return Runtime.PersistentDataPath; } }
		public static NetworkReachability internetReachability { get { return Runtime.Reachability; } }
		/// <summary>
		/// This only prints the address instead of opening it, as Unity would.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { Console.WriteLine("Application.Quit"); Runtime.QuitRequested = true; }
	}

	/// <summary>Kept in memory and written to PlayerPrefs.txt under persistentDataPath on Save().</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> cache;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (cache == null)
				{
					cache = new Dictionary<string, object>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] p = line.Split('\t');
							if (p.Length != 3) continue;
							string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
							cache[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
								: p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
						}
				}
				return cache;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Prefs)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string v = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(v));
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	public static class Resources
	{
		/// <summary>The art is missing: textures load as blank 4x4 placeholders named after the path.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Any texture path yields a new blank texture and any audio path a new empty clip, so
			// those loads never fail. Unity returns null when no asset is at the path.
			Object o = null;
			if (systemTypeInstance.IsAssignableFrom(typeof(Texture2D))) o = new Texture2D(4, 4, TextureFormat.ARGB32, false);
			else if (systemTypeInstance == typeof(AudioClip)) o = new AudioClip();
			if (o != null) o.name = path;
			return o;
		}
	}

	public sealed class TouchScreenKeyboard { }

	public static class SystemInfo
	{
		/// <summary>Megabytes of memory of a typical phone of the time.</summary>
		public static int systemMemorySize { get { return 2048; } }
	}
}
