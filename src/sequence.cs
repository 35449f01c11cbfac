using UnityEngine;

/// <summary>
/// An indexed set of frames of which at most one is shown. Transforms (and other components) are
/// hidden the game's way, Renderers by switching them off. Extra steps at the end of the cycle show
/// nothing (the dim steps of a crane light).
/// </summary>
public class sequence
{
	Component[] items;
	int steps;
	int index;

	public bool shown { get; private set; }
	public bool hidden { get { return !shown; } }

	public sequence(params Component[] items) : this(false, 0, items)
	{
	}

	/// <param name="startHidden">Nothing is shown until Show is called.</param>
	public sequence(bool startHidden, params Component[] items) : this(startHidden, 0, items)
	{
	}

	/// <summary>
	/// Unless it starts hidden, the first item is left as it is (shown) and the others are hidden.
	/// </summary>
	/// <param name="blankSteps">Steps after the last item in which nothing is shown.</param>
	public sequence(bool startHidden, int blankSteps, params Component[] items)
	{
		this.items = items;
		steps = items.Length + blankSteps;
		shown = !startHidden;
		for (int n = startHidden ? 0 : 1; n < items.Length; n++)
			Set(items[n], false);
	}

	/// <summary>
	/// Shows item i and hides the others.
	/// </summary>
	public void Show(int i)
	{
		index = i;
		shown = true;
		for (int n = 0; n < items.Length; n++)
		{
			if (n != i)
				Set(items[n], false);
		}
		if (i < items.Length)
			Set(items[i], true);
	}

	/// <summary>
	/// Shows the current item again.
	/// </summary>
	public void Show()
	{
		Show(index);
	}

	public void ShowFirst()
	{
		Show(0);
	}

	public void ShowNext()
	{
		ShowNext(1);
	}

	public void ShowNext(int count)
	{
		Show((index + count) % steps);
	}

	/// <summary>
	/// A two-frame button: frame 0 is up, frame 1 is pressed.
	/// </summary>
	public void ShowNormal()
	{
		Show(0);
	}

	public void ShowPressed()
	{
		Show(1);
	}

	public void Hide()
	{
		shown = false;
		foreach (Component item in items)
			Set(item, false);
	}

	static void Set(Component item, bool show)
	{
		Renderer renderer = item as Renderer;
		if (renderer != null)
			renderer.enabled = show;
		else if (show)
			Helpers.ShowItem(item.transform);
		else
			Helpers.HideItem(item.transform);
	}
}
