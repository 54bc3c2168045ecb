using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BuoyManagerTests : SceneTest
{
	public BuoyManagerTests() : base("BuoyManager") { }

	static BuoyManager Game { get { return BuoyManager.instance; } }

	static bool Swamp(int steps)
	{
		return Game.GetComponentsInChildren<Buoy>().Any(b => b.buoyType == BuoyType.buoy0 && Math.Abs(b.transform.position.x + 2 - 1.35f * steps) < 0.1f);
	}

	// Presses one or two steps once the block after the last press is over; the press blocks the next.
	static void Step(int steps)
	{
		Until(() => Game.OneStep.enabled);
		Host.Click((steps == 1 ? Game.OneStep : Game.TwoStep).gameObject);
		Until(() => !Game.OneStep.enabled);
	}

	[Fact]
	public void JumpsTheSwampTilesUntilTheClockEnds()
	{
		int passed = 0;
		Wait(0.1f);
		while (events.Count == 0 && float.Parse(Game.TimeText.text) > 0.2f)
		{
			Until(() => Game.OneStep.enabled);
			if (Swamp(1))
				passed++;
			Step(Swamp(1) ? 2 : 1);
		}
		AssertEnded("GameFinish");
		Assert.InRange(Time.time, 16.4f, 16.6f);
		Assert.True(passed > 20);
		// The swamp tile jumped at the first move is not counted: the score begins at -1.
		Assert.Equal((passed - 1).ToString(), Game.ScoreText.text);
		Assert.Equal(passed - 1, Score);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void LandingOnASwampTileEndsTheGame(int steps)
	{
		while (!Swamp(steps))
			Step(Swamp(1) ? 2 : 1);
		Step(steps);
		AssertEnded("GameOver");
		Assert.Equal("一不小心掉进了沼泽！", FailText);
	}
}
