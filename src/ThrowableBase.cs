/*
 * Base class for thrown weapons. SetAttributes hands over damage and range, activates the
 * throwable and turns on physics. Once it is both activated and armed, Update counts down
 * delayTime and calls the subclass's Explode. Arming follows activateCondition: at Awake, through
 * Fire's argument, or on touching ground, an enemy, or anything.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public abstract class ThrowableBase : MonoBehaviour {
	
    public ActivateCondition activateCondition;

    public bool isArmed { get; protected set; }

    public float enemyRange;
    public bool explodeOnEnemyTouch = false;
    public bool linearDamageDecay;
    public bool destroyTerrain;
	
	public float delayTime;
	
	public AudioClip soundFire;
	
    protected float range;
    protected float damage;

    protected int layerMask;
    protected bool activated = false;
	
	private float delayTTL;

	
    public abstract bool Explode();

    protected virtual void Awake () {
        // Explosions target the Enemy layer, and also the Destructable layer when destroyTerrain
        // is set.
        layerMask = 1 << LayerMask.NameToLayer("Enemy");
        if(destroyTerrain) {
            layerMask = layerMask | (1 << LayerMask.NameToLayer("Destructable"));
        }
		
        // Physics stays off until SetAttributes releases the throwable.
        rigidbody.isKinematic = true;
		
        if(activateCondition == ActivateCondition.AlwaysON) {
            isArmed = true;
        } else {
            isArmed = false;
        }
		
		delayTTL = delayTime;
	}
	
	protected virtual void Update () {
		
		if(activated && isArmed) {
			// The delay counts only while the throwable is both activated and armed. For example,
			// delayTime 2 fires Explode 2 seconds after both hold. Explode keeps being called
			// every frame after that unless the subclass clears activated or removes the object.
			delayTTL -= Time.deltaTime;
			
			if(delayTTL <= 0) {
				Explode();
			}
		}
	}

    public void SetAttributes(float _damage, float _range) {
        this.damage = _damage;
        this.range = _range;
		activated = true;
		rigidbody.isKinematic = false;
		
		// A positive enemyRange reuses or adds a trigger sphere of that radius, so nearby enemies
		// reach OnTriggerEnter before contact.
		if(enemyRange > 0) {
            SphereCollider collider = GetComponent<SphereCollider>();
            if(!collider) {
                collider = gameObject.AddComponent<SphereCollider>();
            }
            collider.radius = enemyRange;
            collider.isTrigger = true;
        }
    }

    public virtual bool Fire(bool isArmed) {
        if(animation) {
            animation.Play();
        }
        // Only WeaponChoose takes its armed state from the argument. Every other condition ignores
        // it.
        if(activateCondition == ActivateCondition.WeaponChoose) {
            this.isArmed = isArmed;
        }
        return true;
    }

    public enum ActivateCondition {
        AlwaysON, WeaponChoose, OnTouchGround, OnCloseEnemy, OnTouchAny
    }

    void OnTriggerEnter(Collider collision){

        if(!activated || collision.CompareTag("Player")) {
            return;
        }
		
        // This explodes at once on enemy contact, even when not armed and without the delay.
        if(explodeOnEnemyTouch && collision.gameObject.CompareTag("Enemy")) {
            Explode();
        }
		
        if(!isArmed) {
        switch(activateCondition) {
            case ActivateCondition.OnTouchAny:
                isArmed = true;
            break;
            case ActivateCondition.OnTouchGround:
                if(collision.gameObject.CompareTag("Terrain")) {
                    isArmed = true;
                }
            break;
            case ActivateCondition.OnCloseEnemy:
                if(collision.gameObject.CompareTag("Enemy")) {
                    isArmed = true;
                }
            break;
        }
        }
	}
}
