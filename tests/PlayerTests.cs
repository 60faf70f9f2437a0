using UnityEngine;
using Xunit;

public class PlayerTests
{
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
		Assert.InRange(Play.Player.position.x - x, 0.7f, 0.8f);
		Assert.True(legs.sharedMaterials[0].mainTextureOffset.x < -0.05f);
		Assert.NotEqual(headAlpha, head.sharedMaterials[0].color.a);
		Assert.True(Play.Get<PlayerOutput>("Player").GetWalkDirection());
		Play.Frames(30, KeyCode.LeftArrow);
		Assert.False(Play.Get<PlayerOutput>("Player").GetWalkDirection());
		Assert.InRange(Play.Player.position.x - x, 0.3f, 0.45f);
	}

	[Fact]
	public void UpTurnsAQuarterTurnOncePerPress()
	{
		Play.Start();
		Play.ToControl();
		Play.Frames(120, KeyCode.UpArrow);
		Assert.InRange(Yaw(Play.Player), -90, -70);
		Play.Frames(240, KeyCode.UpArrow);
		Assert.InRange(Yaw(Play.Player), -91, -89);
	}

	[Fact]
	public void TurnsAreHalfASecondApart()
	{
		Play.Start();
		Play.ToControl();
		Play.Frames(1, KeyCode.W);
		Play.Frames(10);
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
		Play.Frames(1, KeyCode.Space);
		Play.Frames(20);
		Assert.InRange(Play.Player.position.y, ground - 0.1f, ground + 0.01f);
		Play.Frames(40);
		Play.Frames(1, KeyCode.Space);
		Play.Frames(20);
		Assert.True(Play.Player.position.y > ground + 0.5f);
	}
}
