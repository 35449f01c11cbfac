/*
 * Fades an overlay by driving the alpha of its material colour from a timer. Start creates either
 * a stepped or a continuous timer. Once Begin puts the state into fading, Update reads that timer,
 * optionally smooths the value and writes it to the renderer. In fade-out mode the value passes
 * through HelpMath.Inverse first.
 */
using UnityEngine;

public class BlackOut : MonoBehaviour {
	#region Types

	private enum FadeState {
		Waiting,
		Delaying,
		Fading,
		Faded,
	}

	public enum FadeType {
		FadeIn,
		FadeOut,
	}

	#endregion

	#region Attributes

	public FadeType mode;

	public float	fadeTime	= 10f;
	public int		fadeSteps	= 5;

	public bool smoothFadeStart;
	public bool smoothFadeEnd;
	public bool stepped;
	public bool autoStart;
	FadeState	state;
	Color		fadeColor	= new Color (0f, 0f, 0f);

	stepper alphaStepper;
	fader alphaFader;
	ticker delay;

	bool fadeOutMode;

	MeshRenderer renderer;

	#endregion

	/// <summary>
	/// Only the timer matching stepped is created in Start, so stepped must not change afterwards.
	/// </summary>
	public bool hasElapsed { get { return stepped ? alphaStepper.hasElapsed : alphaFader.hasElapsed; } }

	#region Public Methods

	void Start () {
		Reset ();

		if (stepped) {
			alphaStepper = new stepper (fadeTime, fadeSteps);
		}
		else {
			alphaFader = new fader (fadeTime);
		}

		if (autoStart)
			Begin ();

		renderer = gameObject.GetComponent<MeshRenderer>();
	}

	void Reset() {
		switch (mode) {
		case FadeType.FadeIn:
			fadeColor.a = 0; break;
		case FadeType.FadeOut:
			fadeColor.a = 1;
			fadeOutMode = true;
			break;
		default:
			Debug.LogError (HelpProof.ErrorUnexpected (mode, "fade mode"));
			break;
		}
	}

	public void Begin () {
		state = FadeState.Fading;
	}

	public void Begin (float delay) {
		this.delay = new ticker (delay);
		state = FadeState.Delaying;
		// Shows the starting alpha at once: opaque for fade-out, clear for fade-in. Update
		// switches to fading when the ticker reports.
		SetAlpha (fadeOutMode ? 1 : 0);
	}

	#endregion

	#region Internal Methods

	void Update() {
		if (state == FadeState.Delaying && delay.tick)
			state = FadeState.Fading;

		if (state == FadeState.Fading) {
			// A stepped fade writes a new alpha only when the stepper reports a change, not every
			// frame.
			if (!stepped || stepped & alphaStepper.hasChanged) {
				float alpha;
				if (stepped) {
					alpha = alphaStepper.value;
				} else {
					alpha = alphaFader.value;
				}

				if (smoothFadeStart || smoothFadeEnd) {
					alpha = HelpMath.Smooth (alpha, smoothFadeStart, smoothFadeEnd);
				}
				SetAlpha (fadeOutMode ? HelpMath.Inverse (alpha) : alpha);
			}

			if (hasElapsed)
				state = FadeState.Faded;
		}
	}

	void SetAlpha (float alpha) {
		fadeColor.a = alpha;
		renderer.material.color = fadeColor;
	}

	#endregion
}
