/*
 * Drives the dancer scene with simulated clicks. The main test plays seven rounds: after each
 * shuffle it reads the poses, taps the odd dancer, and checks that the score equals the sum of the
 * countTime values read just before each tap. The other test covers three ways to lose: tapping a
 * wrong dancer, tapping before the shuffle ends, or not tapping at all.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DancerControlTests : SceneTest
{
	public DancerControlTests() : base("DancerControl") { }

	static DancerControl Game { get { return DancerControl.instance; } }

	static void Tap(int dancer)
	{
		ButtonControl b = ButtonControl.Instance;
		Host.Click(new[] { b.RedButton, b.GreenButton, b.BlueButton }[dancer].gameObject);
	}

	// Waits for the shuffle to end, then finds the dancer whose pose (the number in its sprite) differs.
	static int Odd()
	{
		Until(() => !Game.isChange && Game.StartCountTime);
		string[] poses = Game.GetComponentsInChildren<tk2dSprite>().Where(s => s.name == "Dancer(Clone)")
			.OrderBy(s => s.transform.position.x).Select(s => s.spriteName.Split('_')[1]).ToArray();
		// A dancer whose pose is unique keeps its index and the others give -1, so Max returns the
		// odd dancer's index; poses 3, 5, 3 give -1, 1, -1 and so 1.
		return poses.Select((p, i) => poses.Count(q => q == p) == 1 ? i : -1).Max();
	}

	[Fact]
	public void SpotsTheOddDancerSevenTimes()
	{
		float total = 0;
		for (int round = 0; round < 7; round++)
		{
			int odd = Odd();
			Wait(0.3f);
			total += Game.countTime;
			Tap(odd);
		}
		AssertEnded("GameFinish");
		Assert.Equal(total, Score);
	}

	[Theory]
	[InlineData("wrong", "人家跳的是对的")]
	[InlineData("early", "还没跳完哦！")]
	[InlineData("slow", "要看准时机哦！")]
	public void AWrongEarlyOrMissingTapEndsTheGame(string how, string text)
	{
		if (how == "early")
			Tap(0);
		else if (how == "wrong")
			Tap((Odd() + 1) % 3);
		AssertEnded("GameOver");
		Assert.Equal(text, FailText);
	}
}
