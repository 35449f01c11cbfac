using UnityEngine;

/// <summary>
/// Ground fishing spear. No prefab exists and GamePlay's spear buffer is never filled, so nothing
/// calls these; they only let GamePlay's spear code compile.
/// </summary>
public class Spear : MonoBehaviour
{
	public void InitSpear(Vector3 startPos, int currentScore) {}

	public void UpdateMovement(Transform thePlayer) {}

	public bool IsVisible()
	{
		return false;
	}

	public void EnableSpearSounds() {}

	public void DisableSpearSounds() {}
}
