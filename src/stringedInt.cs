using UnityEngine;

/// <summary>
/// An int with its text kept ready for the HUD; the text is made again only when the value is set.
/// </summary>
public class stringedInt
{
	int number;
	string format;

	public string valueString { get; private set; }

	public stringedInt(int value, string format)
	{
		this.format = format;
		this.value = value;
	}

	public int value
	{
		get { return number; }
		set
		{
			number = value;
			valueString = value.ToString(format);
		}
	}
}
