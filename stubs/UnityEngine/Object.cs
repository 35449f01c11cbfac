// Stand-in for the Unity engine: the base of every engine object; Instantiate, Destroy, null comparison.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal readonly int id = ++nextId;
		internal bool destroyed;
		string objName;

		public virtual string name { get { return objName; } set { objName = value; } }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static bool operator ==(Object x, Object y)
		{
			if (ReferenceEquals(x, y)) return true;
			if (ReferenceEquals(y, null)) return x.destroyed;
			if (ReferenceEquals(x, null)) return y.destroyed;
			return false;
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }

		/// <summary>Destroyed at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj != null) StandIn.Runtime.destroyQueue.Add(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = ObjectOf(target);
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		/// <summary>A copy at the original's place; for a component, of its object and children, returning the copy's component.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject go = ObjectOf(original);
			return go == null ? StandIn.Cloner.CopyAsset(original) : Clone(original, go.transform.position);
		}
		/// <summary>
		/// The rotation argument is never used here, unlike Unity, which gives the copy that
		/// rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return ObjectOf(original) == null ? StandIn.Cloner.CopyAsset(original) : Clone(original, position);
		}

		static GameObject ObjectOf(Object o) { return o as GameObject ?? (o as Component)?.gameObject; }

		static Object Clone(Object original, Vector3 position)
		{
			GameObject go = ObjectOf(original);
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			StandIn.Runtime.suspend++;
			GameObject copy;
			try
			{
				copy = StandIn.Cloner.CopyTree(go, null, map);
				copy.name = go.name + "(Clone)";
				copy.transform.localPosition = position;
				foreach (var pair in map)
					if (pair.Key is Component) StandIn.Cloner.CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally { StandIn.Runtime.suspend--; }
			StandIn.Runtime.FlushEnable();
			return map[original];
		}
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}
}
