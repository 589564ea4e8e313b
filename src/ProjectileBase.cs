/*
 * Moves a fired projectile in a straight line along the facing it had when SetAttributes was
 * called, and removes it once it has covered maxDistance. SetAttributes must come before Fire,
 * because Fire only resets the distance counter while Update moves by the stored direction. Shots
 * can optionally hold a fixed clearance above the active terrain.
 */
using UnityEngine;

public class ProjectileBase : MonoBehaviour {
	
    public bool followTerrain = false;
	public GameObject particleOnHitPrefab;

    protected bool useAgainstPlayer;
    protected float damage;

    float maxDistance;
    float speed;
    float distanceCovered;
	
    float terrainHeight;
    Vector3 direction;
	
	protected bool isFired = false;

    public void Fire() {

		isFired = true;
        distanceCovered = 0;
        // Records the launch height above ground so Update can keep that same clearance over
        // uneven terrain.
        if(followTerrain) terrainHeight = transform.position.y - Terrain.activeTerrain.SampleHeight(transform.position);
    }
	
	public void SetAgainstPlayer() {
		useAgainstPlayer = true;
	}

    void Awake() {
		useAgainstPlayer = false;
		followTerrain = false;
        if(collider) collider.isTrigger = true;
		isFired = false;
		if(!collider) {
			Debug.LogWarning("Missing Collider in this Projectil", gameObject);
		}
	}
	

    public virtual void Update () {
        if(!isFired) return;
		
        Vector3 vel = Vector3.zero;
        // vel = player's velocity along the projectile's forward
        if(!useAgainstPlayer && 90.0f > Vector3.Angle(CowboyInGameControl.instance.cowboy.movement.velocity, transform.forward)) {
            vel = Vector3.Project(CowboyInGameControl.instance.cowboy.movement.velocity, transform.forward);
        }

        Vector3 move = Time.deltaTime * (direction + vel);
        // Only the projectile's own speed counts toward range, not the added player velocity. For
        // example, speed 10 and maxDistance 50 end the shot after about 5 seconds.
        distanceCovered += direction.magnitude * Time.deltaTime;
        if(distanceCovered > maxDistance) {
            SendMessage("OnRemove", SendMessageOptions.RequireReceiver);
        } else {
        transform.Translate(move, Space.World);
		}

        if(followTerrain) {
            Vector3 p = transform.position;
            p.y = terrainHeight + Terrain.activeTerrain.SampleHeight(transform.position);
            transform.position = p;
        }
    }

    public void SetAttributes(float damage, float maxdistance, float speed, Vector3 relVelocity) {
        this.damage = damage;
        this.maxDistance = maxdistance;
        this.speed = speed;
		// The direction is fixed from the facing at this call, so rotating the shot afterwards
		// does not change its path.
		this.direction = transform.forward * speed;
    }
}
