using UnityEngine;


[RequireComponent(typeof(Collider))]
[AddComponentMenu("zalveDor/Area Damage")]
public class AreaDamageBehaviour : MonoBehaviour {
	
	/// <summary>
	/// Time until it gets itself destroyed.
	/// </summary>
	public float timeToLive;
	public float damage;
	
	public bool useAgainstPlayer;
	
	private float ttl;
	
	// Use this for initialization
	void Start () {
		
		// The collider is forced on as a trigger so subclasses receive OnTrigger callbacks instead
		// of physical contacts.
		if(animation) animation.Play();
		collider.enabled = true;
		collider.isTrigger = true;
		
		ttl = timeToLive;
	}
	
	// Update is called once per frame
	void Update () {
		// A timeToLive of zero or less means the area never removes itself here.
		if(timeToLive > 0) {
			ttl -= Time.deltaTime;
			
			if(ttl <= 0) {
				// RequireReceiver logs an error if nothing on this object handles OnRemove.
				SendMessage("OnRemove", SendMessageOptions.RequireReceiver);
			}
		}
	}
}
