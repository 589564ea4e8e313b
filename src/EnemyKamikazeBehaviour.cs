/*
 * On the OnAttack message, spawns the optional explosion and ground effects from the reuse pool at
 * its position, then sends OnRemove, which needs a receiver.
 */
using UnityEngine;

[RequireComponent (typeof (EnemyBase))]
public class EnemyKamikazeBehaviour : MonoBehaviour {

	public GameObject explosionEFX;
	public GameObject explosionGroundEFX;
	
	private void OnAttack()
	{
		if(explosionEFX)
			ReusableObjectManager.GetObject(explosionEFX, transform.position, Vector3.up);
		if(explosionGroundEFX)
			ReusableObjectManager.GetObject(explosionGroundEFX, transform.position, Vector3.up);
			
		SendMessage("OnRemove", SendMessageOptions.RequireReceiver);
	}
}
