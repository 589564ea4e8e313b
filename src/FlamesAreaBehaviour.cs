/*
 * A burning area that hits each collider once when it enters. A player is hurt only when
 * useAgainstPlayer is set, and any other collider with a DestructibleBehaviour takes the damage as
 * fire damage.
 */
using UnityEngine;

public class FlamesAreaBehaviour : AreaDamageBehaviour {

    void OnTriggerEnter(Collider other) {
       	if(!useAgainstPlayer && other.CompareTag("Player")) {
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
				destructible.ApplyDamageByFire(damage);
			}
		}
    }
}
