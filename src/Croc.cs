using UnityEngine;

/// <summary>
/// Crocodile at a lake's entrance, snapping its jaws. It can carry the secret scuba item in its
/// mouth, and shows the frog in its mouth when GamePlay confirms a deadly bite.
/// </summary>
public class Croc : EnemySimple
{
	public Transform scubaInMouth;
	public Transform playerInMouth;

	const float crocFrameTime = 0.4f;

	bool disabled = false;

	/// <summary>
	/// Used on the master after pooling, so it never takes a bite.
	/// </summary>
	public void Disable()
	{
		disabled = true;
	}

	public void ShowScubaInMouth()
	{
		Helpers.ShowItem (scubaInMouth);
	}

	public void HideScubaInMouth()
	{
		Helpers.HideItem (scubaInMouth);
	}

	/// <summary>
	/// GamePlay tells every croc; only the one on screen, where the frog is, takes the bite.
	/// </summary>
	public void ConfirmEat(bool isDeadlyBite, bool canEatPlayer)
	{
		if (disabled || !IsVisible()) return;

		if (isDeadlyBite && canEatPlayer) {
			Helpers.ShowItem (playerInMouth);
		}
	}

	protected override void OnInitialize()
	{
		SetFrameTime (crocFrameTime);
	}

	protected override void OnReset()
	{
		Helpers.HideItem (scubaInMouth);
		Helpers.HideItem (playerInMouth);
	}

	protected override void OnUpdateMovement(Transform thePlayer) {}

	protected override void OnUpdateFrame() {}
}
