// Replaces the object-pool extensions (CreatePool, Spawn, Recycle on components): a small working replacement written from their callers in src/.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	static readonly Dictionary<Component, List<Component>> idle = new Dictionary<Component, List<Component>>();	// pooled prefab -> its recycled copies
	static readonly Dictionary<Component, Component> prefabOf = new Dictionary<Component, Component>();	// copy spawned from a pool -> its prefab

	public static void CreatePool<T>(this T prefab) where T : Component
	{
		if (!idle.ContainsKey(prefab))
			idle[prefab] = new List<Component>();
	}

	/// <summary>A recycled copy reactivated at position, or a new copy; a prefab without a pool always gets a new one.</summary>
	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
	{
		List<Component> copies;
		if (!idle.TryGetValue(prefab, out copies))
			return Object.Instantiate(prefab, position, Quaternion.identity);
		while (copies.Count > 0)
		{
			Component copy = copies[copies.Count - 1];
			copies.RemoveAt(copies.Count - 1);
			if (copy)
			{
				copy.transform.position = position;
				copy.gameObject.SetActive(true);
				return (T)copy;
			}
			prefabOf.Remove(copy);
		}
		T made = Object.Instantiate(prefab, position, Quaternion.identity);
		prefabOf[made] = prefab;
		return made;
	}

	/// <summary>Deactivates a pooled copy and keeps it for its prefab's next Spawn; any other copy is destroyed.</summary>
	public static void Recycle<T>(this T obj) where T : Component
	{
		Component prefab;
		if (prefabOf.TryGetValue(obj, out prefab) && idle.ContainsKey(prefab))
		{
			obj.gameObject.SetActive(false);
			if (!idle[prefab].Contains(obj))
				idle[prefab].Add(obj);
		}
		else
			Object.Destroy(obj.gameObject);
	}
}
