using UnityEngine;

/// <summary>
/// Blinks its renderer on and off, 0.5 seconds each, for a full cycle of about 1 second.
/// </summary>
public class CounterFlasher : MonoBehaviour
{
	float flashTimer;
	float flashDelay = 0.5f;
	bool flashOn = true;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
		flashTimer += Time.smoothDeltaTime;

		if (flashTimer > flashDelay) {
			flashTimer = 0;

			flashOn = !flashOn;
		}

		if (flashOn) {
			transform.renderer.enabled = true;
		}
		else {
			transform.renderer.enabled = false;
		}
	}
}
