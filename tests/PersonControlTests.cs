/*
 * Climbs the stairs scene by alternating left and right button clicks, as many per flight as the
 * current stair index plus one. Before each flight it waits for the buttons to be enabled and the
 * step count to reset. Seven exact flights must finish with a score near the summed shown times,
 * and one extra step must end the game.
 */
using UnityEngine;
using Xunit;

public class PersonControlTests : SceneTest
{
	public PersonControlTests() : base("PersonControl") { }

	static PersonControl Person { get { return PersonControl.instance; } }

	// Waits for a new flight, then climbs it with alternating buttons, taking the given extra steps.
	static void Climb(int extra)
	{
		ButtonControl_4 b = ButtonControl_4.instance;
		Until(() => b.LeftButton.enabled && Person.StepCount == 0);
		for (int i = 0; i < StairControl_4.index + 1 + extra; i++)
		{
			Host.Click((i % 2 == 0 ? b.LeftButton : b.RightButton).gameObject);
			Wait(0.05f);
		}
	}

	[Fact]
	public void ClimbsSevenFlights()
	{
		float shown = 0;
		for (int flight = 0; flight < 7; flight++)
		{
			Climb(0);
			Until(() => Person.person.spriteName == "boySuccess1");
			shown += float.Parse(Person.TimeText.text);
		}
		AssertEnded("GameFinish");
		Assert.Equal(shown, Score, 0.04);
	}

	[Fact]
	public void OneStepTooManyEndsTheGame()
	{
		Climb(1);
		AssertEnded("GameOver");
		Assert.Equal("boyFail", Person.person.spriteName);
		Assert.Equal("触电的感觉真不一般啊", FailText);
	}
}
