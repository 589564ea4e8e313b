/*
 * Basic projectile hit handling. Once fired, it damages a player (only when aimed at them) or any
 * destructible it enters, spawns the hit particle, and may remove itself.
 */
using UnityEngine;

public class ProjectileBehaviour : ProjectileBase {

    public bool destroyOnCollider = true;
    
    void OnTriggerExit(Collider other) {
    }

    void OnTriggerEnter(Collider other) {
        if(!isFired || (!useAgainstPlayer && other.CompareTag("Player"))) {
            return;
        }

        if(other.CompareTag("Player")) {
            CharacterLivingBehaviour pc = other.GetComponent<CharacterLivingBehaviour>();
            if(pc) {
                pc.ApplyDamage(damage);
            }
        } else {
            DestructibleBehaviour destructible = other.GetComponent<DestructibleBehaviour>();
            if(destructible) {
                destructible.ApplyDamage(damage);
                // Destructibles also get a hit effect at the projectile's position.
                destructible.ApplyDamageEFX(transform.position);
            }
        }

		if(particleOnHitPrefab) ReusableObjectManager.GetObject(particleOnHitPrefab, transform.position, Vector3.up);
		
        // With destroyOnCollider set, the shot is removed on any non-terrain hit. Without it, the
        // first clause matches only terrain, which the inner check then excludes, so the shot is
        // never removed here and keeps flying.
        if((!destroyOnCollider && other.CompareTag("Terrain")) ||
           (destroyOnCollider)) {
            if(!other.CompareTag("Terrain")) {
                if(gameObject.active) {
                    SendMessage("OnRemove", SendMessageOptions.RequireReceiver);
                }
            }
        }
    }
}
