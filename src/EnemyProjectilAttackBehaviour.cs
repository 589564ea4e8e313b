/*
 * Ranged enemy shooting pooled projectiles. Entering pre-attack takes a projectile if none is held
 * and parents it to handBone. FireAttack detaches it, aims it along the enemy's heading,
 * configures it against the player and fires it. It then drops the reference so the next shot
 * fetches a new one.
 */
using UnityEngine;

public class EnemyProjectilAttackBehaviour : EnemyFarAwayAttackBehaviour {

	public ProjectileBase projectile;
	public float projectileSpeed;
	public Transform handBone;
	
	private ProjectileBase clone;
	
	protected override void OnEnterStatePreAttack ()
	{
		base.OnEnterStatePreAttack ();
		
		if(clone == null)
			clone = ReusableObjectManager.GetObject(projectile) as ProjectileBase;
			
		clone.transform.parent = handBone;
		clone.transform.localPosition = Vector3.zero;
		clone.transform.localRotation = Quaternion.identity;
		clone.transform.localScale = Vector3.one;
	}
	
	protected override void FireAttack()
	{
		// Shots while threatening skip pre-attack, so nothing may be held here yet.
		if(clone == null)
			clone = ReusableObjectManager.GetObject(projectile) as ProjectileBase;
		
		clone.transform.parent = null;
		clone.transform.position = handBone.position;
		clone.transform.rotation = transform.rotation;
		clone.transform.localScale = Vector3.one;
		
		clone.SetAttributes(damage, attackRange, projectileSpeed, Vector3.zero);
		clone.SetAgainstPlayer();
		clone.Fire();
		
		clone = null;
		AudioManager.PlaySFX(soundAttack);
	}
}
