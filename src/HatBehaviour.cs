/*
 * Keeps the hat kinematic and without collision until FlyWay launches it with physics. Update then
 * destroys it once no camera renders it, or freezes it again if it comes to rest while still
 * visible.
 */
using UnityEngine;

/// <summary>
/// Personal hat behaviour. Destroys the hat when it
/// get off screen after flying.
/// </summary>
public class HatBehaviour : MonoBehaviour {
	public int ironHearts;
	public bool flyingWay {get; protected set; }
	private CowboyBehaviour cowboy;
	public string DescriptionFeature;
	
	void Start() {
		rigidbody.isKinematic=true;
		flyingWay=false;
		
		if(collider)
			collider.enabled=false;
		
		cowboy = FindObjectOfType(typeof(CowboyBehaviour)) as CowboyBehaviour;
		if(!cowboy) {
			Debug.LogWarning("Missing CowboyBehaviour in Scene");
		}
	}

	void Update() {
		if(flyingWay && !renderer.isVisible) {
			Destroy(gameObject);
		}
		else if(flyingWay && rigidbody.IsSleeping() && !rigidbody.isKinematic){
			rigidbody.isKinematic=true;
			collider.enabled=false;
		}
	}

	public virtual void FlyWay() {
		flyingWay=true;
		transform.parent=null;
		rigidbody.isKinematic=false;
		// Up plus the cowboy's backward direction, normalized below so the impulse has length 10:
		// a cowboy facing +z gives about (0, 7.07, -7.07).
		Vector3 dir=Vector3.up+cowboy.transform.TransformDirection(Vector3.back);
		rigidbody.AddForceAtPosition(dir.normalized*10,
									 transform.position*(1.02f),
		                             ForceMode.Impulse);
		
		if(collider)
			collider.enabled=true;
	}
}
