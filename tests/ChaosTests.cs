using UnityEngine;
using Xunit;

public class ChaosTests
{
	[Fact]
	public void ReversalRaisesChaosAndRepeatDoesNot()
	{
		GameInfo.chaosLineValue = 0;
		GameInfo.lastWalkState = 0;
		GameInfo.lastMoveState = 0;
		GameInfo.OnWalk(1);
		GameInfo.OnWalk(1);
		GameInfo.OnMove(1);
		GameInfo.OnMove(1);
		Assert.Equal(0, GameInfo.chaosLineValue);
		GameInfo.OnWalk(-1);
		GameInfo.OnMove(-1);
		Assert.Equal(2, GameInfo.chaosLineValue);
	}
}
