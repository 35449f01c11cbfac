using UnityEngine;

/// <summary>
/// Shark in the park pond. Once the frog comes within reach it swims right after it, up to
/// chaseRadius from its start. A frog hitting its closed mouth opens it.
/// </summary>
public class ParkShark : MonoBehaviour
{
	public Transform mouthClosedFrame;
	public Transform mouthOpenFrame;
	public Transform playerEatenFrame;
	public Transform bonesFrame;

	public bool mouthClosed { get; private set; }

	PlayerScript thePlayer;
	Vector3 sharkStartPos;

	bool startedChasing = false;
	bool caughtFrog = false;
	bool disabled = false;

	float sharkVelocity = 3.0f;
	float sharkVelocityEasy = 3.0f;
	float sharkVelocityMedium = 3.5f;
	float sharkVelocityHard = 4.0f;

	float sharkActivationDistance = 2.0f;
	float chaseRadius = 8.0f;
	float catchDistance = 1.5f;

	public void Disable()
	{
		disabled = true;
	}

	public void Initialize(PlayerScript player, Vector3 startPos, int currentScore)
	{
		thePlayer = player;
		sharkStartPos = startPos;

		startedChasing = false;
		caughtFrog = false;
		mouthClosed = true;

		Helpers.ShowItem (mouthClosedFrame);
		Helpers.HideItem (mouthOpenFrame);
		Helpers.HideItem (playerEatenFrame);
		Helpers.HideItem (bonesFrame);

		if (currentScore > GlobalSettings.hardDifficultyScore) {
			sharkVelocity = sharkVelocityHard;
		} else if (currentScore > GlobalSettings.mediumDifficultyScore) {
			sharkVelocity = sharkVelocityMedium;
		} else {
			sharkVelocity = sharkVelocityEasy;
		}
	}

	public void UpdateMovement()
	{
		// Pooled sharks not yet placed have no player.
		if (thePlayer == null || disabled || caughtFrog) return;

		float frogX = thePlayer.transform.position.x;

		if (!startedChasing && frogX > transform.position.x - sharkActivationDistance) {
			startedChasing = true;
		}

		// The shark only gains on the frog; it never swims back.
		if (startedChasing && transform.position.x < frogX && transform.position.x < sharkStartPos.x + chaseRadius) {
			transform.position = new Vector3 (transform.position.x + sharkVelocity * Time.smoothDeltaTime, transform.position.y, transform.position.z);
		}
	}

	public bool IsChasing()
	{
		return startedChasing;
	}

	public void OpenMouth()
	{
		mouthClosed = false;
		Helpers.HideItem (mouthClosedFrame);
		Helpers.ShowItem (mouthOpenFrame);
	}

	/// <summary>
	/// Only the shark whose mouth the frog opened shows it eaten.
	/// </summary>
	public void ShowPlayerEaten()
	{
		if (mouthClosed) return;

		Helpers.HideItem (mouthOpenFrame);
		Helpers.ShowItem (playerEatenFrame);
	}

	/// <summary>
	/// Only the chasing shark that got the frog, within catchDistance of it, shows the bones and
	/// stops.
	/// </summary>
	public void ShowBones()
	{
		if (!startedChasing || Vector3.Distance (transform.position, thePlayer.transform.position) > catchDistance) return;

		caughtFrog = true;
		Helpers.ShowItem (bonesFrame);
	}
}
