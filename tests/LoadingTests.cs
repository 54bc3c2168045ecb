/*
 * Runs the loading scene with the level loader swapped for a recorder and samples the percent text
 * each frame until a load is requested. The values must start at 0, never fall, and end at 100
 * before Game loads.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LoadingTests : SceneTest
{
	public LoadingTests() : base("Loading") { }

	[Fact]
	public void ProgressRisesFromNothingToFullThenTheLevelLoads()
	{
		string loaded = null;
		Host.LevelLoader = level => loaded = level;
		tk2dTextMesh percent = Find<Loading>().progressPercent;
		List<int> shown = new List<int>();
		Until(() =>
		{
			if (percent)
				shown.Add(int.Parse(percent.text.TrimEnd('%')));
			return loaded != null;
		});
		Assert.Equal("Game", loaded);
		Assert.Equal(0, shown[0]);
		Assert.Equal(100, shown[shown.Count - 1]);
		for (int i = 1; i < shown.Count; i++)
			Assert.True(shown[i] >= shown[i - 1]);
	}
}
