using UnityEngine;

/// <summary>
/// Base of the simple frame-animated enemies. GamePlay drives it through Initialize and
/// UpdateMovement; every frame time the next of its frames is shown, with a buzz when sound is on.
/// </summary>
public abstract class EnemySimple : MonoBehaviour
{
	public Transform buzzSound;

	public Transform[] frames;

	protected Vector3 enemyStartPos;
	protected int enemyStartScore;

	float frameTime = 0.2f;
	float frameTimer = 0.0f;
	int currentFrame = 0;

	float patrolDistance = 0.0f;
	bool patrolReturning = false;

	bool soundDisabled = true;

	protected abstract void OnInitialize();

	protected abstract void OnReset();

	protected abstract void OnUpdateMovement(Transform thePlayer);

	/// <summary>
	/// Called after each frame step.
	/// </summary>
	protected abstract void OnUpdateFrame();

	protected void SetFrameTime(float time)
	{
		frameTime = time;
	}

	/// <summary>
	/// Moves along direction at velocity until radius from the start, then back to the start, and
	/// so on.
	/// </summary>
	protected void Patrol(Vector3 direction, float velocity, float radius)
	{
		float step = (patrolReturning ? -velocity : velocity) * Time.smoothDeltaTime;
		transform.position = transform.position + direction * step;
		patrolDistance += step;

		if (patrolDistance >= radius) {
			patrolReturning = true;
		} else if (patrolDistance <= 0.0f) {
			patrolReturning = false;
		}
	}

	public void Initialize(Vector3 startPos, int currentScore)
	{
		enemyStartPos = startPos;
		enemyStartScore = currentScore;
		frameTimer = 0.0f;
		patrolDistance = 0.0f;
		patrolReturning = false;

		OnReset();
		OnInitialize();
	}

	/// <summary>
	/// The frame timer runs here, not in Update, so a master that GamePlay never updates stays
	/// still.
	/// </summary>
	public void UpdateMovement(Transform thePlayer)
	{
		OnUpdateMovement (thePlayer);

		frameTimer += Time.smoothDeltaTime;
		if (frameTimer >= frameTime) {
			frameTimer = 0.0f;

			Helpers.HideItem (frames[currentFrame]);
			currentFrame = (currentFrame + 1) % frames.Length;
			Helpers.ShowItem (frames[currentFrame]);

			if (GlobalSettings.soundEnabled && !soundDisabled) {
				buzzSound.audio.Play();
			}

			OnUpdateFrame();
		}
	}

	public bool IsVisible()
	{
		foreach (Transform frame in frames) {
			if (frame.renderer.isVisible) {
				return true;
			}
		}

		return false;
	}

	public void EnableSounds()
	{
		soundDisabled = false;
	}

	public void DisableSounds()
	{
		soundDisabled = true;
	}
}
