using UnityEngine;

/// <summary>
/// Keeps the closest object of objectsTag within autoAimRange while the player chose auto aim
/// (PlayerStatsController.useAutoAim); the cowboy turns to it when it fires.
/// </summary>
public class ClosestAutoAim : MonoBehaviour
{
	public string objectsTag;
	public float autoAimRange = 10;

	public GameObject closestObject { get; private set; }

	protected virtual void Start()
	{
		closestObject = null;
	}

	void Update()
	{
		if(PlayerStatsController.useAutoAim) {
			closestObject = FindClosestObject();
		}
		else {
			closestObject = null;
		}
	}

	protected virtual GameObject FindClosestObject()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag(objectsTag);
		GameObject closest = null;
		float sqrRadius = autoAimRange * autoAimRange;
		Vector3 position = transform.position;
		foreach (GameObject go in gos)
		{
			float curDistance = (go.transform.position - position).sqrMagnitude;
			if (curDistance < sqrRadius)
			{
				closest = go;
				sqrRadius = curDistance;
			}
		}
		return closest;
	}
}
