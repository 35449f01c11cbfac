/*
 * A boost pad that shows either an up or a down frame. While the pad is enabled, a Player-tagged
 * collider entering it starts the boost and raises the frame. ResetBoost or InitBoost clears the
 * flags and shows the down frame again so the pad can be reused.
 */
using UnityEngine;

public class Boost : MonoBehaviour
{
	public Transform boostUpFrame;
	public Transform boostDownFrame;

	bool frameUpOn;

	bool isBoosting;
	bool finishedBoost;

	float boostRiseY;

	bool enabled = true;


	public void ResetBoost()
	{
		frameUpOn = false;

		finishedBoost = false;
		isBoosting = false;

		UpdateFrame ();
	}

	public void InitBoost(Vector3 boostPos, int flyScore)
	{
		// Resets first, so a reused pad clears its boost flags and shows the down frame before it
		// moves.
		ResetBoost ();

		transform.position = boostPos;
		boostRiseY = boostPos.x + 0.3f;
	}

	public void SetEnabled(bool enableBoost)
	{
		enabled = enableBoost;
	}


	void HideAllFrames()
	{
		Helpers.HideItem (boostUpFrame);
		Helpers.HideItem (boostDownFrame);
	}

	void UpdateFrame()
	{
		if (frameUpOn)
		{
			Helpers.ShowItem (boostUpFrame);
			Helpers.HideItem (boostDownFrame);
		}
		else
		{
			Helpers.HideItem (boostUpFrame);
			Helpers.ShowItem (boostDownFrame);
		}
	}

	/// <summary>
	/// Any collider tagged "Player" starts the boost while the pad is enabled.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (enabled && other.gameObject.tag == "Player") {
			StartBoost ();
		}
	}

	public void StartBoost()
	{
		isBoosting = true;

		frameUpOn = true;
		UpdateFrame ();
	}

	public bool IsBoosting()
	{
		return isBoosting;
	}

	public void FinishBoosting()
	{
		isBoosting = false;
		finishedBoost = true;
	}

	public void UpdateMovement(Transform thePlayer)
	{
	}

}
