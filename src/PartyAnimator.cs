using UnityEngine;

/// <summary>
/// The party backdrop of the secret party frog. While the party is on it scrolls with the
/// background planes and steps its lights; otherwise it is hidden, with the party trigger under
/// it.
/// </summary>
public class PartyAnimator : MonoBehaviour
{
	private const float partyLightFrameTime = 0.25f;

	public Transform[] partyLights;

	private ticker partyLightTimer = new ticker(partyLightFrameTime);
	private sequence partyLight;
	private float backplaneWidth;
	private float partyStartX;
	private bool partyOn = false;

	void Start()
	{
		partyStartX = transform.localPosition.x;
		partyLight = new sequence(false, partyLights);

		if (!partyOn)
		{
			Helpers.HideItem(transform);
		}
	}

	public void SetBackplaneWidth(float width)
	{
		backplaneWidth = width;
	}

	public void StartTheParty()
	{
		partyOn = true;
		Helpers.ShowItem(transform);
	}

	public void StopTheParty()
	{
		partyOn = false;
		Helpers.HideItem(transform);
	}

	/// <summary>
	/// Scrolls like a background plane: once a backplane width left of zero it jumps two widths
	/// forward.
	/// </summary>
	public void UpdatePositionAndAnimation(float scrollPos)
	{
		if (!partyOn) return;

		float partyX = partyStartX - scrollPos;
		if (partyX <= -backplaneWidth)
		{
			partyStartX += 2 * backplaneWidth;
			partyX += 2 * backplaneWidth;
		}
		HelpUnity.SetX(transform, partyX, true);

		if (partyLightTimer.tick)
		{
			partyLight.ShowNext();
		}
	}
}
