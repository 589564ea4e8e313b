using UnityEngine;

/// <summary>
/// Base of the enemies: a state machine over EnemyStates. ChangeState runs the enter hook of the
/// new state, Update runs OnStateAny and then the hook of the current state; the subclasses
/// override the hooks. IDLE walks again at once, GOTHIT waits gotHitDelay, PANIC waits for
/// "GoIdle", DYING waits for the dying clip and DEAD gives the enemy back to its pool.
/// </summary>
public class EnemyBase : MonoBehaviour {

	public float attackRange = 2;
	public float attackRate = 1;
	public float walkSpeed = 2;
	// Sent to the target as "ApplyDamage".
	public float damage = 1;
	public float contactDistance = 1;
	public float gotHitDelay = 0.5f; // Delay after a hit

	public AudioClip soundGoingAttack;
	public AudioClip soundAttack;

	public EnemyStates currentState { get; protected set; }

	// True until the first Start is over; a pooled enemy runs Start again each time it is reused.
	protected bool firstTime = true;
	// Countdown of the current state.
	protected float countTTL;

	protected Transform target;
	protected CharacterController moveControl;
	protected EnemyAnimationBehaviour animator;

	protected virtual void Start () {
		// Walk speed scales once, on the first Start and Normal difficulty only.
		if(firstTime && PlayerStatsController.GetDifficulty() == CowboyInGameControl.DifficultyModifier.Normal)
		{
			walkSpeed *= CowboyInGameControl.instance.enemiesSpeedMultiply.Evaluate(PlayerStatsController.playerXP);
		}

		target = CowboyInGameControl.instance.cowboy.transform;
		moveControl = GetComponent<CharacterController>();
		animator = GetComponent<EnemyAnimationBehaviour>();
		if(animator)
			animator.SetEnemy(this);

		ChangeState(EnemyStates.IDLE);
		firstTime = false;
	}

	void Update () {
		OnStateAny();

		switch(currentState)
		{
		case EnemyStates.IDLE:
			if(target)
				ChangeState(EnemyStates.WALKING);
			break;
		case EnemyStates.WALKING:
			OnStateWalking();
			break;
		case EnemyStates.THREATENING:
			OnStateThreatening();
			break;
		case EnemyStates.PREATTACK:
			OnStatePreAttack();
			break;
		case EnemyStates.ATTACKING:
			OnStateAttack();
			break;
		case EnemyStates.POSATTACK:
			OnStatePosAttack();
			break;
		case EnemyStates.RUNNINGAWAY:
			OnStateRunningAway();
			break;
		case EnemyStates.GOTHIT:
			countTTL -= Time.deltaTime;
			if(countTTL < 0)
				ChangeState(EnemyStates.WALKING);
			break;
		}
	}

	/// <summary>
	/// Sets the state first and then runs its enter hook, so a hook may change the state again.
	/// </summary>
	public void ChangeState(EnemyStates newState) {
		currentState = newState;

		switch(newState)
		{
		case EnemyStates.WALKING:
			OnEnterStateWalking();
			break;
		case EnemyStates.THREATENING:
			OnEnterStateThreatening();
			break;
		case EnemyStates.PREATTACK:
			OnEnterStatePreAttack();
			break;
		case EnemyStates.ATTACKING:
			OnEnterStateAttack();
			break;
		case EnemyStates.POSATTACK:
			OnEnterStatePosAttack();
			break;
		case EnemyStates.RUNNINGAWAY:
			OnEnterStateRunningAway();
			break;
		case EnemyStates.GOTHIT:
			countTTL = gotHitDelay;
			OnEnterStateGotHit();
			break;
		case EnemyStates.DYING:
			// plays the dying animation (see EnemyAnimationBehaviour.cs)
			BroadcastMessage("OnDying", SendMessageOptions.DontRequireReceiver);
			break;
		case EnemyStates.DEAD:
			// back to the pool (ReusableObjectManager)
			SendMessage("OnRemove", SendMessageOptions.RequireReceiver);
			break;
		}
	}

	protected virtual void OnStateAny() {}

	protected virtual void OnEnterStateWalking() {}
	protected virtual void OnStateWalking() {}

	protected virtual void OnEnterStateThreatening() {}
	protected virtual void OnStateThreatening() {}

	protected virtual void OnEnterStatePreAttack() {}
	protected virtual void OnStatePreAttack() {}

	protected virtual void OnEnterStateAttack() {}
	protected virtual void OnStateAttack() {}

	protected virtual void OnEnterStatePosAttack() {}
	protected virtual void OnStatePosAttack() {}

	protected virtual void OnEnterStateRunningAway() {}
	protected virtual void OnStateRunningAway() {}

	protected virtual void OnEnterStateGotHit() {}

	/// <summary>
	/// Called by EnemyAnimationBehaviour when the clip of the current state is over.
	/// </summary>
	public virtual void OnAnimationOver() {
		switch(currentState)
		{
		case EnemyStates.PREATTACK:
			ChangeState(EnemyStates.ATTACKING);
			break;
		case EnemyStates.ATTACKING:
			ChangeState(EnemyStates.POSATTACK);
			break;
		case EnemyStates.DYING:
			ChangeState(EnemyStates.DEAD);
			break;
		}
	}

	/// <summary>
	/// Moves the enemy by force per second (called each physics step while a push lasts); a hurt
	/// push also makes it a hit enemy.
	/// </summary>
	public void PushAway(Vector3 force, bool hurt) {
		moveControl.Move(force * Time.deltaTime);
		if(hurt && currentState <= EnemyStates.GOTHIT)
			ChangeState(EnemyStates.GOTHIT);
	}

	/* DestructibleBehaviour.cs, SpecialProjectileBehaviour.cs: the fire or the levitation is over */
	void GoIdle() {
		if(currentState < EnemyStates.DYING)
			ChangeState(EnemyStates.IDLE);
	}

	/* SpecialProjectileBehaviour.cs: the enemy is held and does nothing until GoIdle; an angry one plays its Hurt animation */
	void GoPanic(bool angry) {
		if(currentState < EnemyStates.DYING)
		{
			ChangeState(EnemyStates.PANIC);
			if(angry)
				BroadcastMessage("OnAngry", SendMessageOptions.DontRequireReceiver);
		}
	}

	/* DestructibleBehaviour.cs: a hit stops what the enemy does; a panicking, dying or dead one stays so */
	void OnDamage() {
		if(currentState <= EnemyStates.GOTHIT)
			ChangeState(EnemyStates.GOTHIT);
	}

	/* DestructibleBehaviour.cs: no life left */
	void OnDestroyed() {
		if(currentState < EnemyStates.DYING)
			ChangeState(EnemyStates.DYING);
	}
}
