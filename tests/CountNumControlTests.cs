using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CountNumControlTests : SceneTest
{
	public CountNumControlTests() : base("CountNumControl") { }

	readonly HashSet<Num> tapped = new HashSet<Num>();

	// The round's sheep, smallest number first, once all of them are out.
	Num[] Round(int count)
	{
		Num[] sheep = null;
		Until(() => (sheep = Object.FindObjectsOfType(typeof(Num)).Cast<Num>().Where(n => !tapped.Contains(n)).ToArray()).Length == count);
		return sheep.OrderBy(n => int.Parse(n.NumText.text)).ToArray();
	}

	void Tap(Num sheep)
	{
		Wait(0.2f);
		tapped.Add(sheep);
		Host.Click(sheep.gameObject);
	}

	[Fact]
	public void TapsEachRoundInAscendingOrderAndScoresTheTotalTime()
	{
		float shown = 0;
		for (int count = 3; count <= 7; count++)
		{
			foreach (Num sheep in Round(count))
				Tap(sheep);
			shown += float.Parse(Find<CountNumControl>().TimeText.text);
		}
		AssertEnded("GameFinish");
		Assert.Equal(shown, Score, 0.03f);
		Assert.InRange(Score, 4.8f, 5.2f);
	}

	[Fact]
	public void AWrongSheepEndsTheGame()
	{
		Tap(Round(3)[1]);
		AssertEnded("GameOver");
		Assert.Equal("这都能数错？", FailText);
	}

	// The round's last sheep is only hidden while the next round waits, so it can be tapped again.
	[Fact]
	public void ASecondTapOnARightSheepCountsForNothing()
	{
		Num[] sheep = Round(3);
		foreach (Num one in sheep)
			Tap(one);
		Tap(sheep[2]);
		Round(4);
		Assert.Empty(events);
	}
}
