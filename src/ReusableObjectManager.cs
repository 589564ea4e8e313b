using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pool of objects by prefab. GetObject hands out an active instance, placed, reusing one that
/// was given back through "OnRemove" (ReusableObjectBehaviour) before making a new one. The prefab
/// may be given as its GameObject or as one of its components; the same kind comes back.
/// </summary>
public class ReusableObjectManager
{
	private static Dictionary<GameObject, List<ReusableObjectBehaviour>> freeObjects = new Dictionary<GameObject, List<ReusableObjectBehaviour>>();

	public static Object GetObject(Object prefab)
	{
		Transform original = OriginalOf(prefab).transform;
		return Take(prefab, original.position, original.rotation);
	}

	public static Object GetObject(Object prefab, Vector3 position)
	{
		return Take(prefab, position, OriginalOf(prefab).transform.rotation);
	}

	/// <summary>
	/// Placed with its up axis along up.
	/// </summary>
	public static Object GetObject(Object prefab, Vector3 position, Vector3 up)
	{
		return Take(prefab, position, Quaternion.FromToRotation(Vector3.up, up));
	}

	public static void PutBack(ReusableObjectBehaviour obj)
	{
		FreeListOf(obj.original).Add(obj);
	}

	private static GameObject OriginalOf(Object prefab)
	{
		if(prefab is Component) {
			return (prefab as Component).gameObject;
		}
		return prefab as GameObject;
	}

	private static List<ReusableObjectBehaviour> FreeListOf(GameObject original)
	{
		List<ReusableObjectBehaviour> free;
		if(!freeObjects.TryGetValue(original, out free)) {
			free = new List<ReusableObjectBehaviour>();
			freeObjects[original] = free;
		}
		return free;
	}

	private static Object Take(Object prefab, Vector3 position, Quaternion rotation)
	{
		GameObject original = OriginalOf(prefab);
		List<ReusableObjectBehaviour> free = FreeListOf(original);

		// Objects given back in an earlier level were destroyed by its unload and are dropped.
		ReusableObjectBehaviour item = null;
		while(item == null && free.Count > 0) {
			item = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
		}

		GameObject obj;
		if(item != null) {
			obj = item.gameObject;
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			obj.SetActive(true);
			// A reused object starts over as a new one would: the scripts reset their state in
			// Awake and Start (and count on Start running again, e.g. DestructibleBehaviour).
			obj.BroadcastMessage("Awake", SendMessageOptions.DontRequireReceiver);
			obj.BroadcastMessage("Start", SendMessageOptions.DontRequireReceiver);
		}
		else {
			obj = Object.Instantiate(original, position, rotation) as GameObject;
			// A copy of an inactive object (a spare bomb the cowboy holds) comes out inactive.
			obj.SetActive(true);
			item = obj.GetComponent<ReusableObjectBehaviour>();
			if(!item) {
				item = obj.AddComponent<ReusableObjectBehaviour>();
			}
			item.original = original;
		}

		if(prefab is Component) {
			return obj.GetComponent(prefab.GetType());
		}
		return obj;
	}
}
