// Stand-in for the Unity engine: Instantiate's copying, done as Unity's serialization does it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	static class Cloner
	{
		/// <summary>Copies the object and its children, each with components of the same types (fields not yet copied).</summary>
		internal static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			if (parent != null) go.transform.Attach(parent);
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>
		/// Scripts: the serialized (public, writable) fields are copied and the rest stay as the constructor made them.
		/// Engine components: every field is copied. References into the copied tree point at the copies.
		/// </summary>
		internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Transform) return;
			bool script = src is MonoBehaviour;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// A private field marked SerializeField is skipped here, while Unity's
					// Instantiate copies it.
					if (script && (!f.IsPublic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)))) continue;
					object value;
					if (Copy(f.GetValue(src), map, 0, out value)) f.SetValue(dst, value);
				}
			dst.OnCloned();
		}

		static bool Copy(object v, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (v is Object)
			{
				Object mapped;
				if (map.TryGetValue((Object)v, out mapped)) result = mapped;
				return true;
			}
			if (depth > 7) return false;
			Type type = v.GetType();
			if (v is Array)
			{
				var a = (Array)v;
				if (a.Rank != 1) return false;
				Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (Copy(a.GetValue(i), map, depth + 1, out e)) copy.SetValue(e, i);
				}
				result = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v)
				{
					object e;
					list.Add(Copy(item, map, depth + 1, out e) ? e : null);
				}
				result = list;
				return true;
			}
			if (!type.IsDefined(typeof(SerializableAttribute), false) || typeof(Delegate).IsAssignableFrom(type) || typeof(IEnumerable).IsAssignableFrom(type)) return false;
			object obj = Activator.CreateInstance(type, true);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				object fv;
				if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Copy(f.GetValue(v), map, depth + 1, out fv)) f.SetValue(obj, fv);
			}
			result = obj;
			return true;
		}

		/// <summary>Instantiate of an asset (a material, a texture...).</summary>
		internal static Object CopyAsset(Object original)
		{
			if (original is Material) return new Material((Material)original);
			if (original is Texture2D)
			{
				var t = (Texture2D)original;
				// The copy is always ARGB32 without mipmaps, whatever the source texture has,
				// while Unity's copy keeps the original's format.
				var copy = new Texture2D(t.width, t.height, TextureFormat.ARGB32, false) { name = t.name };
				copy.SetPixels(t.GetPixels());
				return copy;
			}
			// Any asset other than a material or a Texture2D throws here, while Unity's
			// Instantiate copies any Object.
			throw new NotSupportedException("stand-in: Instantiate of " + original.GetType().Name);
		}
	}
}
