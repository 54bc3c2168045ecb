using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FrogControlTests : SceneTest
{
	public FrogControlTests() : base("FrogControl") { }

	static FrogControl Runner { get { return Find<FrogControl>(); } }
	int lane = 1;
	bool mixKeys, key;

	static FrogProp[] Props(PropType type)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(FrogProp)).Cast<FrogProp>().Where(p => p.propType == type).ToArray();
	}

	static int LaneOf(FrogProp prop)
	{
		return (int)Math.Round((prop.transform.position.y + 1.1f) / 1.3f);
	}

	void Go(int to)
	{
		for (; lane != to; lane += to > lane ? 1 : -1)
			if (mixKeys && (key = !key))
				Key(to > lane ? KeyCode.UpArrow : KeyCode.DownArrow);
			else
				Host.Click((to > lane ? Runner.UpButton : Runner.DownButton).gameObject);
	}

	void Replay()
	{
		events.Clear();
		Scenes.Load("FrogControl");
		GameEventManager.TriggerGameStart();
		lane = 1;
	}

	// Goes to the lane of the nearest prop of the type that is still ahead.
	void Chase(PropType type)
	{
		FrogProp prop = Props(type).Where(p => p.transform.position.x > -2.4f).OrderBy(p => p.transform.position.x).FirstOrDefault();
		if (prop)
			Go(LaneOf(prop));
	}

	// Once a block or a time pickup comes near, goes to the lane whose nearest one is farthest.
	void Dodge()
	{
		FrogProp[] ahead = Props(PropType.block).Concat(Props(PropType.addTime)).Where(p => p.transform.position.x > -2.4f).ToArray();
		Func<int, float> clear = l => ahead.Where(p => LaneOf(p) == l).Select(p => p.transform.position.x).DefaultIfEmpty(9).Min();
		if (clear(lane) < 2)
			Go(Enumerable.Range(0, 3).OrderByDescending(clear).ThenBy(l => Math.Abs(l - lane)).First());
	}

	[Fact]
	public void DodgesTheBlocksUntilTheClockEndsAndScoresTheWaves()
	{
		mixKeys = true;
		bool hit = false;
		HashSet<FrogProp> blocks = new HashSet<FrogProp>();
		Until(() =>
		{
			blocks.UnionWith(Props(PropType.block));
			Dodge();
			hit |= Runner.isSubtract;
			return events.Count > 0;
		}, 30);
		AssertEnded("GameFinish");
		Assert.False(hit);
		Assert.Equal(blocks.Count, Score);
		Assert.Equal(Score.ToString(), Runner.ScoreText.text);
		Assert.Equal("0.00", Runner.TimeText.text);
		Assert.InRange(Time.time, 21, 21.1f);
	}

	[Fact]
	public void ABlockResetsTheSpeedAndATimePickupAddsThreeSeconds()
	{
		int waves = 0;
		Until(() =>
		{
			waves = Runner.Score;
			Chase(PropType.block);
			return Runner.isSubtract;
		});
		// A wave in the same frame adds 0.2 to the speed and 0.08 to InitSpeed.
		Assert.Equal(Runner.InitSpeed - 1 + (Runner.Score - waves) * 0.12f, Runner.Speed, 0.001f);

		float before = 0;
		while (!Find<AddTime>())
		{
			// A game may bring no time pickup: then play another.
			if (events.Count > 0)
				Replay();
			before = Runner.time;
			Chase(PropType.addTime);
			Host.Frame(1 / 60f);
		}
		Assert.Equal(before + 3 - 1 / 60f, Runner.time, 0.001f);
	}

	// Dodges until the last two seconds, then takes the prop: its effect outlasts the clock.
	[Theory]
	[InlineData(PropType.block)]
	[InlineData(PropType.addSpeed)]
	public void AnEffectThatOutlastsTheClockLeavesTheFinishedRunStill(PropType type)
	{
		Func<bool> running = () => type == PropType.block ? Runner.isSubtract : Runner.isAddSpeed;
		bool early = false;
		Until(() =>
		{
			// A game that brings no such prop then is played again.
			if (events.Count > 0)
				Replay();
			if (Runner.time > 2)
			{
				Dodge();
				early = running();
			}
			else
			{
				Chase(type);
				early &= running();
			}
			return Runner.time <= 2 && !early && running();
		}, 600);
		AssertEnded("GameFinish");
		Wait(2);
		Assert.Equal(0, Runner.Speed);
	}
}
