/*
 * Tests ground, platform and enemy components directly on bare GameObjects, without loading a
 * scene. Each test calls Runtime.Reset first so objects and time left by earlier tests are
 * forgotten. Where motion depends on time, each Runtime.Frame before UpdateMovement advances the
 * clock by 1/60 s.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The play field's pieces as GamePlay drives them: landing, riding a rafter, enemy frames, park terrain.
/// </summary>
public class FieldTests
{
	static Transform Frog(float x, float y)
	{
		Transform frog = new GameObject("frog").transform;
		frog.position = new Vector3(x, y, 0);
		return frog;
	}

	[Fact]
	public void LandingPutsTheFrogOnTheSurface()
	{
		Runtime.Reset();
		Transform frog = Frog(3, 3.4f);

		// A building's surface is 2.6 above its origin.
		var building = new GameObject("building");
		building.AddComponent<BuildingGround>();
		building.transform.position = new Vector3(3, 1, 0);
		building.GetComponent<Ground>().SetLanded(true, frog);
		// The building's origin is at y 1, so the frog lands at 1 + 2.6 = 3.6, whatever its
		// starting height of 3.4.
		Assert.Equal(3.6f, frog.position.y, 3);

		// A plain slice puts the frog at its collision point.
		var city = new GameObject("city");
		Transform surface = new GameObject("surface").transform;
		surface.position = new Vector3(3, 0.5f, 0);
		city.AddComponent<CityGround>().collisionPoint = surface;
		city.GetComponent<Ground>().SetLanded(true, frog);
		Assert.Equal(0.5f, frog.position.y, 3);
		Assert.Equal(3f, frog.position.x, 3);
	}

	[Fact]
	public void LockedRafterCarriesTheFrog()
	{
		Runtime.Reset();
		Transform frog = Frog(10, 1.5f);
		Rafter rafter = new GameObject("rafter").AddComponent<Rafter>();
		rafter.transform.position = new Vector3(10, 1, 0);
		Platform platform = rafter;
		rafter.InitPlatform(Platform.PlatformType.PLATFORM_LEFT_RIGHT, 0);

		platform.SetLockedToPlatform(true, frog);
		Assert.True(platform.GetLockedToPlatform());
		// Runtime.Frame runs first in each pass so that deltaTime is 1/60 s when UpdateMovement
		// moves the rafter. After 30 frames the rafter must be more than 0.5 right of x 10, and
		// the frog's x must follow it while its y stays at 1.5.
		for (int i = 0; i < 30; i++) { Runtime.Frame(); platform.UpdateMovement(frog); }
		Assert.True(rafter.transform.position.x > 10.5f);
		Assert.Equal(rafter.transform.position.x, frog.position.x, 3);
		Assert.Equal(1.5f, frog.position.y, 3);

		platform.SetLockedToPlatform(false, frog);
		float frogX = frog.position.x;
		for (int i = 0; i < 10; i++) { Runtime.Frame(); platform.UpdateMovement(frog); }
		// Once unlocked, the frog is no longer carried, so its x stays fixed through ten more
		// frames.
		Assert.Equal(frogX, frog.position.x, 3);
	}

	[Fact]
	public void EnemyStepsFramesAtItsFrameTime()
	{
		Runtime.Reset();
		Crab crab = new GameObject("crab").AddComponent<Crab>();
		Transform frame1 = new GameObject("frame1").transform, frame2 = new GameObject("frame2").transform;
		frame1.parent = crab.transform;
		frame2.parent = crab.transform;
		Helpers.HideItem(frame2);
		crab.frames = new[] { frame1, frame2 };
		crab.Initialize(new Vector3(0, 0, 0), 0);
		Transform frog = Frog(0, 0);

		// The crab's frame time is 0.15 s: 8 frames of 1/60 s do not reach it, 10 do.
		for (int i = 0; i < 8; i++) { Runtime.Frame(); crab.UpdateMovement(frog); }
		// The checks treat a frame below x -500 as hidden, which is where HideItem put frame2.
		Assert.True(frame1.position.x > -500 && frame2.position.x < -500);
		// Eight frames make about 0.133 s and ten make about 0.167 s, so the swap to frame2
		// happens within these two frames.
		for (int i = 0; i < 2; i++) { Runtime.Frame(); crab.UpdateMovement(frog); }
		Assert.True(frame1.position.x < -500 && frame2.position.x > -500);
	}

	[Fact]
	public void ParkGroundIsLowerTerrainOnlyUnderTheFrog()
	{
		Runtime.Reset();
		Platform park = new GameObject("park").AddComponent<ParkGround>();
		park.transform.position = new Vector3(20, 0, 0);
		Transform frog = Frog(21, 2);

		// At x 21 the frog is one unit right of the park's origin and counts as over lower
		// terrain; at x 22 it no longer does.
		Assert.True(park.IsInLowerTerrain(frog, 3));
		Assert.False(park.IsInLakeTerrain(frog, 3));
		frog.position = new Vector3(22, 2, 0);
		Assert.False(park.IsInLowerTerrain(frog, 3));
	}
}
