// Stand-in for the Unity engine: Transform (parent, children, position through the parents; no rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;

		Vector3 localPos, localScl = new Vector3(1, 1, 1);
		Quaternion rot = Quaternion.identity;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Quaternion rotation { get { return rot; } set { rot = value; } }

		public Vector3 position
		{
			// Rotation is stored but never applied here: the world position is the parent's
			// position plus the parent's scale times the local position. Unity also rotates that
			// offset by the parent's rotation.
			get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
			set { localPosition = parentT == null ? value : Divide(value - parentT.position, parentT.lossyScale); }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = parentT == null ? new Vector3(1, 1, 1) : parentT.lossyScale;
				return Vector3.Scale(s, localScale);
			}
		}

		/// <summary>Keeps the world position and scale, as Unity's parent setter does.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = pos;
				localScale = parentT == null ? scale : Divide(scale, parentT.lossyScale);
			}
		}

		internal void Attach(Transform newParent)
		{
			parentT = newParent;
			newParent.children.Add(this);
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void Translate(Vector3 translation) { position = position + translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}
}
