/*
 * Drives the support helpers directly on Runtime, without a Session, and each test resets Runtime
 * first. Frames and TapAt step the frame loop and the mouse, so each assertion sees the input of
 * the last frame.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The support classes' rules that the scenes rest on: the button hit test, sequence's frame order,
/// ticker's repeat, RandomInt's inclusive bound.
/// </summary>
public class SupportTests
{
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Runtime.Frame();
	}

	/// <summary>Presses at a world point for one frame; Input reports the tap until the next frame.</summary>
	static void TapAt(float x, float y)
	{
		// Releasing for one frame before pressing makes the next frame see a new press rather than
		// a held button.
		Runtime.MouseHeld = false;
		Runtime.Frame();
		Runtime.MousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
		Runtime.MouseHeld = true;
		Runtime.Frame();
	}

	[Fact]
	public void ButtonIsHitOnlyByATapInsideItsBox()
	{
		Runtime.Reset();
		// The camera is tagged MainCamera so that Camera.main finds it for both the tap conversion
		// and the hit test.
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		GameObject button = new GameObject("button");
		button.AddComponent<Collider>();
		button.transform.position = new Vector3(2, 1, 0);

		// An offset of (0.4, -0.3) from the centre at (2, 1) is inside the box, and the offset of
		// 1.2 in x tested below is outside.
		TapAt(2.4f, 0.7f);
		Assert.True(Helpers.CheckButtonHit(button.transform));
		Runtime.Frame();
		Assert.False(Helpers.CheckButtonHit(button.transform));    // held, no new tap

		TapAt(3.2f, 1f);
		Assert.False(Helpers.CheckButtonHit(button.transform));

		// Hiding the button moves it away, so a tap at its old centre misses.
		Helpers.HideItem(button.transform);
		TapAt(2f, 1f);
		Assert.False(Helpers.CheckButtonHit(button.transform));
	}

	[Fact]
	public void SequenceShowsOneItemInIndexOrder()
	{
		Runtime.Reset();
		Transform[] frames = new Transform[3];
		for (int i = 0; i < 3; i++) frames[i] = new GameObject("frame" + i).transform;
		// A sequence built with true starts hidden.
		sequence frameSequence = new sequence(true, frames);
		Assert.True(frameSequence.hidden);

		frameSequence.Show(1);
		Assert.Equal(new[] { false, true, false }, Shown(frames));
		// ShowNext steps forward and wraps from the last index back to index 0.
		frameSequence.ShowNext();
		Assert.Equal(new[] { false, false, true }, Shown(frames));
		frameSequence.ShowNext();
		Assert.Equal(new[] { true, false, false }, Shown(frames));
		Assert.Equal(0f, frames[0].position.x);

		frameSequence.Hide();
		Assert.True(frameSequence.hidden);
		Assert.Equal(new[] { false, false, false }, Shown(frames));
	}

	static bool[] Shown(Transform[] items)
	{
		// Hidden items are placed at x of -500 or less, so any item to the right of that counts as
		// shown.
		return System.Array.ConvertAll(items, t => t.position.x > -500);
	}

	[Fact]
	public void TickerTicksOnceEachLength()
	{
		Runtime.Reset();
		ticker timer = new ticker(0.5f);

		// Fifteen frames fill half of a 0.5-second tick, so each frame lasts 0.25 / 15 = 1/60
		// second.
		Frames(15);
		Assert.Equal(0.5f, timer.percentElapsed, 2);
		Assert.False(timer.tick);

		// 1.9 seconds in all: ticks near 0.5, 1.0 and 1.5.
		int ticks = 0;
		// Together with the first 15, these 99 frames make 114 frames, which is 1.9 seconds.
		for (int i = 0; i < 99; i++)
		{
			Runtime.Frame();
			if (timer.tick)
			{
				ticks++;
				// On a tick frame, the elapsed fraction restarts at zero.
				Assert.Equal(0f, timer.percentElapsed, 2);
			}
		}
		Assert.Equal(3, ticks);
	}

	[Fact]
	public void RandomIntIncludesItsUpperBound()
	{
		Runtime.Reset();
		bool sawMax = false;
		// All 200 rolls must fall in 1 to 3, and at least one of them must be 3.
		for (int i = 0; i < 200; i++)
		{
			int roll = HelpMath.RandomInt(1, 3);
			Assert.InRange(roll, 1, 3);
			sawMax |= (roll == 3);
		}
		Assert.True(sawMax);
	}
}
