/*
 * Every physics step, each enemy inside the area gets a PushAway call with the unit direction away
 * from the area's centre, scaled by damage.
 */
using UnityEngine;

public class AreaPushBehaviour : AreaDamageBehaviour {
	
	void OnTriggerStay(Collider other) {
		EnemyBase enemyBase = other.GetComponent<EnemyBase>();
		if(enemyBase) {
			Vector3 dir = other.transform.position - transform.position;
			dir.Normalize();
			enemyBase.PushAway(dir * damage, true);
			
			
		}
	}
}
