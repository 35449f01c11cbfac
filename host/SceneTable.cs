using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What blank filling cannot give, as data only. Roots: the script on "Main Camera" per build index.
/// Fields: per scene, by field name, or "Script.field" where names clash; an array element may have its own
/// entry "field[i]", else the array's entry applies to its elements.
/// </summary>
public static class SceneTable
{
	public class Entry
	{
		/// <summary>The game script the field's object (or a blank child) carries (when the field's own type is wider or not a script).</summary>
		public string Script;
		public string Tag;
		/// <summary>localPosition (world for scene roots); default: the next free point of the grid.</summary>
		public Vector3? Position;
		/// <summary>localScale; default 0.3 for scene roots, world 0.3 for children.</summary>
		public Vector3? Scale;
		/// <summary>Length of a null array field (default 2).</summary>
		public int Length = 2;
		/// <summary>Blank children made under the object (named "field.child0"...).</summary>
		public int Children;
		/// <summary>The object ("Main Camera" or a field's) this one is put under once the scene is filled, keeping its world place.</summary>
		public string Parent;
		/// <summary>The scene leaves the field unassigned (the script sets it at run time).</summary>
		public bool Empty;
		/// <summary>The box collider's centre in the object's own units (a slice whose surface is below its origin).</summary>
		public Vector3 ColliderCenter;
	}

	public static readonly Dictionary<int, string> Roots = new Dictionary<int, string>
	{
		[1] = "StartScene",
		[2] = "GamePlay",
		[3] = "ShopScript",
		[4] = "GiftBox",
		[5] = "SettingsScript",
	};

	public static readonly Dictionary<int, Dictionary<string, Entry>> Fields = new Dictionary<int, Dictionary<string, Entry>>
	{
		[1] = new Dictionary<string, Entry>
		{
			["chopperStartPositionsGroup"] = new Entry { Children = 2 },
			["snakeStartPositionsGroup"] = new Entry { Children = 2 },
			["snakeButton"] = new Entry { Position = new Vector3(2, 0, 0) },
			["girderBarTransform"] = new Entry { Position = new Vector3(-1.6f, -0.13f, 0) },
			["popupText"] = new Entry { Parent = "popupGroup" },
			["popupSmallText"] = new Entry { Parent = "popupGroup" },
		},
		[2] = new Dictionary<string, Entry>
		{
			["playerFrog"] = new Entry { Script = "PlayerScript", Tag = "Player", Scale = new Vector3(0.8f, 0.8f, 1) },
			["copCarGameObject"] = new Entry { Script = "CopCar", Tag = "CopCar", Position = new Vector3(-5, -1.4f, 0), Scale = new Vector3(1.5f, 0.6f, 1) },
			// The hazards: the tag PlayerScript.OnTriggerEnter reads, on the object that carries the script, and a hit box;
			// the masters GamePlay does not hide itself are off screen.
			["bulletTransform"] = new Entry { Tag = "Bullet" },
			["chopperMaster"] = new Entry { Tag = "Chopper", Scale = new Vector3(1.2f, 0.6f, 1) },
			["steamMaster"] = new Entry { Tag = "Steam", Position = new Vector3(-999999, 0, 0), Scale = new Vector3(0.6f, 1, 1) },
			["steamPipeFireCollider"] = new Entry { Tag = "Fire", Position = Vector3.zero },
			["fireMaster"] = new Entry { Tag = "Fire", Scale = new Vector3(0.6f, 0.6f, 1) },
			["catMaster"] = new Entry { Tag = "Cat", Scale = new Vector3(0.8f, 0.6f, 1) },
			["snakeMaster"] = new Entry { Tag = "Snake", Position = new Vector3(-999999, 0, 0), Scale = new Vector3(0.8f, 0.3f, 1) },
			["spiderMaster"] = new Entry { Tag = "Spider", Position = new Vector3(-999999, 0, 0), Scale = new Vector3(0.4f, 0.4f, 1) },
			["crabMaster"] = new Entry { Tag = "Crab", Position = new Vector3(-999999, 0, 0), Scale = new Vector3(0.6f, 0.3f, 1) },
			["squidMaster"] = new Entry { Tag = "Squid", Position = new Vector3(-999999, 0, 0), Scale = new Vector3(0.5f, 0.8f, 1) },
			["crocMaster"] = new Entry { Tag = "Croc", Scale = new Vector3(1.2f, 0.6f, 1) },
			// The shark's mouth sits two levels under it (PlayerScript.Kill looks there).
			["parkSharkMaster"] = new Entry { Tag = "Shark", Scale = new Vector3(1, 0.5f, 1) },
			["mouthClosedFrame"] = new Entry { Position = Vector3.zero, Children = 1 },
			["mouthClosedFrame.child0"] = new Entry { Tag = "SharkMouth", Position = new Vector3(2.2f, 0, 0), Scale = new Vector3(1, 1, 1) },
			["PlayerScript.hitSharkMouthObject"] = new Entry { Empty = true },
			["boostMaster"] = new Entry { Position = new Vector3(-999999, 0, 0), Scale = new Vector3(0.8f, 0.3f, 1) },
			["groundBuildingSliceMaster"] = new Entry { Script = "BuildingGround", Tag = "Land", Position = new Vector3(0, -2, 0), Scale = new Vector3(3, 5.2f, 1) },
			["groundBuildingSliceMasterLHS"] = new Entry { Script = "BuildingGround", Tag = "Land", Position = new Vector3(0, -2, 0), Scale = new Vector3(3, 5.2f, 1) },
			["groundBuildingSliceMasterRHS"] = new Entry { Script = "BuildingGround", Tag = "Land", Position = new Vector3(0, -2, 0), Scale = new Vector3(3, 5.2f, 1) },
			["shortBuildingSliceMaster"] = new Entry { Script = "ShortBuildingGround", Tag = "Land", Position = new Vector3(0, -1.3f, 0), Scale = new Vector3(3, 2.6f, 1) },
			["shortBuildingSliceMasterLHS"] = new Entry { Script = "ShortBuildingGround", Tag = "Land", Position = new Vector3(0, -1.3f, 0), Scale = new Vector3(3, 2.6f, 1) },
			["shortBuildingSliceMasterRHS"] = new Entry { Script = "ShortBuildingGround", Tag = "Land", Position = new Vector3(0, -1.3f, 0), Scale = new Vector3(3, 2.6f, 1) },
			// The park: ground 1.65 below the slices' origin (where its snakes, fires and boost stand, level with the street),
			// the left end a pond (its shark's); the lake: water at the street's level, the bottom 4.5 below it (crabs,
			// crocs), the pipe's suction at the right end's bottom.
			["parkGroundSliceMaster"] = new Entry { Script = "ParkGround", Tag = "Land", Position = new Vector3(0, 0.25f, 0), Scale = new Vector3(3, 1, 1), ColliderCenter = new Vector3(0, -2.15f, 0), Children = 2 },
			["parkGroundSliceMasterLHS"] = new Entry { Script = "ParkGround", Position = new Vector3(0, 0.25f, 0), Scale = new Vector3(3, 1, 1), Children = 1 },
			["parkGroundSliceMasterLHS.child0"] = new Entry { Tag = "ParkFence", Position = new Vector3(0, -2.15f, 0), Scale = new Vector3(1, 1, 1) },
			["parkGroundSliceMasterRHS"] = new Entry { Script = "ParkGround", Tag = "Land", Position = new Vector3(0, 0.25f, 0), Scale = new Vector3(3, 1, 1), ColliderCenter = new Vector3(0, -2.15f, 0) },
			["ParkGround.collisionPoint"] = new Entry { Position = new Vector3(0, -1.65f, 0) },
			["lakeGroundSliceMaster"] = new Entry { Script = "LakeGround", Tag = "Land", Position = new Vector3(0, -3.7f, 0), Scale = new Vector3(3, 1, 1), ColliderCenter = new Vector3(0, -2.7f, 0) },
			["lakeGroundSliceMasterLHS"] = new Entry { Script = "LakeGround", Tag = "Land", Position = new Vector3(0, -3.7f, 0), Scale = new Vector3(3, 1, 1), ColliderCenter = new Vector3(0, -2.7f, 0) },
			["lakeGroundSliceMasterRHS"] = new Entry { Script = "LakeGround", Tag = "Land", Position = new Vector3(0, -3.7f, 0), Scale = new Vector3(3, 1, 1), ColliderCenter = new Vector3(0, -2.7f, 0), Children = 1 },
			["lakeGroundSliceMasterRHS.child0"] = new Entry { Tag = "LakePipeSuction", Position = new Vector3(-0.4f, -1.5f, 0), Scale = new Vector3(0.1f, 1, 1) },
			["LakeGround.collisionPoint"] = new Entry { Position = new Vector3(0, -2.2f, 0) },
			["waterSurface"] = new Entry { Position = new Vector3(0, 2.3f, 0) },
			// The street slice (width 3) with its fence as child 0, top at -1.8 under the frog held at waterLevel -1.4.
			["groundCityFenceMaster"] = new Entry { Position = new Vector3(0, -2.3f, 0), Scale = new Vector3(3, 1, 1), Children = 1 },
			["groundCityFenceMaster.child0"] = new Entry { Tag = "Fence", Position = Vector3.zero, Scale = new Vector3(1, 1, 1) },
			["startPlatformCity"] = new Entry { Position = new Vector3(3, 1.45f, 0), Scale = new Vector3(1.2f, 0.4f, 1) },
			["rafterMaster"] = new Entry { Tag = "Rafter", Scale = new Vector3(1.5f, 0.25f, 1) },
			["flyMaster"] = new Entry { Tag = "Fly" },
			// The popup, pause and game-over groups ride on the camera; hiding a group hides what is under it.
			["popupGroup"] = new Entry { Parent = "Main Camera" },
			["popupButtonOk"] = new Entry { Parent = "popupGroup" },
			["popupTextLarge"] = new Entry { Parent = "popupGroup" },
			["scoreTextShadow"] = new Entry { Parent = "scoreText" },
			["bestScoreTextShadow"] = new Entry { Parent = "bestScoreText" },
			["gameOverButtonsGroup"] = new Entry { Parent = "Main Camera", Position = new Vector3(1, -0.345f, 0), Scale = new Vector3(1, 1, 1) },
			// The row menu, OK, shop (in its group), leaderboard (GamePlay sets the menu and OK x and the shop group's x at Start).
			["gameOverMenuButton"] = new Entry { Parent = "gameOverButtonsGroup", Position = new Vector3(-2.1f, -2, 0), Scale = new Vector3(1, 0.5f, 1) },
			["gameOverOkButton"] = new Entry { Parent = "gameOverButtonsGroup", Position = new Vector3(-0.7f, -2, 0), Scale = new Vector3(1, 0.5f, 1) },
			["gameOverShopButtonGroup"] = new Entry { Parent = "gameOverButtonsGroup", Position = new Vector3(0.7f, -2, 0), Scale = new Vector3(1, 1, 1) },
			["gameOverShopButton"] = new Entry { Parent = "gameOverShopButtonGroup", Position = new Vector3(0.7f, -2, 0), Scale = new Vector3(1, 0.5f, 1) },
			["gameOverLeaderboardButtonAndroid"] = new Entry { Parent = "gameOverButtonsGroup", Position = new Vector3(2.1f, -2, 0), Scale = new Vector3(1, 0.5f, 1) },
			["gameOverParent"] = new Entry { Parent = "Main Camera", Position = Vector3.zero, Scale = new Vector3(1, 1, 1) },
			["gameOverScore3DText"] = new Entry { Parent = "gameOverParent" },
			["gameOverScore3DTextShadow"] = new Entry { Parent = "gameOverParent" },
			["gameOverBestScore3DText"] = new Entry { Parent = "gameOverParent" },
			["gameOverBestScore3DTextShadow"] = new Entry { Parent = "gameOverParent" },
			// The gift button's two frames, one shown at a time, at one place.
			["freeGiftButtonFrame1"] = new Entry { Parent = "gameOverParent", Position = new Vector3(3, -1, 0), Scale = new Vector3(1, 0.5f, 1) },
			["freeGiftButtonFrame2"] = new Entry { Parent = "gameOverParent", Position = new Vector3(3, -1, 0), Scale = new Vector3(1, 0.5f, 1) },
			["litTextures"] = new Entry { Length = 4 },
			["dimTextures"] = new Entry { Length = 4 },
			// The rewards: letters, the mystery triggers (off screen until the game places them; the party's under its backdrop),
			// the secret pipe and the room inside (frog dropped at the marker onto the floor, flies above it, gem, exit pipe).
			["letterMaster"] = new Entry { Tag = "Letter" },
			["mysterySkinnyTrigger"] = new Entry { Position = new Vector3(-999999, 0, 0) },
			["mysteryUfoGroupTrigger"] = new Entry { Position = new Vector3(-999999, 0, 0) },
			["mysteryPartyTrigger"] = new Entry { Parent = "partyAnimator" },
			["steamPipeMaster"] = new Entry { Tag = "PipeEntry", Scale = new Vector3(0.6f, 1.2f, 1) },
			["buildingInsideTeleportMarker"] = new Entry { Position = new Vector3(0, 32.2f, 0), Scale = new Vector3(1, 1, 1), Children = 1 },
			["buildingInsideTeleportMarker.child0"] = new Entry { Script = "BuildingGround", Tag = "Land", Position = new Vector3(6.5f, -10.8f, 0), Scale = new Vector3(16, 5.2f, 1) },
			["insideGemCollect"] = new Entry { Tag = "GemCollect", Position = new Vector3(8, 24.6f, 0) },
			["buildingInsideExitPipe"] = new Entry { Position = new Vector3(12.5f, 25, 0) },
			// The sale and mystery popups' parts, the share row and the earn-flies notice of the game-over screen.
			["popupTitleText"] = new Entry { Parent = "popupGroup" },
			["popupTextMystery"] = new Entry { Parent = "popupGroup" },
			["popupTextDescription"] = new Entry { Parent = "popupGroup" },
			["popupTextSale"] = new Entry { Parent = "popupGroup" },
			["popupButtonBuy"] = new Entry { Parent = "popupGroup" },
			["popupButtonX"] = new Entry { Parent = "popupGroup" },
			["popupButtonBuyText"] = new Entry { Parent = "popupGroup" },
			["popupButtonBuyTextShadow"] = new Entry { Parent = "popupGroup" },
			["gameOverShareSnapButton"] = new Entry { Parent = "gameOverParent", Position = new Vector3(0, -3.4f, 0), Scale = new Vector3(1, 0.5f, 1) },
			["earnFliesForAdButtonFrame1"] = new Entry { Parent = "gameOverParent", Position = new Vector3(3, -1, 0), Scale = new Vector3(1, 0.5f, 1) },
			["earnFliesForAdButtonFrame2"] = new Entry { Parent = "gameOverParent", Position = new Vector3(3, -1, 0), Scale = new Vector3(1, 0.5f, 1) },
			["fliesEarnedText"] = new Entry { Parent = "gameOverParent", Position = new Vector3(3, -1, 0) },
			["fliesEarnedInfoLabel"] = new Entry { Parent = "gameOverParent", Position = new Vector3(3, -1, 0) },
		},
		[3] = new Dictionary<string, Entry>
		{
			["frogShopParent"] = new Entry { Script = "FrogButtonManager", Position = new Vector3(0, 0, 0), Scale = new Vector3(1, 1, 1) },
			["frogList"] = new Entry { Position = new Vector3(-6.3f, 2.9f, 0), Scale = new Vector3(1, 1, 1) },
			["frogButtonMaster"] = new Entry { Scale = new Vector3(1.2f, 1.2f, 1), Children = 2 },
			["addShopParent"] = new Entry { Script = "PackManager" },
			["packButtons[0]"] = new Entry { Position = new Vector3(0, -24.4f, 0), Scale = new Vector3(4, 1.2f, 1) },
			["packButtons[1]"] = new Entry { Position = new Vector3(-3.5f, -26.2f, 0), Scale = new Vector3(4, 1.6f, 1), Children = 2 },
			["packButtons[2]"] = new Entry { Position = new Vector3(3.5f, -26.2f, 0), Scale = new Vector3(4, 1.6f, 1), Children = 2 },
			["packButtons[3]"] = new Entry { Position = new Vector3(-3.5f, -28.2f, 0), Scale = new Vector3(4, 1.6f, 1), Children = 2 },
			["packButtons[4]"] = new Entry { Position = new Vector3(3.5f, -28.2f, 0), Scale = new Vector3(4, 1.6f, 1), Children = 2 },
			["packButtons[5]"] = new Entry { Position = new Vector3(0, -30.2f, 0), Scale = new Vector3(4, 1.6f, 1), Children = 2 },
			["buttonPackShopBack"] = new Entry { Position = new Vector3(-6.4f, -23.3f, 0), Scale = new Vector3(1, 1, 1) },
			["numberOfAdd3DText"] = new Entry { Position = new Vector3(5.5f, -23.3f, 0) },
		},
		[4] = new Dictionary<string, Entry>
		{
		},
		[5] = new Dictionary<string, Entry>
		{
			// A switch hides with its group; the groups are put one under another, as Start aligns them.
			["buttonMusic"] = new Entry { Parent = "buttonMusicGroup" },
			["buttonSound"] = new Entry { Parent = "buttonSoundGroup" },
			["buttonRecord"] = new Entry { Parent = "buttonRecordGroup" },
			["buttonAlerts"] = new Entry { Parent = "buttonAlertsGroup" },
			["buttonMusicGroup"] = new Entry { Position = new Vector3(0, 1, 0) },
			["buttonSoundGroup"] = new Entry { Position = new Vector3(0, 0, 0) },
			["buttonRecordGroup"] = new Entry { Position = new Vector3(0, -1, 0) },
		},
	};
}
