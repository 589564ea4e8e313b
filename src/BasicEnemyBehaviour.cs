using UnityEngine;

public class BasicEnemyBehaviour : EnemyBase
{
	public float posAttackDelay = 0.3f; // Delay after an attack

	protected override void OnEnterStateGotHit() {
		// plays the Hurt animation (see EnemyAnimationBehaviour.cs)
		BroadcastMessage("OnAngry", SendMessageOptions.DontRequireReceiver);
	}

	protected override void OnEnterStatePreAttack() {
		transform.LookAt(target);
	}

	protected override void OnEnterStatePosAttack() {
		BroadcastMessage("OnAngry", SendMessageOptions.DontRequireReceiver);
		// countTTL is reused here as a countdown before the enemy walks again.
		countTTL = posAttackDelay;
	}

	/* waits for the delay after an attack, then walks again */
	protected override void OnStatePosAttack() {
		countTTL -= Time.deltaTime;
		if (countTTL < 0) {
			ChangeState(EnemyStates.WALKING);
		}
	}

	/* If target is in attack range, change state to attacking */
	protected override void OnStateWalking() {

		Vector3 toRotate = target.position - transform.position;
		// Flattens the direction so the enemy turns only around the vertical axis and never tilts
		// toward a higher or lower target.
		toRotate.y = 0;
		transform.rotation = Quaternion.LookRotation(toRotate);
		// The constant down component keeps the CharacterController pressed to the ground as it
		// walks.
		moveControl.Move((transform.TransformDirection(Vector3.forward).normalized + Vector3.down) * walkSpeed * Time.deltaTime);
		
		// The trigger distance is randomised each frame between 0.5 and 1.1 times attackRange, so
		// enemies stop at different distances from the target.
		if (Vector3.Distance(transform.position, target.position) < Random.Range(0.5f, 1.1f) * attackRange) {
			ChangeState(EnemyStates.ATTACKING);
			// Only starts the sound if it is not already playing, so sounds from many enemies do
			// not pile up.
			if (soundGoingAttack != null && AudioManager.isPlaying(soundGoingAttack)==false)
				AudioManager.PlaySFX(soundGoingAttack);
		}
	}

	/* attack */
	protected override void OnEnterStateAttack() {
		transform.LookAt(target);
		// call OnAttack (EnemyAnimationBehaviour.cs)
		BroadcastMessage("OnAttack", SendMessageOptions.DontRequireReceiver);
		// Player.cs - ApplyDamage
		target.SendMessage("ApplyDamage", damage, SendMessageOptions.RequireReceiver);
		if (soundAttack != null && AudioManager.isPlaying(soundAttack) == false)
			AudioManager.PlaySFX(soundAttack);
	}

	/* If target is out of attack range, return to walking state */
	protected override void OnStateAttack() {
		// Uses the full attackRange, which is looser than the random entry distance, so the enemy
		// does not flicker in and out of the attacking state.
		if (Vector3.Distance(transform.position, target.position) > attackRange) {
			ChangeState(EnemyStates.WALKING);
		}
	}

	/* See EnemyAnimationBehaviour.cs */
	public override void OnAnimationOver() {
		base.OnAnimationOver();
	}

}
