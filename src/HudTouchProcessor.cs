/*
 * Follows fingers over Button-layer colliders through a HUD camera, which is found lazily on the
 * first touch. It sends OnTouchEnter and OnTap when a touch begins and OnTouchStay while the
 * finger stays on a button. OnTouchExit is sent when the finger moves off or lifts. Unlike the
 * other processors, it does not check rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class HudTouchProcessor : TouchProcessor {
	
	bool isInitialized = false;
	public const string layerName = "Button";
	Dictionary<int, GameObject> touches = new Dictionary<int, GameObject>();
	Camera hudCamera;
	
	private void Init () {
		// This keeps the last camera whose GameObject is on the Button layer. If none is found, a
		// warning is logged and hudCamera stays null.
		foreach(Camera cam in Camera.allCameras) {
			if(cam.gameObject.layer == LayerMask.NameToLayer(layerName))
				hudCamera = cam;
		}
		if(!hudCamera)
			Debug.LogWarning("Missing Hud Camera! Must be in layer Button");
		// Set even when no camera was found, so the search runs once only.
		isInitialized = true;
	}
	
	public override bool ProcessTouch (int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
	{
		if(!isInitialized) Init();
		
		Ray ray = hudCamera.ScreenPointToRay(position);
		RaycastHit hit;
		int layerMask = 1 << LayerMask.NameToLayer(layerName);
		if(!Physics.Raycast(ray, out hit, float.MaxValue, layerMask)) {
			if(touches.ContainsKey(fingerId) && touches[fingerId] != null) {
				touches[fingerId].SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
				touches.Remove(fingerId);
			}
			return false;
		}
		
		GameObject menuButton = hit.collider.gameObject;
		switch(phase) {
			case TouchPhase.Began:
				TouchEnter(fingerId, menuButton);
				touches[fingerId].SendMessage("OnTap", SendMessageOptions.DontRequireReceiver);
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				// When a finger moves from A to B, A gets an exit and B an enter. The else-if
				// below then matches B as well, so B also gets OnTouchStay in the same call.
				if(touches.ContainsKey(fingerId) && menuButton != touches[fingerId]) {
					touches[fingerId].SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
					TouchEnter(fingerId, menuButton);
				}
				if(!touches.ContainsKey(fingerId))
				    TouchEnter(fingerId, menuButton);
				else if(menuButton == touches[fingerId])
					touches[fingerId].SendMessage("OnTouchStay", SendMessageOptions.DontRequireReceiver);
				break;
			case TouchPhase.Ended:
				if(touches.ContainsKey(fingerId)){
					touches[fingerId].SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
					touches.Remove(fingerId);
				}
				break;
				
			case TouchPhase.Canceled:
				break;
		}
		// This always returns false.
		return false;
	}
	
	void TouchEnter(int fingerId, GameObject menuButton){
		if(touches.ContainsKey(fingerId))
			touches[fingerId] = menuButton;
		else
			touches.Add(fingerId, menuButton);
		touches[fingerId].SendMessage("OnTouchEnter", SendMessageOptions.DontRequireReceiver);
	}
}
