// Stand-in for the game engine's services and built-in components: time, input fed by the host,
// PlayerPrefs in a file, level loading, GUI buttons, logging, camera, renderer, animation, audio
// (silent), colliders and rigid bodies. Plain: nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static bool mouseHeld, mouseDown, mouseUp;

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static bool multiTouchEnabled { get; set; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked here, for all three mouse queries; Unity reports the other
		/// buttons as well.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static void SetKey(KeyCode key, bool pressed) { (pressed ? down : up).Add(key); }
		internal static void SetMouse(bool pressed)
		{
			mouseHeld = pressed;
			mouseDown |= pressed;
			mouseUp |= !pressed;
		}
		// Presses, releases and touches last one frame.
		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			mouseDown = mouseUp = false;
			touches = new Touch[0];
		}
		internal static void Reset()
		{
			EndFrame();
			mouseHeld = false;
			mousePosition = acceleration = Vector3.zero;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in a file beside the program, written on Save and on quit, read again after Host.Unload.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return values;
			}
		}

		public static string GetString(string key) { return Values.TryGetValue(key, out string value) ? value : ""; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key) { return int.TryParse(GetString(key), out int value) ? value : 0; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value)); }
		internal static void Forget() { values = null; }
	}

	public static class Application
	{
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation load = new AsyncOperation { levelName = levelName };
			Host.loads.Add(load);
			return load;
		}
	}

	public class AsyncOperation
	{
		internal string levelName;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	// There is no network here: a request fails at once.
	public class WWW
	{
		public readonly string text = "", error;
		public WWW(string url) { error = "no network for " + url; }
		public bool isDone { get { return true; } }
	}

	public static class GUI
	{
		/// <summary>
		/// The rectangle is ignored; the host's pending click is matched by button text and used
		/// up, where Unity hit-tests the pointer against position.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			if (Host.guiClick != text)
				return false;
			Host.guiClick = null;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal int frame;
		internal double until;
		internal bool done;
	}

	// Screen coordinates are world coordinates here.
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		/// <summary>
		/// Returns the point unchanged, where Unity maps it through the camera's projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Renderer : Behaviour
	{
		/// <summary>
		/// Built from the transform alone, where Unity measures the drawn mesh in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public class Animation : Behaviour
	{
		public string clip;
		/// <summary>
		/// Does nothing here; Unity plays the default clip.
		/// </summary>
		public void Play() { }
		public void Play(string animation) { clip = animation; }
	}

	public class AudioClip : Object { }
	public class Texture2D : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop here, where Unity clears it when a non-looping clip
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	// A unit box around the object's position, scaled by its local scale.
	public class Collider2D : Behaviour
	{
		internal bool Overlaps(Collider2D other)
		{
			Vector3 d = transform.position - other.transform.position, a = transform.localScale, b = other.transform.localScale;
			return Math.Abs(d.x) * 2 < Math.Abs(a.x) + Math.Abs(b.x) && Math.Abs(d.y) * 2 < Math.Abs(a.y) + Math.Abs(b.y);
		}
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
		Vector3 force;

		public void AddForce(Vector3 force, ForceMode mode) { this.force += force; }
		// One step of unit mass under gravity and the forces added since the last step.
		internal void Step(float deltaTime)
		{
			velocity += (force + new Vector3(0, -9.81f, 0)) * deltaTime;
			force = Vector3.zero;
			Vector3 p = transform.position + velocity * deltaTime;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0)
				p.z = transform.position.z;
			transform.position = p;
		}
	}
}
