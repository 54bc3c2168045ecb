using System;
using UnityEngine;
using Xunit;

public class CayManControlTests : SceneTest
{
	public CayManControlTests() : base("CayManControl") { }

	static CayManControl Game { get { return Find<CayManControl>(); } }

	// Where the pointer is against the red zone: -1 its bottom edge, 0 its centre, 1 its top edge.
	static float Pointer()
	{
		return (Game.EnergyPointer.transform.position.y - Game.EnergyRed.transform.position.y) * 2 / Game.EnergyRed.GetBounds().size.y;
	}

	// Waits for the pointer to start rising, then taps once it is where asked.
	static void Tap(Func<bool> when)
	{
		Until(() => Game.FlyButton.enabled);
		Until(when, 2);
		Host.Click(Game.FlyButton.gameObject);
	}

	// The round has ended with this grade popping up and this total.
	static void AssertRound(string grade, string points, string total)
	{
		Until(() => !Game.FlyButton.enabled, 2);
		Grade g = Find<Grade>();
		Assert.True(g.transform.localScale.x < 1);
		Assert.Equal(grade, g.GradeSprite.spriteName);
		Assert.Equal(points, g.GradeText.text);
		Assert.Equal(total, Game.scoreText.text);
	}

	[Fact]
	public void StopsThePointerInTheRedZoneEachRound()
	{
		for (int total = 100; ; total += 100)
		{
			Until(() => Game.FlyButton.enabled || events.Count > 0);
			if (events.Count > 0)
				break;
			Tap(() => Pointer() > -0.5f);
			AssertRound("prefect", "100分", total.ToString());
		}
		Assert.Equal(new[] { "GameFinish" }, events);
		Assert.Equal(600, Score);
	}

	[Fact]
	public void MissesScoreByTheirBands()
	{
		// The pointer starts 1 below the centre of the zone of height 1: 0.7 past the tolerance.
		Tap(() => true);
		AssertRound("common", "30分", "30");
		Tap(() => Pointer() > 1);
		AssertRound("bad", "0分", "30");
		Until(() => Game.FlyButton.enabled);
		AssertRound("bad", "0分", "30");
		AssertEnded("GameFinish", 20);
		Assert.Equal(30, Score);
	}
}
