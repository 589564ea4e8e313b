/*
 * Melee enemy that circles its target before charging. It walks in until within 0.8 to 1.2 times
 * attackRange, then strafes sideways, left or right at random, while facing the target. It charges
 * after maxTime2WaitBeforeAttack, or sooner once minTime2WaitBeforeAttack has passed and it is
 * lined up behind the target. The charge lasts until contact, where it sends ApplyDamage, then it
 * backs off to 1.5 to 2 times attackRange and goes IDLE. Threatening also ends in IDLE if the
 * target gets beyond 1.2 times attackRange.
 */
using UnityEngine;

public class EnemySurroundAndHitBehaviour : EnemyBase {

	public float attackSpeed;
	public float attackAngle;
	public float surroundSpeed;
	public float moveAwaySpeed;
	public float minTime2WaitBeforeAttack;
	public float maxTime2WaitBeforeAttack;
	
	private float randomRange = 1f;
	private bool surroundLeft;
	
	protected override void Start()
	{
		if(firstTime && PlayerStatsController.GetDifficulty() == CowboyInGameControl.DifficultyModifier.Normal)
		{
			// One multiplier scales all three of these speeds; walkSpeed is left unscaled here.
			float speedMultiplier = CowboyInGameControl.instance.enemiesSpeedMultiply.Evaluate(PlayerStatsController.playerXP);
			attackSpeed *= speedMultiplier;
			surroundSpeed *= speedMultiplier;
			moveAwaySpeed *= speedMultiplier;
		}
		base.Start ();
	}
	
	protected override void OnEnterStateWalking ()
	{
		randomRange = Random.Range(0.8f, 1.2f);
	}
	
	protected override void OnStateWalking ()
	{
		transform.LookAt(target);
		moveControl.Move((transform.TransformDirection(Vector3.forward).normalized + Vector3.down) * walkSpeed * Time.deltaTime);

		if(target && Vector3.Distance(transform.position, target.position) < randomRange * attackRange)
		{
			ChangeState(EnemyStates.THREATENING);
		}
	}

	protected override void OnEnterStateThreatening ()
	{
		surroundLeft = Random.value > 0.5f;
		randomRange = Random.Range(1, 1.3f);
		// Here countTTL stores when threatening began, a timestamp rather than a countdown.
		countTTL = Time.time;
	}
	
	protected override void OnStateThreatening ()
	{
		// The enemy faces the target, so a small angle between both forwards means the target
		// faces away from it. With min 1 s, max 3 s, attackAngle 30 and a roll of 1.2, it charges
		// after 1 s once under 36 degrees, and at 3 s regardless.
		if(countTTL + maxTime2WaitBeforeAttack < Time.time 
			|| ((countTTL + minTime2WaitBeforeAttack < Time.time) && randomRange*attackAngle > Vector3.Angle(transform.TransformDirection(Vector3.forward),target.transform.TransformDirection(Vector3.forward))))
		{
			ChangeState(EnemyStates.PREATTACK);
		}
		if(Vector3.Distance(transform.position, target.position) > 1.2f * attackRange)
		{
			ChangeState(EnemyStates.IDLE);
		}
		
		transform.LookAt(target);
		Vector3 direction = surroundLeft ? Vector3.left : Vector3.right;
		moveControl.Move((transform.TransformDirection(direction).normalized + Vector3.down) * surroundSpeed * Time.deltaTime);
	}

	protected override void OnEnterStatePreAttack()
	{
		if(soundGoingAttack != null && !AudioManager.isPlaying(soundGoingAttack))
			AudioManager.PlaySFX(soundGoingAttack);
	}

	protected override void OnStatePreAttack ()
	{
		transform.LookAt(target);
		moveControl.Move((transform.TransformDirection(Vector3.forward).normalized + Vector3.down)  * attackSpeed * Time.deltaTime);
		if(Vector3.Distance(transform.position, target.position) <= contactDistance)
		{
			ChangeState(EnemyStates.ATTACKING);
		}
	}

	protected override void OnEnterStateAttack ()
	{
		BroadcastMessage("OnAttack", SendMessageOptions.DontRequireReceiver);
		// RequireReceiver makes Unity log an error if the target has no ApplyDamage handler.
		target.SendMessage("ApplyDamage", damage, SendMessageOptions.RequireReceiver);
		
		if(soundAttack != null && !AudioManager.isPlaying(soundAttack))
			AudioManager.PlaySFX(soundAttack, true);
	}
	
	protected override void OnEnterStatePosAttack ()
	{
		randomRange = Random.Range(1.5f, 2);
	}
	
	protected override void OnStatePosAttack ()
	{
		transform.LookAt(target);
		// Turning 180 degrees after facing the target makes forward motion point straight away
		// from it.
		transform.Rotate(Vector3.up, 180);
		moveControl.Move((transform.TransformDirection(Vector3.forward).normalized + Vector3.down) * moveAwaySpeed * Time.deltaTime);
		if(Vector3.Distance(transform.position, target.position) > randomRange * attackRange)
		{
			ChangeState(EnemyStates.IDLE);
		}		
	}
}
