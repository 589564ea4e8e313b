/*
 * Ranged enemy logic built on EnemyBase's state hooks, with the shot left to subclasses through
 * FireAttack. The enemy walks in, waits a random pre-attack time, then shoots bursts by cycling
 * ATTACKING and POSATTACK. After fireBurstAmount shots it runs off at an angle and goes IDLE.
 * Whenever the target comes inside panicRange before the run-away state, it switches to
 * THREATENING. There it backs off while firing at twice the attack rate until it is far enough to
 * walk again.
 */
using UnityEngine;

public abstract class EnemyFarAwayAttackBehaviour : EnemyBase
{
	public float panicRange;
	public int fireBurstAmount;
	public float moveAwaySpeed;
	public float minTime2WaitBeforeAttack;
	public float maxTime2WaitBeforeAttack;
	
	/// <summary>
	/// Meaning depends on state: an absolute stop distance while walking, a multiplier on
	/// panicRange when threatening, and a multiplier on attackRange when running away.
	/// </summary>
	private float randomRange = 1f;
	private bool surroundLeft;
	private float lastTimeFired;

	private int fireQtd;

	protected override void Start()
	{
		// Only moveAwaySpeed gets the XP-based multiplier, and only when firstTime is set and
		// difficulty is Normal.
		if(firstTime && PlayerStatsController.GetDifficulty() == CowboyInGameControl.DifficultyModifier.Normal)
		{
			moveAwaySpeed *= CowboyInGameControl.instance.enemiesSpeedMultiply.Evaluate(PlayerStatsController.playerXP);
		}
		base.Start ();
	}
	
	protected override void OnStateAny ()
	{
		// Uses the enum's numeric order, so a fleeing enemy, and any state ordered after fleeing,
		// keeps going instead of panicking.
		if(target && currentState < EnemyStates.RUNNINGAWAY && Vector3.Distance(transform.position, target.position) < panicRange)
		{
			ChangeState(EnemyStates.THREATENING);
		}
	}
	
	protected override void OnEnterStateWalking ()
	{
		randomRange = Random.Range(0.6f, 0.95f) * attackRange;
		// Keeps the stop distance beyond panicRange: with attackRange 20 and panicRange 10, a roll
		// of 0.6 gives 12, raised to 12.5. Reaching PREATTACK therefore doesn't trip the panic
		// check at once.
		randomRange = Mathf.Max(randomRange, panicRange * 1.25f);
		lastTimeFired = 0;
		fireQtd = 0;
	}

	protected override void OnStateWalking()
	{
		transform.LookAt(target);
		moveControl.Move((transform.TransformDirection(Vector3.forward).normalized + Vector3.down) * walkSpeed * Time.deltaTime);

		if(target && Vector3.Distance(transform.position, target.position) < randomRange)
		{
			ChangeState(EnemyStates.PREATTACK);
		}
	}
	
	protected override void OnEnterStateThreatening ()
	{
		randomRange = Random.Range(1f, 1.3f);
		// Makes the attack clip half the attack period, matching the 0.5/attackRate firing
		// interval used while threatening.
		animator.SetAnimationLength(animator.attackAnimation, 0.5f / attackRate);
	}

	protected override void OnStateThreatening ()
	{
		transform.LookAt(target);
		moveControl.Move((transform.TransformDirection(Vector3.back).normalized + Vector3.down) * moveAwaySpeed * Time.deltaTime);
		BroadcastMessage("OnAttack", SendMessageOptions.DontRequireReceiver);
		// Exit uses a raised threshold; with panicRange 10 and a roll of 1.2, walking resumes only
		// beyond 12.
		if(Vector3.Distance(transform.position, target.position) > panicRange * randomRange)
		{
			ChangeState(EnemyStates.WALKING);
		}
		else if(lastTimeFired + 0.5f/attackRate < Time.time)
		{
			FireAttack();
			lastTimeFired = Time.time;
		}
	}
	
	protected override void OnEnterStatePreAttack ()
	{
		transform.LookAt(target);
		// Pre-attack length is the random wait before shooting, so each enemy's timing differs;
		// without a pre-attack clip OnStatePreAttack counts the wait down.
		countTTL = Random.Range(minTime2WaitBeforeAttack, maxTime2WaitBeforeAttack);
		if(animator.preAttackAnimation)
			animator.SetAnimationLength(animator.preAttackAnimation, countTTL);
		BroadcastMessage("OnPreAttack", SendMessageOptions.DontRequireReceiver);
		AudioManager.PlaySFX(soundGoingAttack);
	}
	
	protected override void OnStatePreAttack ()
	{
		countTTL -= Time.deltaTime;
		// With a pre-attack clip this only counts down and leaves the state change to other code.
		if(!animator.preAttackAnimation && countTTL < 0)
			ChangeState(EnemyStates.ATTACKING);
	}
	
	protected override void OnEnterStateAttack ()
	{
		++fireQtd;
		transform.LookAt(target);
		FireAttack();
		animator.SetAnimationLength(animator.attackAnimation, 1/attackRate);
		BroadcastMessage("OnAttack", SendMessageOptions.DontRequireReceiver);
	}
	
	protected override void OnEnterStatePosAttack ()
	{
		// With fireBurstAmount 3 the sequence is ATTACK, POSATTACK, ATTACK, POSATTACK, ATTACK,
		// then POSATTACK moves on to RUNNINGAWAY. The count is reset on walking entry.
		if(fireQtd == fireBurstAmount)
			ChangeState(EnemyStates.RUNNINGAWAY);
		else
			ChangeState(EnemyStates.ATTACKING);
	}
	
	protected override void OnEnterStateRunningAway ()
	{
		randomRange = Random.Range(0.8f, 1.2f);
		transform.LookAt(target);
		int sign = Random.value < 0.5f? 1 : -1;
		int angle = Random.Range(45, 75);
		angle *= sign;
		// Heading is fixed here, 45 to 74 degrees off the line to the target (the integer
		// Random.Range excludes 75), left or right at random. With attackRange 20 and a roll of
		// 1.1, it stops beyond 22.
		transform.Rotate(Vector3.up, angle);
	}
	
	protected override void OnStateRunningAway ()
	{
		moveControl.Move((transform.TransformDirection(Vector3.forward).normalized + Vector3.down) * moveAwaySpeed * Time.deltaTime);
		BroadcastMessage("OnAngry", SendMessageOptions.DontRequireReceiver);
		if(target && Vector3.Distance(transform.position, target.position) > (randomRange * attackRange))
		{
			ChangeState(EnemyStates.IDLE);
		}
	}
	
	protected abstract void FireAttack();
}
