/*
 * Plays the box-stacking scene by holding the mouse while the next landed box's percent grows and
 * releasing it at a target size. Boxes no bigger than the one below must finish the game with the
 * last size as score, and a bigger box must end it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StackCakeTests : SceneTest
{
	public StackCakeTests() : base("StackCake") { }

	// The percent shown on the next box, once it has landed.
	static tk2dTextMesh Next()
	{
		stackClick box = null;
		// A box counts as landed once it is enabled and resting at a y of 3.
		Until(() => (box = Object.FindObjectsOfType(typeof(stackClick)).OfType<stackClick>()
			.FirstOrDefault(b => b.enabled && b.transform.position.y == 3)) != null);
		return box.transform.FindChild("scale").GetComponent<tk2dTextMesh>();
	}

	static int Percent(tk2dTextMesh text)
	{
		return int.Parse(text.text.TrimEnd('%'));
	}

	static int Stack(int size)
	{
		tk2dTextMesh percent = Next();
		Host.Mouse(true);
		Until(() => Percent(percent) >= size);
		Host.Mouse(false);
		Host.Frame(1 / 60f);
		return Percent(percent);
	}

	[Fact]
	public void StacksFiveBoxesEachNoBiggerThanTheOneBelow()
	{
		int last = 0;
		foreach (int size in new[] { 60, 50, 50, 40, 35 })
			last = Stack(size);
		AssertEnded("GameFinish");
		Assert.Equal(35, last);
		Assert.Equal(last, Score);
	}

	[Fact]
	public void ABoxBiggerThanTheOneBelowEndsIt()
	{
		Stack(40);
		tk2dTextMesh percent = Next();
		Host.Mouse(true);
		AssertEnded("GameOver");
		// Held past the 40 below it, the box ends the game when it reaches 41.
		Assert.Equal(41, Percent(percent));
		Assert.Equal("箱子太大了", FailText);
	}

	[Fact]
	public void AHeldBoxGrowsOneStepEachFifthOfASecond()
	{
		tk2dTextMesh percent = Next();
		Host.Mouse(true);
		Wait(1);
		Assert.InRange(Percent(percent), 33, 35);
	}
}
