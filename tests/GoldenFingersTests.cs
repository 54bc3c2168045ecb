/*
 * Drives the gap-tapping scene by clicking objects by name, or by clicking the first gap whose
 * renderer is off. Ten such taps must finish the game, a tap on the hand must end it, and taps
 * before the start or on a gap already shown must change nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GoldenFingersTests : SceneTest
{
	public GoldenFingersTests() : base("GoldenFingers") { }

	static void Tap(string name)
	{
		Host.Click(GameObject.Find(name));
	}

	[Fact]
	public void TappingEachOpenGapTwiceRoundFinishesOnTheClock()
	{
		GoldenFingers game = Find<GoldenFingers>();
		for (int tap = 0; tap < 10; tap++)
		{
			Wait(0.1f);
			// With ten taps 0.1 s apart, the score is expected near 0.9 and must match the timer
			// text to two decimals.
			Host.Click(game.gaps.First(g => !g.gameObject.renderer.enabled).gameObject);
		}
		AssertEnded("GameFinish");
		Assert.Equal(0.9f, Score, 0.01f);
		Assert.Equal(game.timeTextMesh.text, Score.ToString("0.00"));
	}

	[Fact]
	public void ATapOnTheHandEndsIt()
	{
		Tap("gap1");
		Tap("Fingers");
		AssertEnded("GameOver");
		Assert.Equal("哎呀，扎到手指了！", FailText);
	}

	[Fact]
	public void TapsBeforeTheStartOrOnAClosedGapChangeNothing()
	{
		// Loaded again without its GameStart.
		Scenes.Load("GoldenFingers");
		GoldenFingers game = Find<GoldenFingers>();
		Tap("gap1");
		Tap("Fingers");
		Wait(1);
		Assert.Empty(events);
		Assert.Equal("", game.timeTextMesh.text);

		GameEventManager.TriggerGameStart();
		for (int tap = 0; tap < 5; tap++)
			Tap("gap1");
		Assert.Equal(new[] { true, false, false, false, false }, game.gaps.Select(g => g.gameObject.renderer.enabled));
	}
}
