using UnityEngine;

public class CityGround : Ground
{
	public Transform fenceTransform;


	bool hasFence = true;

	public bool GetHasFence()
	{
		return hasFence;
	}

	/// <summary>
	/// Shows or hides the fence so that it always matches the stored flag.
	/// </summary>
	public void SetHasFence(bool isFence)
	{
		hasFence = isFence;
		if (hasFence) {
			Helpers.ShowItem(fenceTransform);
		}
		else {
			Helpers.HideItem(fenceTransform);
		}
	}
}
