using UnityEngine;

/// <summary>
/// One-shot countdown that its owner advances by calling Update once a frame.
/// </summary>
public class timer
{
	float length;
	float elapsed;

	public timer(float length)
	{
		this.length = length;
	}

	public void Update()
	{
		elapsed += Time.deltaTime;
	}

	public bool hasElapsed { get { return elapsed >= length; } }

	public void Reset()
	{
		elapsed = 0f;
	}
}
