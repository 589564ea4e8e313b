using UnityEngine;

/// <summary>
/// A beam that hurts what stays in its trigger while it is firing: damage is per second.
/// Terrain is never hit, and the player only when useAgainstPlayer is set.
/// </summary>
[RequireComponent(typeof(Collider))]
public class BeamBehaviour : MonoBehaviour {

	public float damage;
	public bool useAgainstPlayer;
	public bool isFiring;

	protected virtual void OnTriggerStay(Collider other) {
		if(!isFiring || (!useAgainstPlayer && other.CompareTag("Player")) || other.CompareTag("Terrain")) {
			return;
		}

		if(other.CompareTag("Player")) {
			CharacterLivingBehaviour pc = other.GetComponent<CharacterLivingBehaviour>();
			if(pc) {
				pc.ApplyDamage(damage * Time.deltaTime);
			}
		} else {
			DestructibleBehaviour destructible = other.GetComponent<DestructibleBehaviour>();
			if(destructible) {
				destructible.ApplyDamage(damage * Time.deltaTime);
			}
		}
	}
}
