/*
 * Plays scene 2 through Session command scripts and judges each outcome by the logged death cause,
 * the game-over score in Show output, or the frog's position. Run first opens the menu scene to
 * pick the frog and, if asked, mark the chute tutorial seen. It ends that menu before starting the
 * run and tapping the opening popup's OK. Hazards that are not on the first screen are brought to
 * the frog by finding their pooled clones by name in Runtime.Objects and moving them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The run's hazards and rescues (scene 2): the cop car, deadly hits, extra lives, the chute, boosts, the lake, an ability
/// and tips. Hits the first screen does not hold are placed by moving a pooled hazard (or the frog) there.
/// </summary>
public class HazardTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test saves its settings into its own new
	/// temporary folder.
	/// </summary>
	string saveDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	/// <summary>Scene 2 with this frog; the chute tutorial already seen if asked (then the cop car chases).</summary>
	Session Run(int frog = 0, bool tutorialSeen = false)
	{
		Session menu = new Session(1, saveDir);
		GlobalSettings.SetCurrentFrog(frog);
		if (tutorialSeen) GlobalSettings.DisableParachuteTutorial();
		menu.End();
		Session run = new Session(2, saveDir);
		run.Do("tap popupButtonOk");
		return run;
	}

	static Transform Frog(Session run) { return run.Find("playerFrog").transform; }

	/// <summary>Moves the n-th pooled copy of the master onto the frog and lets a few frames pass.</summary>
	static void Hit(Session run, string master, int n = 0)
	{
		// Clones are counted in Runtime.Objects order, so n = 1 picks the second pooled copy. The
		// 0.05 s wait gives the trigger check frames to run after the move.
		Runtime.Objects.Where(o => o.name == master + "(Clone)").ElementAt(n).transform.position = Frog(run).position;
		run.Do("wait 0.05");
	}

	static bool Alive(Session run) { return run.Find("playerFrog").GetComponent<PlayerScript>().isAlive; }

	[Fact]
	public void TheCopCarChasesFromTheFirstJumpAndItsBulletKills()
	{
		Session run = Run(tutorialSeen: true);
		run.Run("tap\nwait 8");
		Assert.Contains("CAUSE_DEATH=hit_bullet ", run.Log);
		Assert.Contains("gameOverScore3DText: 0\n", run.Show());
	}

	[Fact]
	public void TheCopCarArrestsAFrogOnTheStreet()
	{
		Session run = Run(tutorialSeen: true);
		run.Do("tap");
		// The only sign of the arrest checked, besides the log line, is that the frog has been
		// moved below x -500.
		Frog(run).position = new Vector3(13.2f, -0.8f, Frog(run).position.z);
		run.Do("wait 4");
		Assert.Contains("COP ATTACK HERE 101", run.Log);
		Assert.True(Frog(run).position.x < -500);
	}

	[Theory]
	[InlineData("chopperMaster", "hit_chopper")]
	[InlineData("catMaster", "hit_cat")]
	[InlineData("snakeMaster", "hit_snake")]
	[InlineData("spiderMaster", "hit_spider")]
	[InlineData("parkSharkMaster", "hit_shark")]
	[InlineData("fireMaster", "hit_fire")]
	[InlineData("crabMaster", "hit_crab")]
	[InlineData("squidMaster", "hit_squid")]
	[InlineData("crocMaster", "hit_croc")]
	public void ADeadlyHitEndsTheRunWithItsCause(string hazard, string cause)
	{
		Session run = Run();
		Hit(run, hazard);
		run.Do("wait 3");
		Assert.Contains("CAUSE_DEATH=" + cause + " ", run.Log);
		Assert.Contains("gameOverScore3DText: 0\n", run.Show());
		Assert.Empty(run.Exceptions);
	}

	[Fact]
	public void AnImmuneFrogSurvivesAHitAndLosesItsLife()
	{
		// Frog 30 survives its first hit and is thrown above y 3; a second, different copy then
		// kills it.
		Session run = Run(30);
		Hit(run, "chopperMaster");
		run.Do("wait 0.2");
		Assert.True(Alive(run));
		Assert.True(Frog(run).position.y > 3);
		Hit(run, "chopperMaster", 1);
		run.Do("wait 3");
		Assert.Contains("CAUSE_DEATH=hit_chopper ", run.Log);
	}

	[Fact]
	public void APermanentImmunityIsNotUsedUp()
	{
		Session run = Run(25);
		// Frog 25 meets steam twice, and the second hit must neither kill it nor log a fire death.
		Hit(run, "steamMaster");
		run.Do("wait 0.2");
		Hit(run, "steamMaster", 1);
		run.Do("wait 0.2");
		Assert.True(Alive(run));
		Assert.DoesNotContain("DYING ON FIRE", run.Log);
	}

	[Fact]
	public void AHitAlreadyCountedIsNotCountedAgainBeforeTheNextLanding()
	{
		Session run = Run(30);
		Hit(run, "chopperMaster");
		run.Do("wait 0.2");
		// The same clone hits again before any landing and is not counted, so frog 30 lives here,
		// unlike with a second copy.
		Hit(run, "chopperMaster");
		run.Do("wait 0.2");
		Assert.True(Alive(run));
	}

	[Fact]
	public void TheChuteLowersTheFallWhileHeld()
	{
		Session run = Run();
		run.Run("tap\nwait 0.3\nwait 0.4");
		float free = Frog(run).position.y;
		run = Run();
		// Both runs start the same way, but this one holds the button through the 0.4 s. It must
		// then be more than 0.5 higher and drop over 1.4 in the 0.3 s after release.
		run.Run("tap\nwait 0.3\npress\nwait 0.4");
		float held = Frog(run).position.y;
		run.Run("release\nwait 0.3");
		Assert.True(held > free + 0.5f);
		Assert.True(Frog(run).position.y < held - 1.4f);
	}

	[Fact]
	public void ABoostThrowsTheFrogUpUnlessDisabled()
	{
		foreach (bool enabled in new[] { false, true })
		{
			Session run = Run();
			Transform boost = Runtime.Objects.First(o => o.name == "boostMaster(Clone)").transform;
			boost.GetComponent<Boost>().SetEnabled(enabled);
			// The boost is placed 0.3 below the frog; only an enabled boost lifts the frog above y
			// 5 within 0.5 s.
			boost.position = Frog(run).position - new Vector3(0, 0.3f, 0);
			run.Do("wait 0.5");
			Assert.Equal(enabled, Frog(run).position.y > 5);
		}
	}

	[Fact]
	public void InTheLakeATapKicksAndThePipeSucksTheFrogOut()
	{
		Session run = Run(tutorialSeen: true);
		run.Do("tap");
		Transform frog = Frog(run);
		GameObject lakeEnd;
		// Moves the frog 3 ahead at height 6 every 0.05 s until a lake's right-hand slice lies
		// beyond x 10.
		while ((lakeEnd = Runtime.Objects.FirstOrDefault(o => o.name == "lakeGroundSliceMasterRHS(Clone)" && o.transform.position.x > 10)) == null)
		{
			frog.position = new Vector3(frog.position.x + 3, 6, frog.position.z);
			run.Do("wait 0.05");
		}
		// The frog is placed 2.4 left of the lake's end at y -4.5. A tap there must lift it, and
		// within 2 s the mode switch is logged and the frog is back above y 0.
		frog.position = new Vector3(lakeEnd.transform.position.x - 2.4f, -4.5f, frog.position.z);
		run.Do("wait 0.2");
		float sinking = frog.position.y;
		run.Do("tap");
		Assert.True(frog.position.y > sinking);
		run.Do("wait 2");
		Assert.Contains("Switching mode here 3", run.Log);
		Assert.True(frog.position.y > 0);
		Assert.True(Alive(run));
	}

	[Fact]
	public void TheMagnetFrogPullsTheGirdersFlyIn()
	{
		Session run = Run(10);
		run.Run("tap\nwait 0.4");
		Assert.Contains("scoreText: 1\n", run.Show());
	}

	[Fact]
	public void ATipPopupBlocksPlayUntilTapped()
	{
		Session run = Run();
		Hit(run, "catMaster");
		run.Run("wait 3\ntap gameOverOkButton");
		Assert.Contains("popupTextLarge: Tap in air to\nclear cats\n", run.Show());
		Vector3 start = Frog(run).position;
		run.Run("tap\nwait 0.3");
		Assert.Equal(start, Frog(run).position);
		// While the tip shows, a tap leaves the frog where it was; after the tip's OK, the same
		// tap moves it.
		run.Run("tap popupButtonOk\ntap\nwait 0.3");
		Assert.NotEqual(start, Frog(run).position);
	}
}
