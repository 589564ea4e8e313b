/*
 * Plays the enemy's animation clips on the Animation component in response to messages such as
 * OnAttack, OnAngry, OnPreAttack and OnDying sent by enemy behaviours. Every frame it also checks
 * the linked enemy's state and calls enemy.OnAnimationOver once the clip for that state (dying,
 * pre-attack or attack) has stopped playing. Nothing is reported until SetEnemy has supplied the
 * enemy.
 */
using UnityEngine;

[AddComponentMenu("zalveDor/Character/Enemy Animation")]
public class EnemyAnimationBehaviour : MonoBehaviour
{
    /// <summary>
    /// Set only through SetEnemy; while it is null, Update returns at once.
    /// </summary>
    EnemyBase enemy;

    public AnimationClip walkAnimation;

    public AnimationClip angryAnimation;

    public AnimationClip attackAnimation;

    public AnimationClip dyingAnimation;

    public AnimationClip preAttackAnimation;
    /// <summary>
    /// The animation walk speed.
    /// </summary>
    public float walkAnimationSpeed = 1;

    /// <summary>
    /// The animation attack speed
    /// </summary>
    public float attackAnimationSpeed = 1;

    /// <summary>
    /// The animation preAtack speed
    /// </summary>
    public float preAttackAnimationSpeed = 1;

    // Use this for initialization
    void Start()
    {
        setUpAnimations();
    }

    public void SetEnemy(EnemyBase _enemy)
    {
        enemy = _enemy;
    }


    /// <summary>
    /// Scales playback so the clip lasts the given number of seconds: speed = clip length / length,
    /// e.g. a 2 s clip asked to last 0.5 s gets speed 4.
    /// </summary>
    public void SetAnimationLength(AnimationClip anim, float length)
    {
        animation[anim.name].speed = animation[anim.name].length / length;
    }

    /// <summary>
    /// Set up the animations.
    /// </summary>
    protected virtual void setUpAnimations()
    {
        // set up the animations

        animation.wrapMode = WrapMode.Once;

        // Walk loops on layer -1, beneath the one-shot layer-0 clips, so it shows again when they
        // finish; dying on layer 10 sits above everything.
        animation[walkAnimation.name].layer = -1;
        animation[walkAnimation.name].speed = walkAnimationSpeed;
        animation[walkAnimation.name].wrapMode = WrapMode.Loop;
        animation[angryAnimation.name].layer = 0;
        animation[angryAnimation.name].speed = walkAnimationSpeed;
        animation[angryAnimation.name].wrapMode = WrapMode.Once;
        // The pre-attack clip is optional, but every other clip field must be assigned, or reading
        // its name throws.
        if (preAttackAnimation)
        {
            animation[preAttackAnimation.name].layer = 0;
            animation[preAttackAnimation.name].speed = preAttackAnimationSpeed;
            animation[preAttackAnimation.name].wrapMode = WrapMode.Once;
        }
        animation[attackAnimation.name].layer = 0;
        animation[attackAnimation.name].speed = attackAnimationSpeed;
        animation[attackAnimation.name].wrapMode = WrapMode.Once;
        animation[dyingAnimation.name].layer = 10;
        animation[dyingAnimation.name].wrapMode = WrapMode.Once;


		// Layer 0 is synced, then everything is stopped so only the walk loop is running at the
		// start.
		animation.SyncLayer(0);
        animation.Stop();
        animation.Play(walkAnimation.name);
    }

    // Update is called once per frame
    void Update()
    {
        // DEAD ends all reporting back to the enemy.
        if (!enemy || enemy.currentState == EnemyStates.DEAD)
            return;

        // These checks run every frame, so OnAnimationOver is called again on each frame the enemy
        // stays in the state after its clip has ended.
        if (enemy.currentState == EnemyStates.DYING && !animation.IsPlaying(dyingAnimation.name))
        {
            enemy.OnAnimationOver();
        }

        // With no pre-attack clip assigned, this check never reports the end of PREATTACK.
        if (enemy.currentState == EnemyStates.PREATTACK && preAttackAnimation && !animation.IsPlaying(preAttackAnimation.name))
        {
            enemy.OnAnimationOver();
        }

        if (enemy.currentState == EnemyStates.ATTACKING && !animation.IsPlaying(attackAnimation.name))
        {
            enemy.OnAnimationOver();
        }
    }

    void OnPreAttack()
    {
        if (preAttackAnimation)
        {
            animation.CrossFade(preAttackAnimation.name);
        }
    }

    void OnAttack()
    {
        // Only warns; the attack clip still plays.
        if (enemy.attackRate <= 0)
        {
            Debug.LogWarning("damageRate set to ZERO", gameObject);
        }
        animation.CrossFade(attackAnimation.name);
    }

    void OnAngry()
    {
        animation.CrossFade(angryAnimation.name);
    }

    void OnDying()
    {
        // StopAll with a 0.1 s fade also halts the walk loop, so dying plays alone.
        animation.CrossFade(dyingAnimation.name, .1f, PlayMode.StopAll);
    }
}
