using UnityEngine;

/// <summary>
/// Transform shortcuts. The bool of the Set methods picks localPosition (true) or position (false).
/// </summary>
public static class HelpUnity
{
	public static void SetX(Transform t, float x, bool local)
	{
		Vector3 p = local ? t.localPosition : t.position;
		Set(t, new Vector3(x, p.y, p.z), local);
	}

	public static void SetY(Transform t, float y, bool local)
	{
		Vector3 p = local ? t.localPosition : t.position;
		Set(t, new Vector3(p.x, y, p.z), local);
	}

	public static void SetXY(Transform t, float x, float y, bool local)
	{
		Vector3 p = local ? t.localPosition : t.position;
		Set(t, new Vector3(x, y, p.z), local);
	}

	/// <summary>
	/// Takes x and y from xy and keeps z.
	/// </summary>
	public static void SetXY(Transform t, Vector3 xy, bool local)
	{
		SetXY(t, xy.x, xy.y, local);
	}

	public static void MoveY(Transform t, float amount)
	{
		t.position = new Vector3(t.position.x, t.position.y + amount, t.position.z);
	}

	/// <summary>
	/// Moves x at speed units a second.
	/// </summary>
	public static void SpeedX(Transform t, float speed, bool local)
	{
		Vector3 p = local ? t.localPosition : t.position;
		SetX(t, p.x + speed * Time.deltaTime, local);
	}

	/// <summary>
	/// Lines b up with a along direction: b keeps its distance from a along it and takes a's
	/// place across it (Vector3.up puts b straight above or below a).
	/// </summary>
	public static void Align(Transform a, Transform b, Vector3 direction)
	{
		Vector3 offset = b.position - a.position;
		float along = offset.x * direction.x + offset.y * direction.y + offset.z * direction.z;
		b.position = a.position + direction * along;
	}

	/// <summary>
	/// A copy of t under the same parent, in the same place.
	/// </summary>
	public static Transform InstantiateObject(Transform t)
	{
		Transform copy = (Transform)Object.Instantiate(t);
		copy.parent = t.parent;
		copy.localPosition = t.localPosition;
		copy.localScale = t.localScale;
		return copy;
	}

	public static Transform Duplicate(Transform t)
	{
		return InstantiateObject(t);
	}

	public static Transform[] GetChildren(this Transform t)
	{
		Transform[] children = new Transform[t.childCount];
		for (int i = 0; i < children.Length; i++)
			children[i] = t.GetChild(i);
		return children;
	}

	public static bool IsContainedIn(Transform t, Transform[] list, out int index)
	{
		index = System.Array.IndexOf(list, t);
		return index >= 0;
	}

	static void Set(Transform t, Vector3 p, bool local)
	{
		if (local)
			t.localPosition = p;
		else
			t.position = p;
	}
}
