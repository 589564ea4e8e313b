/*
 * Ranged enemy that fires through a weapon instance. Start picks one weapons entry by weighted
 * roll and mounts a copy under gunBone, aimed at the player, with fireDamage scaled by
 * damageFactor. Attack range and weapon range are then synced in one direction.
 */
using UnityEngine;

public class EnemyWithWeaponBehaviour : EnemyFarAwayAttackBehaviour {

	[System.Serializable]
	public class WeaponsChance{
		public WeaponBase weapon;
		public float chance = 1;
		public float damageFactor = 0.5f;
	}
	
	public WeaponsChance[] weapons;
	public Transform gunBone;
	public bool useWeaponRange;
	
	private WeaponBase myWeapon;

	protected override void Start()
	{
		base.Start ();
		// Skips setup when a weapon already exists, so no second copy is mounted.
		if(!myWeapon)
		{
			float totalChance = 0;
			foreach (WeaponsChance wc in weapons) {
				totalChance += wc.chance;
			}
			float chance = Random.Range(0, totalChance);
			
			float chanceSoFar = 0;
			WeaponsChance wpc = null;
			foreach (WeaponsChance wc in weapons) {
				
				// Both bounds are inclusive, so a roll of exactly 0, of a boundary or of the total
				// (also with all chances 0) still picks an entry.
				if(chance >= chanceSoFar && chance <= wc.chance + chanceSoFar)
				{
					wpc = wc;
					break;
				}
				chanceSoFar += wc.chance;
			}
			
			myWeapon = Instantiate(wpc.weapon) as WeaponBase;
			myWeapon.transform.parent = gunBone;
			myWeapon.transform.localPosition = Vector3.zero;
			myWeapon.transform.localRotation = Quaternion.identity;
			myWeapon.SetAgainstPlayer();
			myWeapon.fireDamage = myWeapon.fireDamage * wpc.damageFactor;
			
			// attackRange drives the walking and fleeing distances, so copying the weapon's range
			// changes the movement as well.
			if(useWeaponRange)
			{
				attackRange = myWeapon.fireRange;
			}
			else
			{
				myWeapon.fireRange = attackRange;
			}
			
		}
	}
	
	protected override void FireAttack ()
	{
		if(myWeapon)
			myWeapon.DoFire(moveControl.velocity, transform);
		else
		{
			Debug.LogWarning("Enemy firing without weapon!!", gameObject);
		}
	}
}
