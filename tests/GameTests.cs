/*
 * Runs the title frame by frame. Return on frame 61 is ignored. Return on frame 156, with the
 * title at 0.3–0.4 alpha, starts play (gameState 1) and the music. Control follows about 95 frames
 * later, and the title is gone 120 frames after that.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void TitleFadesInAndAKeyAfterTwoAndAHalfSecondsStartsPlay()
	{
		Play.Start();
		Play.Frames(60);
		Play.Frames(1, KeyCode.Return);
		Assert.Equal(0, GameState.gameState);
		Play.Frames(94);
		Assert.True(AmbientLight.adjustLight.a < 0.7f);
		Assert.InRange(Play.Get<GUITexture>("Title").color.a, 0.3f, 0.4f);
		Play.Frames(1, KeyCode.Return);
		Assert.Equal(1, GameState.gameState);
		Play.Frames(1);
		Assert.True(Play.Get<AudioSource>("GameSystem").isPlaying);
		Assert.False(GameInfo.canControl);
		Play.Frames(94);
		Assert.True(GameInfo.canControl);
		Play.Frames(120);
		Assert.Equal(0, Play.Get<GUITexture>("Title").color.a);
	}
}
