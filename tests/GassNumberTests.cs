/*
 * Plays the arithmetic quiz by computing each shown formula's answer and tapping a button with or
 * without it. Ten right answers must finish the game and score what its timer shows, and one wrong
 * answer must end it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GassNumberTests : SceneTest
{
	public GassNumberTests() : base("GassNumber") { }

	// Waits for the formula, then taps the button showing its answer (or, if wrong, another one).
	static void Answer(bool right)
	{
		GassNumber quiz = Find<GassNumber>();
		Until(() => quiz.isTimeController);
		Wait(0.3f);
		int a = int.Parse(quiz.para[0].text), b = int.Parse(quiz.para[1].text);
		string sum = (quiz.para[2].text == "+" ? a + b : a - b).ToString();
		// This parses as (text == sum) == right, so with right false it picks the first button
		// that does not show the answer.
		GassBtn button = Object.FindObjectsOfType(typeof(GassBtn)).Cast<GassBtn>().First(g => g.number.text == sum == right);
		Host.Click(button.gameObject);
	}

	[Fact]
	public void AnswersTenSumsAndScoresTheTimeShown()
	{
		for (int i = 0; i < 10; i++)
		{
			Assert.Empty(events);
			Answer(true);
		}
		AssertEnded("GameFinish");
		Assert.Equal(float.Parse(Find<GassNumber>().timeTextMesh.text), Score, 0.005f);
		Assert.InRange(Score, 2.9f, 3.2f);
	}

	[Fact]
	public void AWrongAnswerEndsTheGame()
	{
		Answer(false);
		AssertEnded("GameOver");
		Assert.Equal("数学老师，你在哪里？", FailText);
	}
}
