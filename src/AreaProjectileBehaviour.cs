/*
 * Trigger handler for a spawned damage area. A player entering it takes the area's damage
 * directly, while a destructible is handed to the linked special projectile, which latches onto it
 * and drains the damage over time.
 */
using UnityEngine;

public class AreaProjectileBehaviour : AreaDamageBehaviour {
	
	public SpecialProjectileBehaviour projectile;
	
    void OnTriggerEnter(Collider other) {

		// Players are ignored unless the area was flagged to hit them. Any other collider falls
		// through to the destructible check.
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
				// The projectile works with the area's damage, handed on by the launcher.
				projectile.SetAttributes(damage, 0, 0, Vector3.zero);
				projectile.ApplyDamage(destructible);
			}
		}
	}

}
