/*
 * Plays the stump-hopping scene by finding stumps by their sprite name prefix and placing them by
 * matching their position to the fixed slots. A single hop is sent with key A or one finger, and a
 * double with key D or two fingers. The name of the stump in slot 2 decides which hop is right.
 * The tests cover reaching the win stump, hops moving the row down by one or two slots, and a
 * wrong hop freezing the stumps until the clock ends the game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JumpTests : SceneTest
{
	public JumpTests() : base("Jump") { }

	// Jump.position: the slots from the boy's stump (1) to the farthest (5).
	static readonly Vector3[] slot = { new Vector3(0, -4.05f, -0.06f), new Vector3(0, -1.8f, -0.05f), new Vector3(0, 0.2f, -0.04f),
		new Vector3(0, 1, -0.03f), new Vector3(0, 1.8f, -0.02f), new Vector3(0, 2.2f, -0.01f) };

	static GameObject[] Stumps()
	{
		return Object.FindObjectsOfType(typeof(tk2dSprite)).Select(s => ((tk2dSprite)s).gameObject).Where(g => g.name.StartsWith("Stump_")).ToArray();
	}

	static GameObject At(int i)
	{
		// This uses Vector3 equality, so a stump between slots is not found and this returns null.
		return Stumps().SingleOrDefault(g => g.transform.position == slot[i]);
	}

	static bool NextIsDouble { get { return At(2).name == "Stump_double(Clone)"; } }

	static void Hop(bool twice)
	{
		Key(twice ? KeyCode.D : KeyCode.A);
		Wait(0.1f);
	}

	static void Tap(int fingers)
	{
		Host.Touch(fingers, TouchPhase.Began);
		Host.Frame(1 / 60f);
		Host.Touch(fingers, TouchPhase.Ended);
		Host.Frame(1 / 60f);
		Wait(0.1f);
	}

	[Fact]
	public void HopsToTheWinStumpAndScoresTheTimeLeft()
	{
		string next;
		do
		{
			Assert.Empty(events);
			next = At(2).name;
			Hop(next == "Stump_double(Clone)");
		} while (next != "Stump_win(Clone)");
		AssertEnded("GameFinish");
		Assert.Equal(float.Parse(Find<Jump>().timeTextMesh.text), Score, 0.005f);
		Assert.InRange(Score, 10, 19);
	}

	[Fact]
	public void OneFingerHopsASingleAndTwoFingersADouble()
	{
		GameObject[] first = { At(2), At(3), At(4) };
		Assert.Equal(new[] { "Stump_one(Clone)", "Stump_double(Clone)" }, first.Take(2).Select(g => g.name));
		Tap(1);
		Assert.Equal("one_stand", Find<SkeletonAnimation>().state.GetCurrent(0));
		Assert.Same(first[0], At(1));
		Tap(2);
		Assert.Equal("double_stand", Find<SkeletonAnimation>().state.GetCurrent(0));
		Assert.Same(first[1], At(1));
		Assert.Same(first[2], At(2));
	}

	[Fact]
	public void WrongHopLeavesTheStumpsThenTheClockEndsIt()
	{
		Hop(NextIsDouble);
		GameObject[] stumps = Stumps();
		Vector3[] at = stumps.Select(g => g.transform.position).ToArray();
		Hop(!NextIsDouble);
		Wait(0.6f);
		Assert.Equal(at, stumps.Select(g => g.transform.position));
		Assert.Empty(events);
		// After the wrong hop, the game gets up to 22 more seconds to run out of time.
		AssertEnded("GameOver", 22);
		Assert.Equal("你的臀太肥了！", FailText);
	}
}
