/*
 * Routes a touch that begins on the Slider layer to the hit object's SliderBehaviour, tracked by
 * fingerId. Each move passes the horizontal world-space drag to scroll. The lift passes the final
 * drag to release and sends OnTouchExit.
 */
using UnityEngine;
using System.Collections.Generic;

public class SliderProcessor: TouchProcessor {
	private Dictionary<int, SliderBehaviour> touches = new Dictionary<int, SliderBehaviour>();
	private Camera cameraToRay;
	
	public override bool ProcessTouch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase) {
		
		//Find the current touch camera instead, to avoid multitouch calibration problems 
		foreach(Camera cam in Camera.allCameras)
		{
			// The last camera tagged Slider in Camera.allCameras casts the ray; the choice is kept
			// in a field between calls.
			if(cam.CompareTag("Slider"))
				cameraToRay = cam;
		}
		
		Ray ray = cameraToRay.ScreenPointToRay(position);
		RaycastHit hit;
		int mask = 1<<LayerMask.NameToLayer("Slider");
		switch(phase){
			case TouchPhase.Began:
				if(!touches.ContainsKey(fingerId))
				if(Physics.Raycast(ray, out hit, float.MaxValue, mask))
				{
					// Only one finger at a time can hold a slider; a second finger that hits one
					// is ignored.
					if(touches.Count == 0){
						SliderBehaviour slider = hit.collider.GetComponent<SliderBehaviour>();
						touches.Add(fingerId, slider);
						touches[fingerId].SendMessage("OnTouchBegin", SendMessageOptions.DontRequireReceiver);
					}
				}
			break;
			case TouchPhase.Canceled:
			case TouchPhase.Ended:
				if(touches.ContainsKey(fingerId)){
					if(touches[fingerId] != null){
						Bounds bounds = touches[fingerId].collider.bounds;
						// Screen points are projected through the main camera at the z-distance of
						// the collider's nearest face, so the drag is measured in the row's world
						// units.
						float dist = bounds.min.z - Camera.main.transform.position.z;
						Vector3 before = Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, dist));
						Vector3 after = Camera.main.ScreenToWorldPoint(new Vector3(position.x+deltaPosition.x, position.y+deltaPosition.y, dist));
						float x = after.x - before.x;
						float y = after.y - before.y;
						// A mostly vertical drag counts as no horizontal motion.
						if(Mathf.Abs(y) > Mathf.Abs(x)){
							x = 0;
						}
						touches[fingerId].release(x);
						touches[fingerId].SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
					}
					touches.Remove(fingerId);
				}
			break;
			case TouchPhase.Moved:
				if(touches.ContainsKey(fingerId)){
					// A slider destroyed during the touch compares equal to null, and its entry is
					// dropped.
					if(touches[fingerId] == null){
						touches.Remove(fingerId);
					}else{
						SliderBehaviour slideBehaviour = touches[fingerId];
						Bounds bounds = slideBehaviour.collider.bounds;
						float dist = bounds.min.z - Camera.main.transform.position.z;
						Vector3 before = Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, dist));
						Vector3 after = Camera.main.ScreenToWorldPoint(new Vector3(position.x+deltaPosition.x,position.y+deltaPosition.y,dist));
						float x = after.x - before.x;
						float y = after.y - before.y;
						if(Mathf.Abs(y) > Mathf.Abs(x)){
							x = 0;
						}
						slideBehaviour.scroll(x);
					}
				}
			break;
		}
		
		return false;
	}

}
