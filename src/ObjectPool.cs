using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the copies made of each prefab and hands out a switched-off copy before making a new one.
/// </summary>
public static class ObjectPool {

	private static Dictionary<Component, List<Component>> pools = new Dictionary<Component, List<Component>>();

	public static void CreatePool<T> (T prefab) where T : Component {
		if (!pools.ContainsKey(prefab)) {
			pools[prefab] = new List<Component>();
		}
	}

	public static T Spawn<T> (T prefab, Vector3 position, Quaternion rotation) where T : Component {
		CreatePool(prefab);
		List<Component> pool = pools[prefab];
		pool.RemoveAll(item => item == null);
		Component obj = pool.Find(item => !item.gameObject.activeSelf);
		if (obj == null) {
			obj = (T)Object.Instantiate(prefab, position, rotation);
			pool.Add(obj);
		}
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.gameObject.SetActive(true);
		return (T)obj;
	}
}
