/*
 * Places a spawned object a fixed distance along world forward from the point of interest, facing
 * it, and fails without one.
 */
using UnityEngine;

public class SpawnInFrontBehaviour : SpawnBehaviourBase {
	public float distance;	

	public override bool SetNewObjectTranform (SpawnObject obj, bool grouped) {
		Transform target = GetPointOfInterest ();
		if (target==null)
			return false;

		obj.transform.position = target.position + Vector3.forward*distance;
		obj.transform.LookAt (target);

		return true;
		}
	}
