// Stand-in for the Unity engine: the player loop that the start program drives (not part of Unity's API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Host")]

namespace UnityEngine.StandIn
{
	/// <summary>Scene state and the frame loop: Start, Update, coroutines, triggers, end of frame.</summary>
	public static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingEnable = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static List<Coroutine> nextFrame = new List<Coroutine>(), endOfFrame = new List<Coroutine>();
		static HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static int suspend, level, pendingLevel = -1;
		internal static double unscaledTime;
		static KeyCode queuedKey;

		/// <summary>Seconds per frame (unscaled).</summary>
		public static float Step = 1f / 60;
		/// <summary>Builds scene n (called with script messages held back until it returns).</summary>
		public static Action<int> BuildScene;
		/// <summary>Optional: the name of scene n (default "Scene" + n).</summary>
		public static Func<int, string> SceneName;
		public static string PersistentDataPath = Path.GetFullPath("save");
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool QuitRequested;
		/// <summary>Mouse button 0 held during the next frames, and where.</summary>
		public static bool MouseHeld;
		public static Vector3 MousePosition;
		/// <summary>Exceptions thrown by scripts (printed and passed over, as Unity does).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }

		/// <summary>GetKeyDown(key) is true during the next frame.</summary>
		public static void PressKey(KeyCode key) { queuedKey = key; }

		/// <summary>Forgets every object and all engine state (time, input, PlayerPrefs cache).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); pendingEnable.Clear(); destroyQueue.Clear();
			nextFrame.Clear(); endOfFrame.Clear(); touching.Clear(); Exceptions.Clear();
			suspend = 0; level = 0; pendingLevel = -1; unscaledTime = 0; queuedKey = KeyCode.None;
			Step = 1f / 60;
			Time.dt = 0; Time.t = 0; Time.scale = 1; Time.maxDelta = 1f / 3;
			Input.held = Input.down = Input.up = false; Input.mouse = Vector3.zero; Input.key = KeyCode.None;
			MouseHeld = false; MousePosition = Vector3.zero; QuitRequested = false;
			Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			PlayerPrefs.cache = null;
			Random.seed = 1;
			AudioListener.volume = 1;
			Application.targetFrameRate = 0;
		}

		/// <summary>Unloads the scene now (but what DontDestroyOnLoad kept) and builds scene n.</summary>
		public static void LoadLevel(int n)
		{
			pendingLevel = -1;
			foreach (GameObject go in objects.ToList())
				if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
			Sweep();
			level = n;
			suspend++;
			try { if (BuildScene != null) BuildScene(n); }
			finally { suspend--; }
			FlushEnable();
		}

		internal static string LevelName(int n) { return SceneName != null ? SceneName(n) : "Scene" + n; }

		/// <summary>One frame: input, time, Start, Update, coroutines, triggers, end of frame.</summary>
		public static void Frame()
		{
			Input.down = MouseHeld && !Input.held;
			Input.up = !MouseHeld && Input.held;
			Input.held = MouseHeld;
			Input.mouse = MousePosition;
			Input.key = queuedKey;
			queuedKey = KeyCode.None;
			// Each frame advances time by exactly Step, capped by maximumDeltaTime and multiplied
			// by timeScale. Unity instead measures the real time since the last frame. At the
			// default Step of 1/60 and a scale of 1, deltaTime is about 0.0167 s in every frame.
			Time.dt = Math.Min(Step, Time.maxDelta) * Time.scale;
			Time.t += Time.dt;
			unscaledTime += Step;

			var due = nextFrame;
			nextFrame = new List<Coroutine>();
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
			}
			int count = behaviours.Count;
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (b.started && Alive(b)) Send(b, "Update");
			}
			Resume(due);
			Triggers();
			due = endOfFrame;
			endOfFrame = new List<Coroutine>();
			Resume(due);

			while (destroyQueue.Count > 0)
			{
				var queue = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			if (pendingLevel >= 0) LoadLevel(pendingLevel);
			Sweep();
		}

		/// <summary>OnApplicationQuit to every script, then PlayerPrefs are saved.</summary>
		public static void Quit()
		{
			SendAll("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void ApplicationPause(bool paused) { SendAll("OnApplicationPause", paused); }

		static void SendAll(string message, params object[] args)
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				if (Alive(b)) Send(b, message, args);
		}

		static bool Alive(MonoBehaviour b) { return !b.destroyed && !b.go.destroyed; }

		static void Sweep()
		{
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		internal static void AddBehaviour(MonoBehaviour b)
		{
			behaviours.Add(b);
			if (suspend > 0) pendingEnable.Add(b);
			else { Send(b, "Awake"); Send(b, "OnEnable"); }
		}

		internal static void FlushEnable()
		{
			if (suspend > 0) return;
			while (pendingEnable.Count > 0)
			{
				var list = pendingEnable.ToList();
				pendingEnable.Clear();
				foreach (MonoBehaviour b in list)
					if (Alive(b)) { Send(b, "Awake"); Send(b, "OnEnable"); }
			}
		}

		/// <summary>A method of that name and parameter count, public or not, declared by the script or its bases.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
			return methods[key] = m;
		}

		/// <summary>Calls the script's message method if it has one; exceptions are printed, as Unity does.</summary>
		public static void Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), message, args.Length);
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, args.Length == 0 ? null : args);
				if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			var trace = (e.StackTrace ?? "").Split('\n').TakeWhile(l => !l.Contains("System.Reflection.") && !l.Contains("InvokeStub_"));
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", trace).TrimEnd());
		}

		internal static void Advance(Coroutine co)
		{
			try { if (!co.routine.MoveNext()) return; }
			catch (Exception e) { Report(e); return; }
			(co.routine.Current is WaitForEndOfFrame ? endOfFrame : nextFrame).Add(co);
		}

		static void Resume(List<Coroutine> due)
		{
			foreach (Coroutine co in due)
				if (Alive(co.owner)) Advance(co);
		}

		/// <summary>The box of an object: centre at its position, size its absolute world scale.</summary>
		internal static Bounds Box(Transform t)
		{
			Vector3 s = t.lossyScale;
			return new Bounds(t.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
		}

		static bool HasReceiver(GameObject go)
		{
			foreach (Component c in go.components)
				if (c is MonoBehaviour && FindMethod(c.GetType(), "OnTriggerEnter", 1) != null) return true;
			return false;
		}

		/// <summary>OnTriggerEnter to both sides when two enabled colliders' boxes begin to overlap in x and y.</summary>
		static void Triggers()
		{
			// Trigger contacts here compare collider bounds in x and y only. Only pairs in which
			// one object has a script with OnTriggerEnter are tested at all. Unity's physics
			// engine tests the actual collider shapes in all three axes and also needs a Rigidbody
			// on one side.
			var cols = new List<(Collider c, Bounds b, bool receiver)>();
			foreach (GameObject go in objects)
			{
				if (go.destroyed) continue;
				bool receiver = HasReceiver(go);
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).enabled) cols.Add(((Collider)c, ((Collider)c).bounds, receiver));
			}
			var now = new HashSet<long>();
			var enter = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
			{
				if (!cols[i].receiver) continue;
				Bounds a = cols[i].b;
				for (int j = 0; j < cols.Count; j++)
				{
					if (j == i || (cols[j].receiver && j < i) || cols[j].c.go == cols[i].c.go) continue;
					Bounds b = cols[j].b;
					if (Math.Abs(a.center.x - b.center.x) >= a.extents.x + b.extents.x
						|| Math.Abs(a.center.y - b.center.y) >= a.extents.y + b.extents.y) continue;
					int x = cols[i].c.id, y = cols[j].c.id;
					long key = ((long)Math.Min(x, y) << 32) | (uint)Math.Max(x, y);
					now.Add(key);
					if (!touching.Contains(key)) enter.Add((cols[i].c, cols[j].c));
				}
			}
			touching = now;
			foreach (var (a, b) in enter)
			{
				SendToObject(a.gameObject, "OnTriggerEnter", b);
				SendToObject(b.gameObject, "OnTriggerEnter", a);
			}
		}

		static void SendToObject(GameObject go, string message, params object[] args)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour && !c.destroyed) Send((MonoBehaviour)c, message, args);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject)
			{
				var go = (GameObject)o;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				var tree = go.GetComponentsInChildren<Transform>().Select(t => t.gameObject).ToList();
				foreach (GameObject g in tree) SendToObject(g, "OnDisable");
				foreach (GameObject g in tree) SendToObject(g, "OnDestroy");
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				}
			}
			else if (o is Transform) return;
			else if (o is Component)
			{
				var c = (Component)o;
				if (c is MonoBehaviour) { Send((MonoBehaviour)c, "OnDisable"); Send((MonoBehaviour)c, "OnDestroy"); }
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}
	}
}
