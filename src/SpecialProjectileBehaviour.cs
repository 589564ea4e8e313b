/*
 * A projectile that, on hitting a destructible, latches onto it and drains a total of damage at
 * the target's continuumDamageRate while lifting it upward. ApplyDamage starts the latch: it makes
 * the target kinematic, sends it GoPanic and sets the lift speed. Update then deals per-frame
 * damage until the total is reached or the target is disabled, and at that point removes the
 * projectile and clears target. With no target it flies as a plain ProjectileBase.
 */
using UnityEngine;

public class SpecialProjectileBehaviour : ProjectileBase {

    public float levitationHigh;
	
	DestructibleBehaviour target;
	
    float damageApplied;
	
    float levitationSpeed;

	// Use this for initialization
	void Start () {
        // Releases any target still held when the component starts, sending it GoIdle and putting
        // it back under gravity and physics.
        if(target) {
			target.SendMessage("GoIdle", SendMessageOptions.DontRequireReceiver);
			if(target.rigidbody) {
				target.rigidbody.useGravity = true;
				target.rigidbody.isKinematic = false;
			}
			target = null;
		}
		levitationSpeed = 0;
	}
	
	// Update is called once per frame
	public override void Update () {
		
		if(target) {
			
			float frameDamage = target.continuumDamageRate * Time.deltaTime;
			
			// Clamps the final frame so the total never exceeds damage. For example, rate 20 and
			// damage 30 at 60 fps deal about 0.33 per frame and finish after 1.5 seconds.
			frameDamage = Mathf.Min(frameDamage, damage - damageApplied);
			
			damageApplied += frameDamage;
			
	        target.ApplyDamage(frameDamage);
			
			// Once the target's life reaches zero, the lift speeds up by 1% per frame.
			if(target.getAbsoluteLife() == 0) {
				levitationSpeed *= 1.01f;
			}
			
            // A disabled target is dropped without restoring its physics or idle state.
            if(!target.enabled) {
                SendMessage("OnRemove", SendMessageOptions.RequireReceiver);
                levitationSpeed = 0;
                target = null;
                return;
            }
			
	        // levitationSpeed is zeroed before target is cleared, so the lift step below is
	        // skipped once the target is released.
	        if(damageApplied >= damage) {
                SendMessage("OnRemove", SendMessageOptions.RequireReceiver);
                levitationSpeed = 0;
                target.SendMessage("GoIdle", SendMessageOptions.DontRequireReceiver);
                if(target.rigidbody) {
                    target.rigidbody.useGravity = true;
                    target.rigidbody.isKinematic = false;
                }
                target = null;
            }
			
			if(levitationSpeed > 0) {
				target.transform.Translate(Vector3.up * levitationSpeed * Time.deltaTime, Space.World);
				// The projectile rides one unit above the target.
				transform.position = target.transform.position + Vector3.up;
			}
			
		} else {
			base.Update();
		}
	}
	
    /// <summary>
    /// Works on the target field, set from the parameter (AreaProjectileBehaviour hands its own).
    /// </summary>
    public void ApplyDamage(DestructibleBehaviour _target) {
        target = _target;
        if(target.rigidbody) {
            target.rigidbody.isKinematic = true;
        }
		damageApplied = 0;
		// The lift speed grows with the total damage and falls with the drain rate. For example,
		// levitationHigh 2, damage 30 and rate 20 give 3 units per second.
		levitationSpeed = levitationHigh * damage / target.continuumDamageRate;

		target.SendMessage("GoPanic", false, SendMessageOptions.DontRequireReceiver);
		// Points the projectile straight up while it is latched.
		transform.rotation = Quaternion.LookRotation(Vector3.up);
    }

    void OnTriggerEnter(Collider other) {
        if(!isFired) {
            return;
        }

        // A projectile already holding a target ignores further hits, and terrain never counts as
        // a hit.
        if(target || (!useAgainstPlayer && other.CompareTag("Player")) || 
        other.CompareTag("Terrain")) {
            return;
        }

        if(other.CompareTag("Player")) {
            CharacterLivingBehaviour pc = other.GetComponent<CharacterLivingBehaviour>();
            if(pc) {
                pc.ApplyDamage(damage);
            }
        } else {
            target = other.GetComponent<DestructibleBehaviour>();
            if(target) {
                ApplyDamage(target);
            }
        }
		
		if(particleOnHitPrefab) ReusableObjectManager.GetObject(particleOnHitPrefab, transform.position, Vector3.up);
		
        // The projectile is removed only if nothing was latched. A latched projectile stays until
        // Update ends the drain.
        if(target == null) {
            if(gameObject.active) {
                SendMessage("OnRemove", SendMessageOptions.RequireReceiver);
            }
        }
    }
}
