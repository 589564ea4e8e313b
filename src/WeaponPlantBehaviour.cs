/*
 * Drops one pooled copy of this object's ThrowableBase at the cowboy's position, carrying the full
 * fire damage.
 */
using UnityEngine;

[RequireComponent(typeof(ThrowableBase))]
public class WeaponPlantBehaviour : WeaponBase {

	public bool fireAlreadyArmed;

	public override bool DoFire(Vector3 relVelocity, Transform direction){
		ThrowableBase item = (ReusableObjectManager.GetObject(GetComponent<ThrowableBase>(), 
		                                                      cowboy.transform.position, Vector3.up) as ThrowableBase);

		item.SetAttributes(fireDamage, fireRange);
		item.Fire(fireAlreadyArmed);

		// Made kinematic only after Fire, so physics no longer moves it from where it was dropped.
		if (item.rigidbody) item.rigidbody.isKinematic = true;

		return true;
	}

}
