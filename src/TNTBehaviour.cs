/*
 * Bomb explosion. It spawns the explosion effect and sends ApplyDamage to every collider within
 * range on the layers chosen in ThrowableBase.Awake. It then removes itself, plays its sound and
 * reports success.
 */
using UnityEngine;

/// <summary>
/// Bomb.
/// </summary>
[AddComponentMenu("zalveDor/TNT")]
public class TNTBehaviour : ThrowableBase {
	public GameObject explosion;
	
	public override bool Explode() {
		
		if(explosion)
			ReusableObjectManager.GetObject(explosion, transform.position, Vector3.up);
		
        Collider[] targets = Physics.OverlapSphere(transform.position, range, layerMask);
        foreach(Collider target in targets) {

			float targetDamage = damage;
			
			if(linearDamageDecay) {
            	// Linear falloff by distance. A target at half range gets half damage, and one at
            	// or beyond range gets none.
            	targetDamage *= Mathf.Max(0, 1 -(Vector3.Distance(transform.position, target.transform.position) / range));
			}
            target.SendMessage("ApplyDamage", targetDamage, SendMessageOptions.DontRequireReceiver);
        }
		
        if(gameObject.active) {
            SendMessage("OnRemove", SendMessageOptions.RequireReceiver);
        }
		
		AudioManager.PlaySFX(soundFire, false);
		
		return true;
	}
}
