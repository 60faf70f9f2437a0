/*
 * Plays the player's part of the scene frame by frame through Play and checks walking, turning,
 * jumping, the water's edge, chaos and rain, the raft and its pole, the town and the ending. Each
 * test starts a fresh scene with Play.Start. All but the placement test then hand over control
 * with Play.ToControl before pressing keys. Reverse needs control already given, while RideToTown
 * gives it itself. Static state in GameInfo and GameState is read straight after the frames that
 * should change it.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	/// <summary>
	/// LerpAngle from 0 with t at 1 turns a heading into a signed angle, so 270 reads as -90 and
	/// the ranges below can sit around -90.
	/// </summary>
	static float Yaw(Transform t) { return Mathf.LerpAngle(0, t.eulerAngles.y, 1); }

	[Fact]
	public void WalkMovesAlongTheFacingAndAnimatesLegsAndBody()
	{
		Play.Start();
		Play.ToControl();
		var legs = Play.Get<Renderer>("Legs");
		var head = Play.Get<Renderer>("Head");
		float x = Play.Player.position.x, headAlpha = head.sharedMaterials[0].color.a;
		Play.Frames(60, KeyCode.D);
		// Sixty frames of D should carry the player 0.7 to 0.8 to the right and scroll the legs'
		// texture offset below -0.05.
		Assert.InRange(Play.Player.position.x - x, 0.7f, 0.8f);
		Assert.True(legs.sharedMaterials[0].mainTextureOffset.x < -0.05f);
		Assert.NotEqual(headAlpha, head.sharedMaterials[0].color.a);
		Assert.True(Play.Get<PlayerOutput>("Player").GetWalkDirection());
		Play.Frames(30, KeyCode.LeftArrow);
		Assert.False(Play.Get<PlayerOutput>("Player").GetWalkDirection());
		// Thirty frames of LeftArrow flip the walk direction and take back 0.3 to 0.5 of the gain.
		Assert.InRange(Play.Player.position.x - x, 0.3f, 0.45f);
	}

	[Fact]
	public void UpTurnsAQuarterTurnOncePerPress()
	{
		Play.Start();
		Play.ToControl();
		Play.Frames(120, KeyCode.UpArrow);
		// After 120 held frames the turn is still under way. The next 240 held frames must not
		// start a second one, so it ends at -90.
		Assert.InRange(Yaw(Play.Player), -90, -70);
		Play.Frames(240, KeyCode.UpArrow);
		Assert.InRange(Yaw(Play.Player), -91, -89);
		Assert.Equal(0, GameInfo.chaosLineValue);
		Play.Frames(1);
		// Chaos stays 0 while the key is held and is about 1 one frame after it is let go.
		Assert.InRange(GameInfo.chaosLineValue, 0.99f, 1);
	}

	[Fact]
	public void TurnsAreHalfASecondApart()
	{
		Play.Start();
		Play.ToControl();
		Play.Frames(1, KeyCode.W);
		Play.Frames(10);
		// This second W comes 11 frames after the first, so it is refused and the heading settles
		// at -90 rather than -180.
		Play.Frames(1, KeyCode.W);
		Play.Frames(300);
		Assert.InRange(Yaw(Play.Player), -91, -89);
		Play.Frames(1, KeyCode.S);
		Play.Frames(300);
		Assert.InRange(Yaw(Play.Player), -1, 1);
	}

	[Fact]
	public void SpaceJumpsAndThePlayerLandsWithASquashAndWaitsTwoSecondsFromTheLanding()
	{
		Play.Start();
		Play.ToControl();
		float ground = Play.Player.position.y;
		var squash = Play.Find("Jump3").transform;
		Play.Frames(1, KeyCode.Space);
		Play.Frames(29);
		Assert.True(Play.Player.position.y > ground + 1);
		int frames = 0;
		while (Play.Player.position.y > ground + 0.01f && frames++ < 60) Play.Frames(1);
		Play.Frames(6);
		Assert.InRange(Play.Player.position.y, ground - 0.1f, ground + 0.01f);
		Assert.True(squash.localScale.z < 0.95f);
		Play.Frames(60);
		Assert.Equal(1, squash.localScale.z);
		// This press, 67 frames after landing, must not jump; the one on frame 128 must lift the
		// player above ground + 0.5.
		Play.Frames(1, KeyCode.Space);
		Play.Frames(20);
		Assert.InRange(Play.Player.position.y, ground - 0.1f, ground + 0.01f);
		Play.Frames(40);
		Play.Frames(1, KeyCode.Space);
		Play.Frames(20);
		Assert.True(Play.Player.position.y > ground + 0.5f);
	}

	[Fact]
	public void ThePlayerStopsAtTheWatersEdgeAndCannotJumpThereButWalksBackAndPlayerRayReportsOnlyTheRaftsFarEnd()
	{
		Play.Start();
		float reportedAt = float.NaN;
		// Keeps the x of the first edge report. A report at the left edge near -3.25 would fail
		// the 7.3–7.4 range below, which is how only the far end is shown to report.
		Engine.log = message => { if (message == "在水边" && float.IsNaN(reportedAt)) reportedAt = Play.Player.position.x; };
		Play.ToControl();
		Play.Frames(240, KeyCode.A);
		float x = Play.Player.position.x, y = Play.Player.position.y;
		Assert.InRange(x, -3.3f, -3.2f);
		// With A and Space held at the edge, neither x nor y may change.
		Play.Frames(30, KeyCode.A, KeyCode.Space);
		Assert.Equal(x, Play.Player.position.x);
		Assert.Equal(y, Play.Player.position.y);
		Play.Frames(30, KeyCode.D);
		Assert.True(Play.Player.position.x > x + 0.3f);
		Play.Frames(900, KeyCode.D);
		// Put back before the asserts, so a failing assert still leaves the console logger for
		// later tests.
		Engine.log = System.Console.WriteLine;
		Assert.InRange(reportedAt, 7.3f, 7.4f);
		Assert.Equal(reportedAt, Play.Player.position.x);
	}

	[Fact]
	public void AStepInTheGroundAheadSwaysTheBody()
	{
		Play.Start();
		Play.ToControl();
		var head = Play.Find("Head").transform;
		Play.Frames(60, KeyCode.D);
		Assert.Equal(0, Mathf.LerpAngle(0, head.localEulerAngles.y, 1), 3);
		Play.Frames(60, KeyCode.D);
		// The step ahead lies between 60 and 120 frames of walking: no sway to three places before
		// it, more than -5 degrees after it.
		Assert.True(Mathf.LerpAngle(0, head.localEulerAngles.y, 1) < -5);
	}

	// Walks right and left by turns: each change of direction is a reversal.
	static void Reverse(int times)
	{
		// Runs times + 1 bursts of two frames, starting with D, so Reverse(40) takes 82 frames and
		// makes 40 reversals.
		for (int i = 0; i <= times; i++) Play.Frames(2, i % 2 == 0 ? KeyCode.D : KeyCode.A);
	}

	[Fact]
	public void ReversingRaisesChaosAndRainBringsNightFogAndAWiderView()
	{
		Play.Start();
		Play.ToControl();
		float fov = Camera.main.fieldOfView;
		Reverse(40);
		Assert.True(GameInfo.chaosLineValue > 38);
		Assert.True(GameInfo.isRaining);
		float chaos = GameInfo.chaosLineValue;
		Play.Frames(60);
		// Sixty idle frames lower chaos by 0.625. Then, 120 frames on, it is night: dark ambient,
		// hills red above 0.95, clouds and wings faded, fog end under 200 and a field of view more
		// than a degree wider.
		Assert.Equal(chaos - 0.625f, GameInfo.chaosLineValue, 2);
		Play.Frames(120);
		Assert.True(AmbientLight.ambientLight.r < 0.05f);
		Assert.True(Play.Get<Renderer>("Hills").sharedMaterials[0].color.r > 0.95f);
		Assert.True(Play.Get<Renderer>("Clouds").sharedMaterials[0].color.a < 0.05f);
		Assert.True(Play.Get<Renderer>("Wings").sharedMaterials[0].color.a < 0.05f);
		Assert.True(RenderSettings.fogEndDistance < 200);
		Assert.True(Camera.main.fieldOfView > fov + 1);
	}

	[Fact]
	public void ChaosDecaysAndTheRainTogglesOnARiseAtLeastFiveSecondsApart()
	{
		Play.Start();
		Play.ToControl();
		Reverse(11);
		Assert.True(GameInfo.isRaining);
		float chaos = GameInfo.chaosLineValue;
		Play.Frames(150);
		// The 150 idle frames take off 0.9375. The D burst that follows is a rise that leaves the
		// rain on, while the A burst 200 frames later turns it off.
		Assert.Equal(chaos - 0.9375f, GameInfo.chaosLineValue, 2);
		Play.Frames(2, KeyCode.D);
		Assert.True(GameInfo.chaosValue > 0.4f);
		Assert.True(GameInfo.isRaining);
		Play.Frames(200);
		Play.Frames(2, KeyCode.A);
		Assert.False(GameInfo.isRaining);
		Play.Frames(180);
		Assert.True(AmbientLight.ambientLight.r > 0.95f);
	}

	[Fact]
	public void ThePlayerRidesTheRaftTakesThePolePuntsTurnsItAndLetsGo()
	{
		Play.Start();
		Play.ToControl();
		var output = Play.Get<PlayerOutput>("Player");
		var raft = Play.Find("Raft").transform;
		var hand = Play.Find("Hand1");
		// After 780 frames of D the player is parented to the raft at x 7.2–7.4. Space at once
		// does not take the pole; after 60 frames of A it does.
		Play.Frames(780, KeyCode.D);
		Assert.InRange(hand.transform.localPosition.x, -0.6f, 0);
		Assert.True(output.isOnRaft);
		Assert.Same(raft, Play.Player.parent);
		Assert.InRange(Play.Player.position.x, 7.2f, 7.4f);
		Play.Frames(1, KeyCode.Space);
		Assert.False(output.isControllingRaft);
		Play.Frames(60, KeyCode.A);
		Play.Frames(1, KeyCode.Space);
		Assert.True(output.isControllingRaft);
		Play.Frames(100);
		float x = raft.position.x;
		Play.Frames(120, KeyCode.D);
		Assert.True(raft.position.x > x + 1);
		Assert.True(Play.Find("Stick").transform.localScale.x < 1);
		Assert.True(hand.renderer.sharedMaterials[0].color.a > 0.5f);
		// W, then S, pressed on the first frame of a D burst turn the raft, which ends between -91
		// and -80 degrees.
		Play.Frames(1, KeyCode.D, KeyCode.W);
		Play.Frames(60, KeyCode.D);
		Assert.InRange(Yaw(raft), -60, -1);
		Play.Frames(1, KeyCode.D, KeyCode.S);
		Play.Frames(240, KeyCode.D);
		Assert.InRange(Yaw(raft), -91, -80);
		Play.Frames(1, KeyCode.Space);
		Assert.False(output.isControllingRaft);
	}

	[Fact]
	public void APlayerAndARaftPlacedAtAQuarterTurnKeepThatHeading()
	{
		Play.Start();
		var quarter = Quaternion.Euler(0, 90, 0);
		var player = (GameObject)Object.Instantiate(Play.Find("Player"), new Vector3(-1.5f, 2.2f, 30), quarter);
		var raft = (GameObject)Object.Instantiate(Play.Find("Raft"), new Vector3(6.1f, 0, 60), quarter);
		Play.Frames(120);
		Assert.InRange(player.transform.eulerAngles.y, 89, 91);
		Assert.InRange(raft.transform.eulerAngles.y, 89, 91);
	}

	[Fact]
	public void ThePoleIsTakenInTheControlAreaFacingAlongTheRaftAndNotWithinItsLock()
	{
		Play.Start();
		Play.ToControl();
		var output = Play.Get<PlayerOutput>("Player");
		// After 600 frames of D the player is in the control area. Turning away with W makes Space
		// fail, and turning back with S lets it take the pole.
		Play.Frames(600, KeyCode.D);
		Assert.True(output.canControlRaft);
		Play.Frames(300, KeyCode.W);
		Play.Frames(1, KeyCode.Space);
		Assert.False(output.isControllingRaft);
		Play.Frames(300, KeyCode.S);
		Play.Frames(1, KeyCode.Space);
		Assert.True(output.isControllingRaft);
		Play.Frames(30);
		// Space 31 frames after taking the pole is ignored, and one at frame 102 lets go. A press
		// 31 frames after letting go is ignored too.
		Play.Frames(1, KeyCode.Space);
		Assert.True(output.isControllingRaft);
		Play.Frames(70);
		Play.Frames(1, KeyCode.Space);
		Assert.False(output.isControllingRaft);
		Play.Frames(30);
		Play.Frames(1, KeyCode.Space);
		Assert.False(output.isControllingRaft);
		Play.Frames(90, KeyCode.D);
		Assert.False(output.canControlRaft);
		float y = Play.Player.position.y;
		// Outside the control area Space jumps instead of taking the pole.
		Play.Frames(1, KeyCode.Space);
		Play.Frames(20);
		Assert.False(output.isControllingRaft);
		Assert.True(Play.Player.position.y > y + 0.5f);
	}

	// The trip as the example's key script plays it: onto the raft, the pole, a punt, and letting go
	// while the raft coasts through the ShowTown trigger.
	static void RideToTown()
	{
		// 1,542 frames from control to the end of the trip.
		Play.ToControl();
		Play.Frames(600, KeyCode.D);
		Play.Frames(1, KeyCode.Space);
		Play.Frames(100);
		Play.Frames(300, KeyCode.D);
		Play.Frames(300);
		Play.Frames(1, KeyCode.Space);
		Play.Frames(240);
	}

	[Fact]
	public void TheTownIsKeptFadedAndHiddenUntilThePlayerEntersShowTown()
	{
		Play.Start();
		var house = Play.Get<Renderer>("House");
		var raft = Play.Find("Raft").transform;
		Play.Frames(30);
		// At 30 frames StartDisappear is still fading. By 90 frames it is removed and the house is
		// held at or below 0.2 alpha, and at 130 frames Town is still inactive.
		Assert.True(Play.Get<Renderer>("StartDisappear").sharedMaterials[0].color.a < 0.6f);
		Play.Frames(60);
		Assert.Equal(0, Play.Count("StartDisappear"));
		Assert.True(house.sharedMaterials[0].color.a <= 0.2f);
		Play.Frames(40);
		Assert.False(Play.Find("Town").activeInHierarchy);
		RideToTown();
		Assert.True(Play.Find("Town").activeInHierarchy);
		Assert.False(Play.Find("Islands").activeInHierarchy);
		Assert.InRange(raft.position.x, 860, 870);
		Assert.InRange(Play.Player.position.x, 860, 870);
		Assert.True(house.sharedMaterials[0].color.a > 0.2f);
		Vector3 drift = raft.position;
		// Three hundred more frames bring the house to full alpha and remove its AlphaFade, while
		// the raft keeps drifting in z.
		Play.Frames(300);
		Assert.True(house.sharedMaterials[0].color.a >= 1);
		Assert.Null(house.GetComponent<AlphaFade>());
		Assert.NotEqual(drift.z, raft.position.z);
	}

	[Fact]
	public void TouchingTheEndFadesToPaperThenBlackWithTheMusicAndQuits()
	{
		Play.Start();
		RideToTown();
		// Holds D for at most 400 frames, stopping as soon as gameState leaves 1.
		for (int i = 0; i < 400 && GameState.gameState == 1; i++) Play.Frames(1, KeyCode.D);
		Assert.Equal(2, GameState.gameState);
		Play.Frames(30);
		Assert.False(GameInfo.canControl);
		// Thirty frames into the end the overlay is white at 0.2–0.9 alpha. By 90 frames gameState
		// is 3, 60 frames later the overlay is dark and the music quieter, and 240 frames after
		// that the quit is requested.
		Assert.InRange(AmbientLight.adjustLight.a, 0.2f, 0.9f);
		Assert.Equal(1, AmbientLight.adjustLight.r, 2);
		Play.Frames(60);
		Assert.Equal(3, GameState.gameState);
		Play.Frames(60);
		Assert.True(AmbientLight.adjustLight.r < 0.2f);
		Assert.True(Play.Get<AudioSource>("GameSystem").volume < 0.9f);
		Play.Frames(240);
		Assert.True(Engine.quitRequested);
	}
}
