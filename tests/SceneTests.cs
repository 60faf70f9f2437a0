/*
 * Checks what the scene's setup scripts build and how the camera, the poem, reloading and quitting
 * behave. Each test starts a fresh scene with Play.Start, runs frames, then reads transforms,
 * materials and static settings. Setup components such as HouseSet, LandBoxSet, AtlasChooser and
 * PhysicsSetting are expected to be gone once they have run, so the layout tests first let two
 * frames pass. Walk drives Engine.RunFrame directly with fixed 0.1 s frames instead of going
 * through Play.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests
{
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.001f, expected + " != " + actual);
	}

	// Frames of 0.1 s holding a key.
	static void Walk(float seconds, KeyCode key)
	{
		// Walk(7, KeyCode.D) is therefore about 70 frames with D held.
		for (float t = 0; t < seconds; t += 0.1f) Engine.RunFrame(0.1f, key);
	}

	[Fact]
	public void HousesGetHeightRoofMirroringDroppedPartsAndShadowAndAtlasPiecesTheirTiles()
	{
		Play.Start();
		var island = Play.Find("IslandA").transform;
		var shadowTexture = island.Find("Part0").GetComponent<AtlasChooser>().shadowTexture;
		Play.Frames(2);
		var houses = Engine.AllObjects().Where(go => go.name == "House").ToArray();
		Assert.Equal(2, houses.Length);
		int details = 0;
		foreach (var house in houses)
		{
			var t = house.transform;
			var box = house.GetComponent<BoxCollider>();
			Vector3 s = box.size;
			// The height must be above 15 and at most 30, with the box center at half height so
			// that the box rests on the house's base.
			Assert.InRange(s.y, 15.001f, 30);
			Assert.Equal(0.5f * s.y, box.center.y, 4);
			// Roof parts sit on the top face just past each side: for s.x = 10, Part7 lies at x =
			// -0.51 × 10 - 0.5 = -5.6.
			Near(new Vector3(-0.51f * s.x - 0.5f, s.y, 0), t.Find("Part7").localPosition);
			Near(new Vector3(0, s.y, 0.51f * s.z + 0.5f), t.Find("Part8").localPosition);
			Near(new Vector3(0.51f * s.x + 0.5f, s.y, 0), t.Find("Part9").localPosition);
			Near(new Vector3(0, s.y, -0.51f * s.z - 0.5f), t.Find("Part10").localPosition);
			Assert.Equal(0.55f * s.x, t.Find("Part11").localPosition.x, 4);
			// A scale of ±1 only mirrors. Across the two houses, a flipped x and a flipped z must
			// both occur.
			Assert.Equal(1, Mathf.Abs(t.localScale.x));
			Assert.Equal(1, Mathf.Abs(t.localScale.z));
			Assert.Null(house.GetComponent<HouseSet>());
			details += Enumerable.Range(0, 10).Count(i => t.Find("Detail" + i) != null);
			var shadow = t.Find("HouseShadow");
			// A y scale of -1, with world y equal to minus the house's y, mirrors the house about
			// the y = 0 plane.
			Assert.Equal(-1, shadow.localScale.y);
			Assert.Equal(-t.position.y, shadow.position.y, 4);
		}
		// Each house could hold Detail0 to Detail9, but fewer than 20 exist in all, so at least
		// one was dropped.
		Assert.True(details < 20);
		Assert.Contains(houses, h => h.transform.localScale.x < 0);
		Assert.Contains(houses, h => h.transform.localScale.z < 0);
		Assert.Equal(2, Play.Count("HouseShadow"));

		// Tiles in 32nds of the atlas: size, and the rows and columns each kind may start at.
		int[,] size = { { 32, 1 }, { 32, 1 }, { 32, 2 }, { 32, 2 }, { 4, 8 }, { 4, 4 }, { 4, 2 } };
		int[][] rows = { new[] { 0, 1, 2 }, new[] { 3, 4, 5 }, new[] { 6, 8, 10 }, new[] { 12, 14, 16 }, new[] { 18 }, new[] { 18, 22 }, new[] { 18, 20, 22, 24 } };
		int[][] columns = { new[] { 0 }, new[] { 0 }, new[] { 0 }, new[] { 0 }, new[] { 0, 4, 8, 12, 16, 20 }, new[] { 24 }, new[] { 28 } };
		// Kind 4, for example, is 4 by 8 tiles, so its mainTextureScale is (0.125, 0.25). Adding
		// 0.5 before the int cast rounds each offset to the nearest 32nd.
		for (int kind = 0; kind < 7; kind++)
		{
			var piece = island.Find("Part" + kind);
			var material = piece.GetComponent<Renderer>().material;
			Assert.Equal(size[kind, 0], material.mainTextureScale.x * 32, 4);
			Assert.Equal(size[kind, 1], material.mainTextureScale.y * 32, 4);
			Assert.Contains((int)(material.mainTextureOffset.y * 32 + 0.5f), rows[kind]);
			Assert.Contains((int)(material.mainTextureOffset.x * 32 + 0.5f), columns[kind]);
			Assert.Null(piece.GetComponent<AtlasChooser>());
			Assert.NotSame(shadowTexture, material.mainTexture);
		}
		// No piece may use the shadow texture. Only the single EdgeShadow, mirrored under
		// IslandA's Part0, carries it.
		Assert.Equal(1, Play.Count("EdgeShadow"));
		var edge = Play.Find("EdgeShadow").transform;
		Assert.Same(island.Find("Part0"), edge.parent);
		Assert.Equal(-1, edge.localScale.y);
		Assert.Equal(-edge.parent.position.y, edge.position.y, 4);
		Assert.Same(shadowTexture, edge.GetComponent<Renderer>().material.mainTexture);
	}

	[Fact]
	public void LandBlocksFitTheirPartsAndLandToTheBoxAndSitOnTheGround()
	{
		Play.Start();
		// IslandB is raised to y 3 before setup, so a final y of 0 shows that blocks are set back
		// on the ground.
		Play.Find("IslandB").transform.position = new Vector3(2, 3, 0);
		Play.Frames(2);
		foreach (var name in new[] { "IslandA", "IslandB", "TownLand" })
		{
			var t = Play.Find(name).transform;
			var box = t.GetComponent<BoxCollider>();
			Vector3 s = box.size;
			// Part0 runs along the top front edge, 0.02 wider than the box and 0.1 thick in world
			// units. Part4 is at the left front corner at mid height, Part8 is 0.02 in front of
			// the base, Part12 matches the box and Land is 99 percent of it.
			Near(new Vector3(0, s.y, -0.5f * s.z), t.Find("Part0").localPosition);
			Near(new Vector3(-0.5f * s.x, 0.5f * s.y, -0.5f * s.z), t.Find("Part4").localPosition);
			Near(new Vector3(0, 0, -0.5f * s.z - 0.02f), t.Find("Part8").localPosition);
			Assert.Equal(s.x + 0.02f, t.Find("Part0").localScale.x, 4);
			Assert.Equal(0.1f, t.Find("Part0").lossyScale.y, 4);
			Near(s, t.Find("Part12").localScale);
			Assert.Equal(0.5f * s.y, box.center.y, 4);
			Near(0.99f * s, t.Find("Land").localScale);
			Assert.Equal(0, t.position.y);
			Assert.Null(t.GetComponent<LandBoxSet>());
		}
	}

	[Fact]
	public void QualityRisesToTheHighestAssetsAreReleasedEveryMinuteAndSettingsApply()
	{
		// Wrong values set before Start show that setup overwrites them.
		Physics.minPenetrationForPenalty = 0.05f;
		Screen.showCursor = false;
		Screen.lockCursor = true;
		Application.runInBackground = true;
		Play.Start();
		Play.Frames(1);
		// Quality steps up over the first frames: 1 after one frame, 3 after three frames while
		// PrintQuality is present, and 5 after seven frames once it is gone.
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(0.01f, Physics.minPenetrationForPenalty);
		Assert.True(Screen.showCursor);
		Assert.False(Screen.lockCursor);
		Assert.False(Application.runInBackground);
		Assert.Null(Play.Get<PhysicsSetting>("GameSystem"));
		Assert.Null(Play.Get<PosToPlayer>("PosToPlayer"));
		Assert.Equal(Vector3.zero, Play.Find("PosToPlayer").transform.position);
		Play.Frames(2);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.NotNull(Play.Get<PrintQuality>("GameSystem"));
		Play.Frames(4);
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Assert.Null(Play.Get<PrintQuality>("GameSystem"));

		var log = Engine.log;
		var messages = new List<string>();
		// Sending the log to a list lets the calls be counted; the finally restores the logger
		// even when an assert fails.
		Engine.log = messages.Add;
		try
		{
			Play.Seconds(59);
			Assert.DoesNotContain("Resources.UnloadUnusedAssets", messages);
			Play.Seconds(2);
			// None by 59 s and exactly one by 61 s, so the release falls once near the minute.
			Assert.Single(messages, "Resources.UnloadUnusedAssets");
		}
		finally { Engine.log = log; }
	}

	[Fact]
	public void CameraFollowsFromBehindOnTheWalkingSideLetterboxedAndFadesWhatBlocksTheView()
	{
		Play.Start();
		var camera = Play.Get<Camera>("Main Camera");
		var tree = Engine.AllObjects().First(go => go.name == "PeachTree" && go.GetComponent<AlphaFade>() != null).transform.Find("Tree").GetComponent<Renderer>();
		Play.ToControl();
		// After ToControl, the first peach tree carrying an AlphaFade is faded below 0.5 alpha.
		Assert.True(tree.material.color.a < 0.5f);
		Assert.InRange(camera.rect.y, 0.05f, 0.25f);
		// The letterbox is symmetric: with rect.y at 0.125, the height is 0.75.
		Assert.Equal(1 - 2 * camera.rect.y, camera.rect.height, 4);
		Assert.InRange(camera.farClipPlane - RenderSettings.fogEndDistance, -5, 5);
		// With pixelHeight 540 and a 60-degree field of view this is 0.707 × 27 / 0.577, about 33.
		float view = 0.707f * (camera.pixelHeight / 20) / Mathf.Tan(camera.fieldOfView / 2 * Mathf.Deg2Rad);
		Assert.InRange(GameInfo.qualityDis, 0.97f * view, 1.03f * view);
		Walk(7, KeyCode.D);
		var player = Play.Player.position;
		var eye = camera.transform.position;
		Assert.True(player.x > 2);
		// After 7 s to the right the camera is right of, above and at lower z than the player, and
		// the tree is opaque again. Nine seconds to the left then bring the camera to the player's
		// left.
		Assert.True(eye.x > player.x && eye.y > player.y && eye.z < player.z);
		Assert.Equal(1, tree.material.color.a);
		Walk(9, KeyCode.A);
		Assert.True(camera.transform.position.x < Play.Player.position.x);
	}

	[Fact]
	public void APoemFadesInAndOutOnTheWalkingSideAndChangesEveryFortySeconds()
	{
		Play.Start();
		var poem = Play.Get<GUITexture>("Poem");
		var textures = Play.Get<PoemCon>("Poem").texture;
		Play.Frames(155);
		Assert.Equal(0, poem.color.a);
		Assert.Null(poem.texture);
		Play.Frames(1, KeyCode.Return);
		Play.Frames(1);
		var first = poem.texture;
		Assert.Contains(first, textures);
		var view = GameInfo.theCamera.pixelRect;
		// For a 1280 by 540 view the inset starts at x = 1024 - 243 = 781 and is 486 wide.
		Assert.Equal(view.width * 0.8f - 0.45f * view.height, poem.pixelInset.x, 2);
		Assert.Equal(0.9f * view.height, poem.pixelInset.width, 2);
		// The poem's red and blue are the inverse of the ambient light's.
		Assert.Equal(1 - AmbientLight.ambientLight.r, poem.color.r, 4);
		Assert.Equal(1 - AmbientLight.ambientLight.b, poem.color.b, 4);
		// From Return: fading in at 7 s, 0.5 at 20 s, fading out at 26 s, gone at 34 s with the
		// same texture, and a different one by 41 s.
		Play.Seconds(7);
		Assert.InRange(poem.color.a, 0.1f, 0.45f);
		Play.Seconds(13);
		Assert.Equal(0.5f, poem.color.a);
		Play.Seconds(6);
		Assert.InRange(poem.color.a, 0.05f, 0.45f);
		Play.Seconds(8);
		Assert.Equal(0, poem.color.a);
		Assert.Same(first, poem.texture);
		Play.Seconds(7);
		Assert.Contains(poem.texture, textures);
		Assert.NotSame(first, poem.texture);
	}

	[Fact]
	public void RReloadsTheSceneTheFishGroupsSwitchOnAgainAndHoldingEscapeQuits()
	{
		Play.Start();
		Play.ToControl();
		Play.Frames(30, KeyCode.D);
		Play.Frames(30, KeyCode.A);
		float chaos = GameInfo.chaosLineValue;
		Assert.True(chaos > 0);
		var player = Play.Find("Player");
		Assert.NotEqual(-1.5f, player.transform.position.x);
		Play.Frames(1, KeyCode.R);
		// R gives a new Player back at its start and resets gameState to 0, while chaos carries
		// over.
		Assert.NotSame(player, Play.Find("Player"));
		Near(new Vector3(-1.5f, 2.2f, 0), Play.Player.position);
		Assert.Equal(0, GameState.gameState);
		Assert.Equal(chaos, GameInfo.chaosLineValue, 2);
		// No fish right after the reload; both schools are back within 5 s.
		Assert.Equal(0, Play.Count("Fish"));
		Play.Seconds(5);
		Assert.Equal(Play.Get<FishGroup>("FishGroup0").groupFish.Length + Play.Get<FishGroup>("FishGroup1").groupFish.Length, Play.Count("Fish"));

		// One frame of Escape leads to gameState 3. The quit comes between 4 and 5 s later, with
		// the music almost silent and the overlay's target alpha at 1 or more.
		Play.Frames(1, KeyCode.Escape);
		Play.Frames(1);
		Assert.Equal(3, GameState.gameState);
		Play.Seconds(4);
		Assert.False(Engine.quitRequested);
		Play.Seconds(1);
		Assert.True(Engine.quitRequested);
		Assert.True(Play.Get<AudioSource>("GameSystem").volume < 0.1f);
		Assert.True(AmbientLight.targetAdjustLight.a >= 1);
	}
}
