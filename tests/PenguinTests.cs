/*
 * Plays the penguin reaction scene by waiting for whichever figure's current animation is run and
 * pressing the button with that figure's name. Five timed presses must score the average grade.
 * Pressing the other button, pressing before any figure runs, or waiting two seconds without a
 * press must each end the game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PenguinTests : SceneTest
{
	public PenguinTests() : base("Penguin") { }

	static SkeletonAnimation Runner()
	{
		SkeletonAnimation runner = null;
		Until(() => (runner = Find<Penguin>().penguin.FirstOrDefault(p => p.state.GetCurrent(0) == "run")) != null);
		return runner;
	}

	static void Press(string name)
	{
		Penguin game = Find<Penguin>();
		Host.Click((game.LeftButton.name == name ? game.LeftButton : game.RightButton).gameObject);
	}

	[Fact]
	public void PressingTheRunnersButtonFiveTimesScoresTheAverageCount()
	{
		int total = 0;
		for (int round = 0; round < 5; round++)
		{
			string name = Runner().name;
			// The reaction delay grows by 0.2 s each round, so the summed grades fall in a narrow
			// range.
			Wait(0.3f + 0.2f * round);
			Press(name);
			total += (int)float.Parse(Find<Grade>().GradeText.text);
		}
		AssertEnded("GameFinish");
		// 60 a second of reaction: 0.3 + 0.5 + 0.7 + 0.9 + 1.1 s.
		Assert.InRange(total, 205, 210);
		Assert.Equal(total / 5, Score);
	}

	[Theory]
	[InlineData("girlPenguin", "不是蓝牛牛哦！")]
	[InlineData("boyPenguin", "不是红牛牛哦！")]
	public void TheOtherButtonEndsIt(string button, string text)
	{
		// Presses the runner's own button until the runner is the other figure, so the press after
		// the loop is the wrong one.
		while (Runner().name == button)
			Press(button);
		Press(button);
		AssertEnded("GameOver");
		Assert.Equal(text, FailText);
	}

	[Fact]
	public void APressBeforeAnyFigureRunsEndsIt()
	{
		Press("girlPenguin");
		AssertEnded("GameOver");
		Assert.Equal("滑板鞋还在准备中……", FailText);
	}

	[Fact]
	public void NoPressWithinTwoSecondsEndsIt()
	{
		Runner();
		Wait(1.9f);
		Assert.Empty(events);
		AssertEnded("GameOver", 0.2f);
		Assert.Equal("把牛牛看丢了", FailText);
	}
}
