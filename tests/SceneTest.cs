using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays one of the example's scenes through the engine stand-in's host surface, as a player would,
// and unloads it afterwards: the engine's state is global, so tests run one at a time.
public abstract class SceneTest : IDisposable
{
	// The game events raised since the scene was loaded, in order.
	protected readonly List<string> events = new List<string>();
	readonly GameEventManager.GameEvent over, finish;

	protected SceneTest(string scene)
	{
		over = () => events.Add("GameOver");
		finish = () => events.Add("GameFinish");
		GameEventManager.GameOver += over;
		GameEventManager.GameFinish += finish;
		Scenes.Load(scene);
		GameEventManager.TriggerGameStart();
	}

	public void Dispose()
	{
		GameEventManager.GameOver -= over;
		GameEventManager.GameFinish -= finish;
		Host.Unload();
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	protected static void Wait(float seconds)
	{
		Host.Run(seconds);
	}

	// Runs frames until the condition holds; fails if it doesn't within the given seconds.
	protected static void Until(Func<bool> condition, float seconds = 10)
	{
		for (int frame = 0; !condition(); frame++)
		{
			Assert.True(frame < seconds * 60, "timed out");
			Host.Frame(1 / 60f);
		}
	}

	protected static void Key(KeyCode key)
	{
		Host.Key(key, true);
		Host.Frame(1 / 60f);
		Host.Key(key, false);
		Host.Frame(1 / 60f);
	}

	protected void AssertEnded(string how, float seconds = 10)
	{
		Until(() => events.Count > 0, seconds);
		Assert.Equal(new[] { how }, events);
	}

	protected static string FailText { get { return DataManager.Instance.FailIntroduce; } }
	protected static float Score { get { return DataManager.Instance.Score; } }
}
