using UnityEngine;

/// <summary>
/// Eel enemy. No prefab exists and GamePlay's eel buffer is never filled, so nothing calls these;
/// they only let GamePlay's eel code compile.
/// </summary>
public class Eel : MonoBehaviour
{
	public void InitEel(Vector3 startPos, int currentScore) {}

	public void UpdateMovement(Transform thePlayer) {}

	public bool IsVisible()
	{
		return false;
	}

	public void GroundEel() {}

	public void DisableEelSounds() {}

	public void EnableEelSounds() {}
}
