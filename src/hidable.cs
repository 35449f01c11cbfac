using UnityEngine;

/// <summary>
/// One object that is shown and hidden the game's way (see Helpers.HideItem).
/// </summary>
public class hidable
{
	Transform item;

	public bool shown { get; private set; }

	public hidable(bool startHidden, Transform item)
	{
		this.item = item;
		if (startHidden)
			Hide();
		else
			Show();
	}

	public void Show()
	{
		shown = true;
		Helpers.ShowItem(item);
	}

	public void Hide()
	{
		shown = false;
		Helpers.HideItem(item);
	}

	public void Toggle()
	{
		if (shown)
			Hide();
		else
			Show();
	}
}
