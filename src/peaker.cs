using UnityEngine;

/// <summary>
/// A menu decoration that peeks in from the side. A pass enters from one of the start positions
/// (the children of the start positions group), moving xBound units towards the group's centre at
/// velocity, turns to face forward, stays for the peak time (hovering up and down by the hover
/// amount), turns away and leaves the way it came. Each part flips between its frames every frame
/// time. isFinishedPeaking, read once a frame, runs the pass and is true when it is over; the next
/// read starts a new pass from a random start position.
/// </summary>
public class peaker
{
	enum Part { Entering, TurningForward, Forward, TurningAway, Exiting }

	Transform item, startPositionsGroup;
	Transform[] startPositions;
	Renderer[][] frames;
	float xBound, peakTime, turningTime, frameTime, velocity, hoverAmount;

	Part part;
	float partTime, travelled, direction;
	Vector3 start;
	Texture restoreTexture;
	bool restoreShared;

	public peaker(Transform item, Renderer[] entering, Renderer[] enteringToForward, Renderer[] forward, Renderer[] forwardToExiting, Renderer[] exiting, Transform startPositionsGroup, float xBound, float peakTime, float turningTime, float frameTime, float velocity, float hoverAmount = 0f)
	{
		this.item = item;
		frames = new Renderer[][] { entering, enteringToForward, forward, forwardToExiting, exiting };
		this.startPositionsGroup = startPositionsGroup;
		startPositions = startPositionsGroup.GetChildren();
		this.xBound = xBound;
		this.peakTime = peakTime;
		this.turningTime = turningTime;
		this.frameTime = frameTime;
		this.velocity = velocity;
		this.hoverAmount = hoverAmount;
		ForceNextPositionTo(Random.Range(0, startPositions.Length));
	}

	/// <summary>
	/// Puts the item at start position i, ready for its next pass.
	/// </summary>
	public void ForceNextPositionTo(int i)
	{
		start = new Vector3(startPositions[i].position.x, startPositions[i].position.y, item.position.z);
		item.position = start;
		direction = (start.x < startPositionsGroup.position.x) ? 1f : -1f;
		travelled = 0f;
		SetPart(Part.Entering);
	}

	/// <param name="shared">Sets it on the shared material, so every object using it changes.</param>
	public void Retexture(Texture texture, bool shared)
	{
		foreach (Renderer[] partFrames in frames)
		{
			foreach (Renderer frame in partFrames)
			{
				if (shared)
					frame.sharedMaterial.mainTexture = texture;
				else
					frame.material.mainTexture = texture;
			}
		}
	}

	/// <summary>
	/// Uses texture for the next pass only; restoreTexture comes back when it ends.
	/// </summary>
	public void RetextureThisPeak(Texture texture, Texture restoreTexture, bool shared)
	{
		Retexture(texture, shared);
		this.restoreTexture = restoreTexture;
		restoreShared = shared;
	}

	public bool isFinishedPeaking
	{
		get
		{
			partTime += Time.deltaTime;
			switch (part)
			{
				case Part.Entering:
					Move();
					if (travelled >= xBound)
						SetPart(Part.TurningForward);
					break;
				case Part.TurningForward:
					if (partTime >= turningTime)
						SetPart(Part.Forward);
					break;
				case Part.Forward:
					float hover = hoverAmount * (float)System.Math.Sin(partTime * 2.0 * System.Math.PI);
					item.position = new Vector3(item.position.x, start.y + hover, item.position.z);
					if (partTime >= peakTime)
					{
						item.position = new Vector3(item.position.x, start.y, item.position.z);
						SetPart(Part.TurningAway);
					}
					break;
				case Part.TurningAway:
					if (partTime >= turningTime)
					{
						direction = -direction;
						travelled = 0f;
						SetPart(Part.Exiting);
					}
					break;
				case Part.Exiting:
					Move();
					if (travelled >= xBound)
					{
						if (restoreTexture != null)
							Retexture(restoreTexture, restoreShared);
						restoreTexture = null;
						ForceNextPositionTo(Random.Range(0, startPositions.Length));
						return true;
					}
					break;
			}
			ShowFrame();
			return false;
		}
	}

	void Move()
	{
		float step = Mathf.Min(velocity * Time.deltaTime, xBound - travelled);
		travelled += step;
		item.position = new Vector3(item.position.x + step * direction, item.position.y, item.position.z);
	}

	void SetPart(Part next)
	{
		part = next;
		partTime = 0f;
		ShowFrame();
	}

	/// <summary>
	/// Only the current part's current frame is on.
	/// </summary>
	void ShowFrame()
	{
		Renderer[] partFrames = frames[(int)part];
		int shownFrame = (int)(partTime / frameTime) % partFrames.Length;
		foreach (Renderer[] anyFrames in frames)
		{
			for (int i = 0; i < anyFrames.Length; i++)
				anyFrames[i].enabled = (anyFrames == partFrames && i == shownFrame);
		}
	}
}
