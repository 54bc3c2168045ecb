/*
 * Checks that the scene mirrors pausing and resuming in its pause text, and that a quit stores a
 * time which the scene shows when it is loaded again.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class ManualManagerTests : SceneTest
{
	public ManualManagerTests() : base("ManualManager") { }

	[Fact]
	public void ShowsThePauseStateAndTheQuitRecordOnTheNextRun()
	{
		ManualManager manual = Find<ManualManager>();
		Host.Pause(true);
		Assert.Equal("OnApplicationPause:True", manual.PauseText.text);
		Host.Pause(false);
		Assert.Equal("OnApplicationPause:False", manual.PauseText.text);

		// The stored value is cleared first, so the shown time can only come from this quit.
		PlayerPrefs.SetString("OnApplicationQuit", "");
		Host.Quit();
		Scenes.Load("ManualManager");
		string shown = Find<ManualManager>().QuitText.text;
		Assert.StartsWith("OnApplicationQuit:", shown);
		DateTime quit = DateTime.Parse(shown.Substring("OnApplicationQuit:".Length), CultureInfo.CurrentCulture);
		Assert.True(Math.Abs((DateTime.Now - quit).TotalSeconds) < 60);
	}
}
