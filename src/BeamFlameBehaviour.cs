/*
 * Gives a flame beam one hit per entry instead of continuous contact. The overridden stay handler
 * does nothing, so damage comes only from OnTriggerEnter while the beam is firing.
 */
using UnityEngine;

public class BeamFlameBehaviour : BeamBehaviour {
	
	protected override void OnTriggerStay(Collider other) {
		return;
	}
	
    void OnTriggerEnter(Collider other) {
       	// Terrain is always skipped, and the player is skipped when not targeted.
       	if(!isFiring || (!useAgainstPlayer && other.CompareTag("Player")) || other.CompareTag("Terrain")) {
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
				// Destructibles take fire damage rather than plain damage.
				destructible.ApplyDamageByFire(damage);
			}
		}
    }
}
