// The start: does the engine's part for one scene. It builds the scene, runs frames and feeds it the
// input words typed on standard input, one a line; after each word it prints the texts that changed
// and how the game ended, if it did.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	static readonly Dictionary<tk2dTextMesh, string> shown = new Dictionary<tk2dTextMesh, string>();
	static string ended;

	static int Main(string[] args)
	{
		if (args.Length != 1 || !Scenes.Names.Contains(args[0]))
		{
			Console.WriteLine("Scenes: " + string.Join(", ", Scenes.Names));
			return 1;
		}
		GameEventManager.GameOver += () => ended = "GameOver";
		GameEventManager.GameFinish += () => ended = "GameFinish";
		Scenes.Load(args[0]);
		// As the game's countdown would.
		GameEventManager.TriggerGameStart();
		Report();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1] : "";
			switch (words[0])
			{
				case "wait":
					Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
					break;
				case "click":
					GameObject target = Tappable(arg);
					if (target == null)
						Console.WriteLine("nothing to click shows " + arg);
					else
						Host.Click(target);
					Step();
					break;
				case "key":
					KeyCode key = Enum.Parse<KeyCode>(arg, true);
					Host.Key(key, true);
					Step();
					Host.Key(key, false);
					Step();
					break;
				case "hold":
				case "release":
					Host.Mouse(words[0] == "hold");
					Step();
					break;
				case "touch":
					Host.Touch(int.Parse(arg), TouchPhase.Began);
					Step();
					Host.Touch(int.Parse(arg), TouchPhase.Ended);
					Step();
					break;
				case "tilt":
					Host.Tilt(float.Parse(arg, CultureInfo.InvariantCulture));
					Step();
					break;
				case "gui":
					Host.ClickGUI(arg);
					Step();
					break;
				case "pause":
				case "resume":
					Host.Pause(words[0] == "pause");
					break;
				case "quit":
					Host.Quit();
					return 0;
				case "look":
					Look();
					break;
				default:
					Console.WriteLine("unknown word: " + line);
					break;
			}
			Report();
		}
		return 0;
	}

	static void Step()
	{
		Host.Frame(1 / 60f);
	}

	// The text meshes that show something new, and the end of the game once it came.
	static void Report()
	{
		foreach (tk2dTextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(tk2dTextMesh)))
			if (shown.TryGetValue(text, out string old) ? old != text.text : text.text != "")
				Console.WriteLine(text.name + ": " + (shown[text] = text.text));
		// Some games set their fail text just after GameOver: it is read once the word is done.
		if (ended != null)
			Console.WriteLine(ended + ": " + (ended == "GameOver" ? DataManager.Instance.FailIntroduce : DataManager.Instance.Score.ToString()));
		ended = null;
	}

	// A player taps what has a mouse handler: by its name, or by the number its text mesh (or a child's) shows.
	static GameObject Tappable(string name)
	{
		foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
			if (new[] { "OnMouseDown", "OnMouseUpAsButton" }.Any(m => b.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
				&& (b.name == name || b.GetComponentsInChildren<tk2dTextMesh>().Any(t => t.text == name)))
				return b.gameObject;
		return null;
	}

	// Each active object: name, position, angle when turned, sprite or playing animation, text; "hidden" when its renderer is off.
	static void Look()
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			tk2dSprite sprite = t.GetComponent<tk2dSprite>();
			tk2dSpriteAnimator animator = t.GetComponent<tk2dSpriteAnimator>();
			SkeletonAnimation skeleton = t.GetComponent<SkeletonAnimation>();
			tk2dTextMesh text = t.GetComponent<tk2dTextMesh>();
			Console.WriteLine(t.name + " " + t.position
				+ (t.eulerAngles.z != 0 ? " angle " + t.eulerAngles.z.ToString("0.0") : "")
				+ (sprite != null && (sprite.spriteName != null || sprite.spriteId >= 0) ? " sprite " + (sprite.spriteName ?? sprite.spriteId.ToString()) : "")
				+ (animator != null && animator.playing ? " plays " + animator.clipName : "")
				+ (skeleton != null && skeleton.state.GetCurrent(0) != null ? " plays " + skeleton.state.GetCurrent(0) : "")
				+ (text != null ? " \"" + text.text + "\"" : "")
				+ (t.gameObject.renderer != null && !t.gameObject.renderer.enabled ? " hidden" : ""));
		}
	}
}
