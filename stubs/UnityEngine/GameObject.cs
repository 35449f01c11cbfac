// Stand-in for the Unity engine: GameObject, a named, tagged holder of components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		Transform trans;

		/// <summary>
		/// Any string is accepted as a tag, unlike Unity, which rejects tags that are not defined.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get { return trans; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			trans = (Transform)AddComponent(typeof(Transform));
			StandIn.Runtime.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			// Any type is created, even a second Transform, which Unity refuses.
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) StandIn.Runtime.AddBehaviour((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var list = new List<T>();
			Collect(transform, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, List<T> list) where T : Component
		{
			foreach (Component c in t.gameObject.components)
				if (c is T) list.Add((T)c);
			foreach (Transform child in t.children) Collect(child, list);
		}
	}
}
