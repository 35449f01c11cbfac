using UnityEngine;

/// <summary>
/// A fly to catch (tag "Fly"). Near a magnet frog it homes in on the frog until eaten.
/// </summary>
public class Fly : MonoBehaviour
{
	const float magnetVelocity = 10.0f;

	bool isMagnet = false;
	PlayerScript magnetFrog;

	public bool GeIsMagnet()
	{
		return isMagnet;
	}

	public void BeginMagnetToFrog(PlayerScript theFrog)
	{
		magnetFrog = theFrog;
		isMagnet = true;
	}

	public void DisableMagnet()
	{
		isMagnet = false;
	}

	void Update()
	{
		if (!isMagnet) return;

		transform.position = Vector3.MoveTowards (transform.position, magnetFrog.transform.position, magnetVelocity * Time.smoothDeltaTime);
	}
}
