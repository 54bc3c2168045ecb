// Stand-in for the game engine's player loop (frames, messages by name, coroutines, Instantiate,
// Destroy, triggers, level loads), and the host surface the example and the tests drive it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int building, frameCount;
		internal static string guiClick;

		// Called with the level's name when Application.LoadLevelAsync completes.
		public static Action<string> LevelLoader;

		// An object kept out of the scene: no messages, not found; its copies are scene objects.
		public static GameObject Prefab(string name) { return new GameObject(name) { prefab = true }; }

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
				Frame(1 / 60f);
		}

		public static void Frame(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (AsyncOperation load in loads.ToArray())
				Advance(load);
			// Physics moves once per frame using that frame's scaled time. Unity instead moves
			// bodies in FixedUpdate steps of a fixed length.
			Physics();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.on && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.on && b.started)
					Call(b, "Update");
			foreach (Coroutine r in routines.ToArray())
				if (!r.done && r.frame < frameCount && Ready(r.wait, r.until))
					Step(r);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.on)
					Call(b, "OnGUI");
			guiClick = null;
			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list)
					DestroyNow(o);
			}
			Input.EndFrame();
		}

		public static void Key(KeyCode key, bool down) { Input.SetKey(key, down); }
		public static void Mouse(bool down) { Input.SetMouse(down); }
		// The given number of fingers, all in one phase, for the next frame.
		public static void Touch(int fingers, TouchPhase phase)
		{
			Input.touches = Enumerable.Repeat(new Touch { phase = phase }, fingers).ToArray();
		}
		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, -1); }
		// A tap on the object: the mouse goes to it (screen and world coordinates are the same here).
		public static void Click(GameObject target)
		{
			Input.mousePosition = target.transform.position;
			// Here no collider or raycast is needed, and all three messages arrive in the same
			// call. Unity sends OnMouseDown only to an object whose collider is under the pointer,
			// and sends OnMouseUp later, when the button is released.
			Send(target, "OnMouseDown", null);
			Send(target, "OnMouseUp", null);
			Send(target, "OnMouseUpAsButton", null);
		}
		// GUI.Button with this label answers true in the next frame's OnGUI.
		public static void ClickGUI(string label) { guiClick = label; }
		public static void Pause(bool paused) { SendAll("OnApplicationPause", paused); }
		public static void Quit()
		{
			SendAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		// Destroys everything (with OnDisable and OnDestroy) so the next scene starts clean.
		public static void Unload()
		{
			foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToArray())
				DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			pendingDestroy.Clear();
			loads.Clear();
			touching.Clear();
			frameCount = 0;
			Time.now = 0;
			Time.timeScale = 1;
			Input.Reset();
			guiClick = null;
			PlayerPrefs.Forget();
		}

		internal static GameObject RootOf(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			while (go.transform.parent != null)
				go = go.transform.parent.gameObject;
			return go;
		}

		// Sends Awake, OnEnable and OnDisable as the object and its children come and go; routines stop
		// when their object leaves.
		internal static void Refresh(GameObject go)
		{
			if (building > 0 || go.destroyed)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (b.destroyed)
					continue;
				if (go.live && !b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				bool on = go.live && b.enabled;
				if (on != b.on)
				{
					b.on = on;
					Call(b, on ? "OnEnable" : "OnDisable");
				}
				if (!go.live)
					StopRoutines(r => r.owner == b);
			}
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			(Type, string, int) key = (type, name, parameters);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				methods[key] = method;
			}
			return method;
		}

		static void Call(MonoBehaviour b, string name)
		{
			MethodInfo method = Method(b.GetType(), name, 0);
			if (method != null)
				Invoke(b, method, null);
		}

		// A message by name to every script on a scene object, with its argument when the method takes one.
		internal static void Send(GameObject go, string name, object value)
		{
			if (!go.live)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo method = Method(b.GetType(), name, 1) ?? Method(b.GetType(), name, 0);
				if (method != null && !b.destroyed)
					Invoke(b, method, method.GetParameters().Length == 1 ? new[] { value } : null);
			}
		}

		static void SendAll(string name, object value)
		{
			foreach (GameObject go in objects.ToArray())
				Send(go, name, value);
		}

		// As in the engine, an exception in a script is reported and the frame goes on.
		static void Invoke(MonoBehaviour b, MethodInfo method, object[] args)
		{
			try
			{
				if (method.Invoke(b, args) is IEnumerator routine)
					StartRoutine(b, routine, null);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine r = new Coroutine { owner = owner, routine = routine, name = name };
			if (owner.gameObject.live)
			{
				routines.Add(r);
				Step(r);
			}
			return r;
		}

		static void Step(Coroutine r)
		{
			bool more = false;
			try
			{
				more = r.routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
			if (!more)
			{
				StopRoutines(x => x == r);
				return;
			}
			r.wait = r.routine.Current;
			r.frame = frameCount;
			if (r.wait is WaitForSeconds w)
				r.until = Time.now + w.seconds;
		}

		static bool Ready(object wait, double until)
		{
			if (wait is WaitForSeconds)
				return Time.now >= until - 1e-5;
			if (wait is AsyncOperation op)
				return op.isDone;
			if (wait is Coroutine c)
				return c.done;
			return true;
		}

		internal static void StopRoutines(Predicate<Coroutine> match)
		{
			foreach (Coroutine r in routines.Where(r => match(r)))
				r.done = true;
			routines.RemoveAll(match);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					DestroyNow(c);
				go.destroyed = true;
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			if (o is MonoBehaviour b)
			{
				if (b.on)
				{
					b.on = false;
					Call(b, "OnDisable");
				}
				if (b.awoken)
					Call(b, "OnDestroy");
				StopRoutines(r => r.owner == b);
				behaviours.Remove(b);
			}
			o.destroyed = true;
			if (!(o is Transform))
				((Component)o).gameObject.components.Remove((Component)o);
		}

		// Copies the object's hierarchy with its components' serialized fields (public or [SerializeField]);
		// references into the copied hierarchy point at the copies. Awake and OnEnable run at the end.
		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject source = original as GameObject ?? ((Component)(object)original).gameObject, copy;
			building++;
			try
			{
				copy = CloneTree(source, null, map);
				copy.name = source.name + "(Clone)";
				if (position.HasValue)
					copy.transform.position = position.Value;
				if (rotation.HasValue)
					copy.transform.eulerAngles = rotation.Value.eulerAngles;
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component c && !(c is Transform))
						CopyFields(c, (Component)pair.Value, map);
			}
			finally
			{
				building--;
			}
			Refresh(copy);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				if (cc is MonoBehaviour b)
					behaviours.Add(b);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly
						&& (f.FieldType.IsValueType || f.FieldType == typeof(string) || f.FieldType.IsArray || typeof(Object).IsAssignableFrom(f.FieldType)))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		// Bodies fall under gravity and their forces; colliders that start to overlap get OnTriggerEnter2D.
		static void Physics()
		{
			GameObject[] live = objects.Where(go => go.live).ToArray();
			foreach (Rigidbody body in live.SelectMany(go => go.components.OfType<Rigidbody>()))
				body.Step(Time.deltaTime);
			Collider2D[] colliders = live.SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToArray();
			touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					(Collider2D, Collider2D) pair = (colliders[i], colliders[j]);
					// When a pair stops overlapping it is simply dropped and no OnTriggerExit2D is
					// sent, unlike Unity, which sends it when two triggers separate.
					if (!colliders[i].Overlaps(colliders[j]))
						touching.Remove(pair);
					else if (touching.Add(pair))
					{
						Send(colliders[i].gameObject, "OnTriggerEnter2D", colliders[j]);
						Send(colliders[j].gameObject, "OnTriggerEnter2D", colliders[i]);
					}
				}
		}

		// A level load climbs to 0.9 over time, then completes: the old scene goes (but for objects
		// kept with DontDestroyOnLoad) and the level loader builds the new one.
		static void Advance(AsyncOperation load)
		{
			if (load.progress < 0.9f)
			{
				// Progress rises by the frame's scaled time, so at 1/60 s per frame a load
				// finishes after about 55 frames, and with timeScale 0 it never finishes. In
				// Unity, progress follows the real loading and does not depend on timeScale.
				load.progress = Math.Min(0.9f, load.progress + Time.deltaTime);
				return;
			}
			loads.Remove(load);
			load.progress = 1;
			load.isDone = true;
			foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.keepOnLoad).ToArray())
				DestroyNow(go);
			if (LevelLoader != null)
				LevelLoader(load.levelName);
		}
	}
}
