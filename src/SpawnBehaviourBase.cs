using UnityEngine;

/// <summary>
/// Base of the spawners: at once and then every spawnInterval seconds it takes a group of
/// groupSize objects of one of its prefabs, picked at random, from the pool and places each with
/// SetNewObjectTranform. The first of a group takes a new place, the others join it (grouped); a
/// group stops at the first object that finds no place, which goes back to the pool.
/// </summary>
public class SpawnBehaviourBase : MonoBehaviour {

	public SpawnObject[] spawnObjects;
	public float spawnInterval = 5;
	public int groupSize = 1;

	private float timeToSpawn = 0;

	void Update () {
		timeToSpawn -= Time.deltaTime;
		if (timeToSpawn <= 0) {
			timeToSpawn = spawnInterval;
			SpawnGroup ();
			}
		}

	void SpawnGroup () {
		SpawnObject prefab = spawnObjects[Random.Range (0, spawnObjects.Length)];
		for (int i = 0; i < groupSize; i++) {
			SpawnObject obj = ReusableObjectManager.GetObject (prefab) as SpawnObject;
			if (!SetNewObjectTranform (obj, i > 0)) {
				obj.SendMessage ("OnRemove", SendMessageOptions.RequireReceiver);
				return;
				}
			}
		}

	/// <summary>
	/// Places a new object; returns false when there is no place for it. Here: at the spawner.
	/// </summary>
	public virtual bool SetNewObjectTranform (SpawnObject obj, bool grouped) {
		obj.transform.position = transform.position;
		obj.transform.rotation = transform.rotation;
		return true;
		}

	/// <summary>
	/// The cowboy, whom the objects are placed around.
	/// </summary>
	protected Transform GetPointOfInterest () {
		return CowboyInGameControl.instance.cowboy ? CowboyInGameControl.instance.cowboy.transform : null;
		}
	}
