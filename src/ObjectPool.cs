using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses instances of a prefab: an inactive one is handed out again, else a new one is made.
/// </summary>
public static class ObjectPool
{
	private static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	public static GameObject GetGameObject(GameObject prefab)
	{
		List<GameObject> pool;
		if (!pools.TryGetValue(prefab, out pool))
		{
			pool = new List<GameObject>();
			pools[prefab] = pool;
		}
		// 破棄されたものは除く
		pool.RemoveAll(obj => obj == null);
		GameObject free = pool.Find(obj => !obj.activeSelf);
		if (free == null)
		{
			free = (GameObject)Object.Instantiate(prefab);
			pool.Add(free);
		}
		return free;
	}
}
