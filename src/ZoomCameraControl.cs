/*
 * End-of-level camera move. Once finalLevel is set, each late update it looks at player and eases
 * toward target with a blend that grows by 0.01 per frame.
 */
using UnityEngine;


public class ZoomCameraControl : MonoBehaviour {
	
	public Transform target;
	public Transform player;
	public bool inFinalPosition = false;
	public bool finalLevel = false;
	public float speedEndLevel = 0.3f;
	
	private float currentSpeed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Called once per frame, after all Update calls
	void LateUpdate () {		
		if(!target || !player) return;
		
 		if(finalLevel) {
			
			camera.near = 0.3f;
			transform.LookAt(player);
			currentSpeed += 0.01f;
				
			transform.position = Vector3.Lerp(transform.position, target.position, currentSpeed * speedEndLevel);

			
			// Exact equality is reached at the latest when currentSpeed times speedEndLevel
			// reaches 1. With speedEndLevel 0.3, that takes about 334 frames.
			if(target.position == transform.position ) {
				inFinalPosition = true;
			}
		}
	}
}
