using UnityEngine;

/// <summary>
/// A neon sign that flickers in bursts: each flicker dims it to the off brightness for the off
/// time (with a buzz when sound is on), then lights it at the on brightness for the on time.
/// isFinishedFlickering, read once a frame, runs one burst and is true when it is over.
/// </summary>
public class flickerer
{
	const int flickersPerBurst = 3;

	Transform sign;
	float offTime, onTime, brightnessOff, brightnessOn;
	float burstTime;
	bool isOff;

	public bool soundEnabled;
	public AudioSource soundFlicker;

	public flickerer(Transform sign, float offTime, float onTime, float brightnessOff, float brightnessOn)
	{
		this.sign = sign;
		this.offTime = offTime;
		this.onTime = onTime;
		this.brightnessOff = brightnessOff;
		this.brightnessOn = brightnessOn;
	}

	public bool isFinishedFlickering
	{
		get
		{
			float flickerTime = offTime + onTime;
			burstTime += Time.deltaTime;
			bool finished = (burstTime >= flickersPerBurst * flickerTime);
			bool off = !finished && (burstTime % flickerTime < offTime);
			if (off != isOff)
			{
				isOff = off;
				float brightness = off ? brightnessOff : brightnessOn;
				sign.renderer.material.color = new Color(brightness, brightness, brightness, 1f);
				if (off && soundEnabled)
					soundFlicker.Play();
			}
			if (finished)
				burstTime = 0f;
			return finished;
		}
	}
}
