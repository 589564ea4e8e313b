/*
 * On explosion, fires a fan of fireSpreadQtd pooled projectiles spread over fireSpreadAngle
 * degrees around the world up axis. Each shot gets the WeaponBase's damage and range and a
 * randomised speed. The throwable then removes itself, and the method fails if either the
 * projectile or the WeaponBase is absent.
 */
using UnityEngine;

public class ThrowableProjectilesBehaviour : ThrowableBase {
	
	public ProjectileBase projectile;
	public float fireSpreadAngle;
	public float fireSpreadQtd;
	
	public float projectileSpeed;
    public Vector3 positionOffset;

    public override bool Explode() {
		
		WeaponBase caller = GetComponent<WeaponBase>();
		
		if(projectile && caller) {
			if(fireSpreadQtd < 1) {
				fireSpreadQtd = 1;
			}
			
			// Angles are evenly spaced and start at minus half the fan. For example, 3 shots over
			// 30 degrees give an increment of 15 and angles of -15, 0 and 15.
			float increment = (fireSpreadQtd == 1?0:fireSpreadAngle / (fireSpreadQtd-1));
			
			float angle = (fireSpreadQtd == 1?0:-Mathf.Floor(increment * (fireSpreadQtd-1) / 2.0f));

			for(int i = 0; i < fireSpreadQtd; i++) {
				ProjectileBase shot = ReusableObjectManager.GetObject(projectile, transform.position + positionOffset) as ProjectileBase;
				shot.transform.rotation = Quaternion.identity;
				// Each angle is scaled by a random factor from 0.9 to 1.1, so the centre shot
				// stays at exactly 0.
				shot.transform.Rotate(Vector3.up, Random.Range(angle * 0.9f, angle * 1.1f));
				// Speed varies by up to 10% either way.
				shot.SetAttributes(caller.fireDamage, caller.fireRange, Random.Range(projectileSpeed * 0.9f, projectileSpeed * 1.1f), Vector3.zero);
				if(caller.useAgainstPlayer) shot.SetAgainstPlayer();
				shot.Fire ();
				
				angle += increment;
			}

			AudioManager.PlaySFX(soundFire, false);
			
			SendMessage("OnRemove", SendMessageOptions.RequireReceiver);
			
			return true;
		}
		
		Debug.LogWarning("Missing projectile or WeaponBase Component in " + gameObject.name, gameObject);
		
		return false;
	}
}
