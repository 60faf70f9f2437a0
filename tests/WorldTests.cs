/*
 * Checks the scene's living details: rain drops and splashes, fish schools, swallows, peach trees
 * and petals, ripples, mirrored shadows and the reed. Each test runs frames or seconds through
 * Play and reads positions, scales, alphas and parents. Spawned effects are kept by reference and
 * expected to compare equal to null once destroyed. The helpers only read: All picks active
 * objects by name, Turn gives signed angle differences and Flat measures distance in the x–z
 * plane.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class WorldTests
{
	static GameObject[] All(string name) { return Engine.AllObjects().Where(go => go.name == name && go.activeInHierarchy).ToArray(); }

	/// <summary>
	/// From 350 to 10: -340 % 360 is -340, because C#'s % keeps the left sign. Adding 540 gives
	/// 200, % 360 leaves 200, and subtracting 180 gives 20. The +540 keeps the value positive.
	/// </summary>
	static float Turn(float from, float to) { return ((to - from) % 360 + 540) % 360 - 180; }

	/// <summary>
	/// Only the first shared material's alpha is read.
	/// </summary>
	static float Alpha(GameObject go) { return go.renderer.sharedMaterials[0].color.a; }

	static float Flat(Vector3 a, Vector3 b) { return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z)); }

	static string Parent(GameObject go) { return go.transform.parent.gameObject.name; }

	[Fact]
	public void RainFallsFromTheCameraAndSplashesOnTheWaterAsTheSceneSplashDoes()
	{
		Play.Start();
		var splash = Play.Find("RainSplash");
		Assert.Equal("Islands", Parent(splash));
		Play.Frames(1);
		// The splash starts under Islands and is moved under Water on the first frame.
		Assert.Equal("Water", Parent(splash));
		Play.Seconds(0.5f);
		// At 0.5 s it has grown to 0.65–0.8 and faded to 0.4–0.55 alpha; by 1.1 s it is destroyed.
		Assert.InRange(splash.transform.localScale.x, 0.65f, 0.8f);
		Assert.InRange(Alpha(splash), 0.4f, 0.55f);
		Play.Seconds(0.6f);
		Assert.True(splash == null);

		// The title at frames of a tenth of a second, then control.
		Play.Seconds(1.6f);
		Play.Frames(1, KeyCode.Return);
		Play.Seconds(1.6f);
		Assert.True(GameInfo.canControl);
		// Thirty-two two-frame bursts, alternating D and A, start the rain.
		for (int i = 0; i < 16; i++) { Play.Frames(2, KeyCode.D); Play.Frames(2, KeyCode.A); }
		Assert.True(GameInfo.isRaining);
		// The newest drop starts under the camera, falls more than 0.5 in a frame and within 60
		// frames is moved under Water.
		var drop = All("RainFall").Last();
		Assert.Equal("Main Camera", Parent(drop));
		float y = drop.transform.position.y;
		Play.Frames(1);
		Assert.True(drop.transform.position.y < y - 0.5f);
		for (int i = 0; i < 60 && Parent(drop) != "Water"; i++) Play.Frames(1);
		Assert.Equal("Water", Parent(drop));
		// On landing its texture offset x becomes 0.5 and its scale 0.2. Within 20 frames it grows
		// past 0.5 and fades to 0.5–0.65, and it is destroyed within 30 frames more.
		Assert.Equal(0.5f, drop.renderer.sharedMaterials[0].mainTextureOffset.x);
		Assert.Equal(0.2f, drop.transform.localScale.x, 3);
		Play.Frames(20);
		Assert.True(drop.transform.localScale.x > 0.5f);
		Assert.InRange(Alpha(drop), 0.5f, 0.65f);
		Play.Frames(30);
		Assert.True(drop == null);
	}

	[Fact]
	public void FishGroupsSwitchOnInTurnAfterASecondAndTheirSchoolsSwim()
	{
		Play.Start();
		var groups = new[] { Play.Find("FishGroup0"), Play.Find("FishGroup1") };
		Play.Frames(60);
		// Group 0 is still off after 60 frames, switches on at frame 61, and group 1 follows
		// within 30 frames.
		Assert.False(groups[0].activeInHierarchy);
		Play.Frames(1);
		Assert.True(groups[0].activeInHierarchy);
		for (int i = 0; i < 30 && !groups[1].activeInHierarchy; i++) Play.Frames(1);
		Assert.True(groups[1].activeInHierarchy);
		Assert.All(groups[0].GetComponent<FishGroup>().groupFish, fish => Assert.True(fish != null));
		Play.Seconds(2.6f);
		var schools = groups.Select(g => g.GetComponent<FishGroup>().groupFish).ToArray();
		// After 2.6 s the count of Fish equals the two schools' sizes, every fish is parented to
		// its group, and each moves more than 0.1 in 10 frames.
		Assert.Equal(schools[0].Length + schools[1].Length, Play.Count("Fish"));
		for (int g = 0; g < 2; g++) Assert.All(schools[g], fish => Assert.Same(groups[g].transform, fish.transform.parent));
		var fishes = schools.SelectMany(s => s).ToArray();
		var start = fishes.Select(f => f.transform.position).ToArray();
		Play.Frames(10);
		for (int i = 0; i < fishes.Length; i++) Assert.True(Vector3.Distance(start[i], fishes[i].transform.position) > 0.1f);
	}

	[Fact]
	public void SwallowsFlyAndFlapTheirShadowAndAreaFollowAndTheSteeredOneTurnsWithTheKeys()
	{
		Play.Start();
		Play.Frames(1);
		var swallows = All("Swallow").Select(s => s.transform).ToArray();
		// Single throws unless exactly one swallow carries SwallowController.
		var steered = swallows.Single(s => s.GetComponent<SwallowController>() != null);
		var start = swallows.Select(s => s.position).ToArray();
		var wings = new HashSet<float>();
		float yaw = steered.eulerAngles.y;
		// Samples the first swallow's wing y scale each frame. More than 10 distinct values, all
		// within -1..1, show it flapping.
		for (int i = 0; i < 20; i++) { Play.Frames(1, KeyCode.D); wings.Add(swallows[0].GetChild(0).localScale.y); }
		// D turns the steered swallow more than 45 degrees in 20 frames, and A turns it more than
		// 45 back.
		Assert.True(Turn(yaw, steered.eulerAngles.y) > 45);
		yaw = steered.eulerAngles.y;
		Play.Frames(20, KeyCode.A);
		Assert.True(Turn(yaw, steered.eulerAngles.y) < -45);
		Assert.True(wings.Count > 10);
		Assert.All(wings, y => Assert.InRange(y, -1, 1));
		// Needs at least three swallows, each more than 10 from its start.
		for (int i = 0; i < 3; i++) Assert.True(Vector3.Distance(start[i], swallows[i].position) > 10);

		var shadow = Play.Find("SwallowShadow").transform.position;
		Assert.Equal(swallows[0].position.x, shadow.x, 4);
		Assert.Equal(-swallows[0].position.y, shadow.y, 4);
		Assert.Equal(swallows[0].position.z, shadow.z, 4);
		Play.Player.position = new Vector3(-1, 1.3f, 2);
		Play.Frames(2);
		var area = Play.Find("SwallowArea").transform.position;
		// The area follows the player's x and z at a fixed height of 8.
		Assert.Equal(new Vector3(-1, 8, 2), area);
	}

	[Fact]
	public void PeachTreesAreSetAtLoadDropPetalsNearTheCameraAndTurnWithIt()
	{
		Play.Start();
		var trees = All("PeachTree");
		// Setup only mirrors trees by the sign of their x scale, and at least one tree is flipped.
		Assert.All(trees, t => Assert.Equal(1, Mathf.Abs(t.transform.localScale.x)));
		Assert.Contains(trees, t => t.transform.localScale.x < 0);
		Assert.All(trees, t => Assert.True(t.transform.GetChild(0).GetChild(0).gameObject.activeInHierarchy));
		Play.Frames(20);
		Assert.All(trees, t => Assert.True(t.GetComponent<PeachTreeSetting>() == null));
		float yaw = Camera.main.transform.eulerAngles.y + 180;
		// After 20 frames each tree faces the camera's yaw plus 180, and its PeachTreeSetting is
		// gone.
		Assert.All(trees, t => Assert.Equal(0, Turn(yaw, t.transform.eulerAngles.y), 3));
		var petal = All("Petal(Clone)").Last();
		var y = petal.transform.position.y;
		// The newest petal fell within qualityDis of the camera. It drops more than 0.3 in 1.8 s
		// and is gone by 2.2 s.
		Assert.True(GameInfo.CameraDis(petal.transform.position.x, petal.transform.position.z) < GameInfo.qualityDis);
		Play.Seconds(1.8f);
		Assert.True(petal.transform.position.y < y - 0.3f);
		Play.Seconds(0.4f);
		Assert.True(petal == null);
	}

	[Fact]
	public void APeachTreeTakesItsHdMaterialWithin35PercentOfQualityDistanceFromTheCamera()
	{
		Play.Start();
		Play.Frames(60);
		var trees = All("PeachTree").Select(t => t.transform).ToArray();
		var camera = GameInfo.cameraPos;
		float distance = GameInfo.qualityDis;
		Assert.StartsWith("PeachTreeHD", trees[0].GetChild(0).renderer.sharedMaterials[0].name);
		Assert.DoesNotContain("HD", trees[1].GetChild(0).renderer.sharedMaterials[0].name);
		// The 35 percent mark lies between 0.3 and 0.4 of qualityDis, so these spots swap which
		// tree uses the HD material within 12 frames.
		trees[0].position = new Vector3(camera.x, 1, camera.z + 0.4f * distance);
		trees[1].position = new Vector3(camera.x, 1, camera.z + 0.3f * distance);
		Play.Frames(12);
		Assert.Matches("^PeachTree[0-9]", trees[0].GetChild(0).renderer.sharedMaterials[0].name);
		Assert.StartsWith("PeachTreeHD", trees[1].GetChild(0).renderer.sharedMaterials[0].name);
	}

	[Fact]
	public void RipplesAppearEveryFifteenToThirtyHundredthsOfASecondGrowFadeAndGo()
	{
		Play.Start();
		var times = new List<float>();
		var ripples = new List<GameObject>();
		for (int i = 0; i < 72; i++)
		{
			Play.Frames(1);
			// Each ripple's Time.time is taken on the first frame it is seen, so gaps are measured
			// to whole frames.
			foreach (var ripple in All("WaterMark(Clone)").Except(ripples)) { ripples.Add(ripple); times.Add(Time.time); }
		}
		var gaps = times.Zip(times.Skip(1), (a, b) => b - a).ToArray();
		Assert.True(gaps.Length >= 3);
		// Gaps of 0.14 to 0.32, at least one under 0.25, show the interval varies. Three gaps mean
		// at least four ripples in 72 frames.
		Assert.All(gaps, gap => Assert.InRange(gap, 0.14f, 0.32f));
		Assert.Contains(gaps, gap => gap < 0.25f);
		var first = ripples[0];
		Assert.Equal("Water", Parent(first));
		Assert.True(first.transform.localScale.x > 1.3f);
		Assert.True(Alpha(first) < 0.8f);
		// Jumps to 2.9 s after the first ripple appeared. It must still exist then and be gone 0.5
		// s later, so it lives between 2.9 and 3.4 s.
		Play.Seconds(times[0] + 2.9f - Time.time);
		Assert.True(first != null);
		Play.Seconds(0.5f);
		Assert.True(first == null);
	}

	[Fact]
	public void ShadowsMirrorThePlayerHeadAndStickBelowTheWaterAndTheReedJittersWithinTwelveDegrees()
	{
		Play.Start();
		var reed = Play.Find("Reed").transform;
		float pitch = reed.localEulerAngles.x, last = pitch, most = 0, step = 0;
		// Samples the pitch every 0.1 s for 15 s: the widest swing from the start must be 5 to 12
		// degrees, and no step may exceed 2.5.
		for (int i = 0; i < 150; i++)
		{
			Play.Seconds(0.1f);
			most = System.Math.Max(most, Mathf.Abs(Turn(pitch, reed.localEulerAngles.x)));
			step = System.Math.Max(step, Mathf.Abs(Turn(last, reed.localEulerAngles.x)));
			last = reed.localEulerAngles.x;
		}
		Assert.InRange(most, 5, 12.001f);
		Assert.InRange(step, 0, 2.501f);

		var model = Play.Find("Model").transform;
		var head = Play.Find("Head").transform;
		var stick = Play.Find("Stick").transform;
		// The player, head and stick are moved before the frame, so the shadows must follow the
		// new values.
		Play.Player.position = new Vector3(-1, 2.2f, 0.5f);
		head.localScale = new Vector3(1, 0.8f, 1.1f);
		stick.localPosition = new Vector3(0.4f, 0.6f, 0.8f);
		stick.localEulerAngles = new Vector3(0, 50, 0);
		Play.Frames(1);
		var shadow = Play.Find("PlayerShadow").transform;
		Assert.Equal(-model.position.y, shadow.position.y, 4);
		Assert.Equal(-model.lossyScale.z, shadow.localScale.z, 4);
		var headShadow = Play.Find("HeadShadow").transform;
		Assert.Equal(head.position.x, headShadow.position.x, 4);
		Assert.Equal(-head.position.y, headShadow.position.y, 4);
		Assert.Equal(head.position.z, headShadow.position.z, 4);
		Assert.Equal(head.localScale, headShadow.localScale);
		var stickShadow = Play.Find("StickShadow").transform;
		// The stick's shadow mirrors z: local z 0.8 becomes -0.8, and yaw 50 becomes 360 - 50 =
		// 310.
		Assert.Equal(new Vector3(0.4f, 0.6f, -0.8f), stickShadow.localPosition);
		Assert.Equal(310, stickShadow.localEulerAngles.y, 3);
	}

	[Fact]
	public void AStrayFishIsSteeredBackToItsHeadAndAFarHeadBackToThePlayer()
	{
		Play.Start();
		Play.Frames(100);
		// Reads FishGroup's private theArea field by reflection; the casts below expect an int.
		var area = typeof(FishGroup).GetField("theArea", BindingFlags.NonPublic | BindingFlags.Instance);
		var school = Play.Get<FishGroup>("FishGroup1");
		var head = school.groupFish[0].transform;
		var stray = school.groupFish[1].transform;
		// (-8, 0, 6) is 10 long, so the stray starts 10 × theArea away. With theArea at 2 that is
		// 20, which must fall under 6.67 after 8 s.
		stray.position = head.position + new Vector3(-8, 0, 6) * (int)area.GetValue(school);
		var far = Play.Get<FishGroup>("FishGroup0");
		var farHead = far.groupFish[0].transform;
		// The far head starts 30 × theArea beyond the player in x, at z 0, and must close more
		// than 20 of that gap.
		farHead.position = new Vector3(GameInfo.playerPos.x + 30 * (int)area.GetValue(far), -3, 0);
		float strayGap = Flat(stray.position, head.position), headGap = Flat(farHead.position, GameInfo.playerPos);
		Play.Seconds(8);
		Assert.True(Flat(stray.position, head.position) < strayGap / 3);
		Assert.True(Flat(farHead.position, GameInfo.playerPos) < headGap - 20);
	}
}
