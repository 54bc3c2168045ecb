// Replaces iTween (the tweening add-on): a small working replacement written from its callers in src/.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One tween: a component on the moved object that advances with Time.deltaTime in Update, ends
/// exactly on its target, sends its oncomplete to its target object and destroys itself.
/// Absolute kinds (MoveTo, ScaleTo, RotateTo) set the value; relative ones (MoveAdd/MoveBy,
/// PunchPosition) add their change frame by frame, so overlapping ones on one object add up.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuart, easeInQuart, easeOutBounce }
	public enum LoopType { none }
	enum Kind { MoveTo, ScaleTo, RotateTo, MoveAdd, Punch }	// the relative kinds come last

	// Plain private fields: a copy made by Instantiate keeps live false and stays inert.
	bool live, begun;
	Kind kind;
	Vector3 to, from, change, applied;
	float time = 1, elapsed;
	EaseType ease = EaseType.linear;
	string oncomplete;
	GameObject target;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject go, Hashtable args) { Launch(go, Kind.MoveTo, "position", args); }
	public static void MoveTo(GameObject go, Vector3 position, float time) { MoveTo(go, Hash("position", position, "time", time)); }
	public static void MoveAdd(GameObject go, Hashtable args) { Launch(go, Kind.MoveAdd, "amount", args); }
	public static void MoveBy(GameObject go, Hashtable args) { Launch(go, Kind.MoveAdd, "amount", args); }
	public static void ScaleTo(GameObject go, Hashtable args) { Launch(go, Kind.ScaleTo, "scale", args); }
	public static void ScaleTo(GameObject go, Vector3 scale, float time) { ScaleTo(go, Hash("scale", scale, "time", time)); }
	public static void RotateTo(GameObject go, Hashtable args) { Launch(go, Kind.RotateTo, "rotation", args); }
	public static void RotateTo(GameObject go, Vector3 rotation, float time) { RotateTo(go, Hash("rotation", rotation, "time", time)); }
	public static void PunchPosition(GameObject go, Hashtable args) { Launch(go, Kind.Punch, "amount", args); }
	public static void PunchPosition(GameObject go, Vector3 amount, float time) { PunchPosition(go, Hash("amount", amount, "time", time)); }

	/// <summary>Ends the object's tweens where they are, without their oncomplete.</summary>
	public static void Stop(GameObject go)
	{
		foreach (iTween tween in go.GetComponents<iTween>())
		{
			tween.live = false;
			Destroy(tween);
		}
	}

	static void Launch(GameObject go, Kind kind, string valueKey, Hashtable args)
	{
		iTween tween = go.AddComponent<iTween>();
		tween.kind = kind;
		tween.target = go;
		float delay = 0;
		foreach (DictionaryEntry entry in args)
		{
			string key = entry.Key.ToString().ToLowerInvariant();
			if (key == valueKey) tween.to = (Vector3)entry.Value;
			else if (key == "time") tween.time = Convert.ToSingle(entry.Value);
			else if (key == "delay") delay = Convert.ToSingle(entry.Value);
			else if (key == "easetype") tween.ease = (EaseType)entry.Value;
			else if (key == "oncomplete") tween.oncomplete = (string)entry.Value;
			else if (key == "oncompletetarget") tween.target = (GameObject)entry.Value;
		}
		// Counting up from -delay: the tween begins once elapsed reaches zero.
		tween.elapsed = -delay;
		tween.live = true;
	}

	void Update()
	{
		if (!live)
			return;
		elapsed += Time.deltaTime;
		if (elapsed < 0)
			return;
		if (!begun)
		{
			begun = true;
			from = Value;
			change = kind >= Kind.MoveAdd ? to : to - from;
			if (kind == Kind.RotateTo)
				change = new Vector3(ShortAngle(change.x), ShortAngle(change.y), ShortAngle(change.z));
		}
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		if (kind >= Kind.MoveAdd)
		{
			// A punch shakes along its amount, dying away, and is back at zero when t is 1.
			Vector3 now = kind == Kind.Punch ? change * (Mathf.Sin(t * Mathf.PI * 4) * (1 - t)) : change * Ease(ease, t);
			transform.position += now - applied;
			applied = now;
		}
		else
			Value = t < 1 ? from + change * Ease(ease, t) : to;
		if (t < 1)
			return;
		live = false;
		Destroy(this);
		if (oncomplete != null && target)
			target.SendMessage(oncomplete);
	}

	Vector3 Value
	{
		get { return kind == Kind.ScaleTo ? transform.localScale : kind == Kind.RotateTo ? transform.eulerAngles : transform.position; }
		set
		{
			if (kind == Kind.ScaleTo) transform.localScale = value;
			else if (kind == Kind.RotateTo) transform.eulerAngles = value;
			else transform.position = value;
		}
	}

	/// <summary>An angle change brought into -180..180, so a rotation goes the short way round.</summary>
	static float ShortAngle(float degrees)
	{
		degrees = (degrees + 180) % 360;
		return (degrees < 0 ? degrees + 360 : degrees) - 180;
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeInQuart: return t * t * t * t;
			case EaseType.easeOutQuart: return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
			case EaseType.easeOutBounce:
				// Falls in as t squared, then three ever smaller bounces, each a parabola.
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default: return t;
		}
	}
}
