/*
 * Throws pooled copies of this object's ThrowableBase in a fan, splitting damage evenly among
 * them; the required ThrowableBase is what the pool copies.
 */
using UnityEngine;

[RequireComponent(typeof(ThrowableBase))]
public class WeaponConsumableBehaviour : WeaponBase {

	public float pitchAngle;

	public bool fireAlreadyArmed;

	public override bool DoFire(Vector3 relVelocity, Transform direction){
		if (fireSpreadQtd < 1) fireSpreadQtd = 1;

		// The fan starts at -floor(fireSpreadAngle) and steps evenly, e.g. angle 10 with three
		// items gives -10, 0 and 10 degrees; a single item flies straight.
		float angleRotateStep = (fireSpreadQtd == 1) ? 0 : fireSpreadAngle * 2 / (fireSpreadQtd - 1);
		float angleCurrent = (fireSpreadQtd == 1) ? 0 : -(Mathf.Floor(angleRotateStep * (fireSpreadQtd - 1) / 2));

		for (int i=0; i < fireSpreadQtd; i++){
			ThrowableBase item = (ReusableObjectManager.GetObject(GetComponent<ThrowableBase>(), transform.position) as ThrowableBase);
			
			item.SetAttributes(fireDamage / fireSpreadQtd, fireRange);

			// Aiming at the cowboy itself copies its facing, any other target is looked at
			// directly; the item then tilts up by pitchAngle and its fan angle is jittered by up
			// to 10%.
			if (direction == cowboy.transform) item.transform.rotation = direction.rotation;
			else item.transform.LookAt(direction);

			item.transform.Rotate(Vector3.right, -pitchAngle);
			item.transform.Rotate(Vector3.up, Random.Range(angleCurrent * 0.9f, angleCurrent * 1.1f));

			item.rigidbody.velocity = item.transform.TransformDirection(new Vector3(0, 0, 
			                                                                     Random.Range(fireSpeed * 0.9f, fireSpeed * 1.1f)));

			item.Fire(fireAlreadyArmed);

			angleCurrent += angleRotateStep;
		}

		return true;
	}

}
