/*
 * A throwable that, on explosion, places a pooled damage area at its position plus positionOffset,
 * passing on its timeToLive and damage and sizing the area's collider to range. It then either
 * removes itself at once or counts down its own timeToLive in Update before removal. hasExploded
 * lets Explode succeed only once.
 */
using UnityEngine;


[AddComponentMenu("zalveDor/Area Damage Launcher")]
public class ThrowableAreaDamage : ThrowableBase {
	
	public AreaDamageBehaviour areaDamage;
	public float timeToLive;
	public bool destroyImediate;
	public Vector3 positionOffset;
	
	private float ttl = 0;
	private bool hasExploded = false;
	
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
		
		ttl = 0;
		hasExploded = false;
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		
		if(hasExploded && !destroyImediate) {
			ttl -= Time.deltaTime;
			
			if(ttl <= 0) {
				SendMessage("OnRemove", SendMessageOptions.RequireReceiver);
			}
		}
	}
	
	public override bool Explode() {
		
		if(hasExploded) return false;
		
		if(areaDamage) {
			AreaDamageBehaviour area = ReusableObjectManager.GetObject(areaDamage, transform.position + positionOffset, Vector3.up) as AreaDamageBehaviour;
			area.timeToLive = timeToLive;
			area.damage = damage;
			area.collider.enabled = true;
			// Both branches resize, so the collider is set to range whatever its current size.
			if(area.collider.bounds.size.x <= range) SetColliderSize(area.collider);
			else SetColliderSize(area.collider);
			
			AudioManager.PlaySFX(soundFire, false);
			
			if(destroyImediate) SendMessage("OnRemove", SendMessageOptions.RequireReceiver);
			else ttl = timeToLive;
			
			hasExploded = true;
			// Clearing activated stops ThrowableBase.Update from calling Explode again.
			activated = false;
			
			return true;
		}
		
		Debug.LogWarning("Missing AreaDamage in " + gameObject.name, gameObject);
		return false;
	}
	
	void SetColliderSize (Collider obj) {			
		// A box gets range as each side length, while a sphere or capsule gets range as its
		// radius. Any other collider type keeps its size.
		if(obj.GetType() ==  typeof(BoxCollider)) {
			(obj as BoxCollider).size = new Vector3(range, range, range);
		} else if(obj.GetType() ==  typeof(SphereCollider)) {
			(obj as SphereCollider).radius = range;
		} else if(obj.GetType() ==  typeof(CapsuleCollider)) {
			(obj as CapsuleCollider).radius = range;
		}
	}
}
