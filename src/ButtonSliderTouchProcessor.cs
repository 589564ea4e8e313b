/*
 * Follows each finger over Button-layer colliders as seen through the camera tagged Slider. A
 * dictionary maps finger ids to the object under them and sends that object OnTouchEnter, OnTap
 * and OnTouchExit as the touch moves. Taps, slides and releases are ignored while
 * RotateProcessor.isRotate is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonSliderTouchProcessor : TouchProcessor
{
	public const string layerName = "Button";
	private Dictionary<int, GameObject> touches = new Dictionary<int, GameObject>();
    private Camera cameraToRay; //! Camera raycast by taps
	/// <summary>
	/// This is one flag shared by all fingers: any Began sets it and any Ended clears it.
	/// </summary>
	private bool startTouch = false;
	
	public override bool ProcessTouch (int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
	{
        // This runs on every touch and keeps the last camera tagged Slider. If there is none, an
        // earlier choice stays.
        for (int i = 0; i < Camera.allCameras.Length; ++i)
        {
            if (Camera.allCameras[i].CompareTag("Slider"))
                cameraToRay = Camera.allCameras[i];
        }
        Ray ray = cameraToRay.ScreenPointToRay(position);
		RaycastHit hit;
		int layerMask = 1 << LayerMask.NameToLayer(layerName);
        // Leaving every button sends an exit and drops the finger, so the button scale is restored.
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
                if (!RotateProcessor.isRotate)
                {
                    // OnTap is sent only on Began, so a held finger produces one tap.
                    touches[fingerId].SendMessage("OnTap", SendMessageOptions.DontRequireReceiver);
                }
				startTouch = true;
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				// A finger sliding from button A to button B sends OnTouchExit to A and
				// OnTouchEnter to B. This happens only after a Began and only while not rotating.
				if(touches.ContainsKey(fingerId) && menuButton != touches[fingerId] && startTouch && !RotateProcessor.isRotate) {
					touches[fingerId].SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
					TouchEnter(fingerId, menuButton);
				}
				// A finger that first reaches a button mid-drag is recorded and entered, but it
				// gets no tap.
				if(!touches.ContainsKey(fingerId))
				    TouchEnter(fingerId, menuButton);
				break;
			case TouchPhase.Ended:
				// If rotation is active when the finger lifts, its entry stays in the dictionary
				// with no exit. startTouch is still cleared.
				if(touches.ContainsKey(fingerId) && !RotateProcessor.isRotate) {
					touches[fingerId].SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
					touches.Remove(fingerId);
				}
				startTouch = false;
				break;
				
			case TouchPhase.Canceled:
				break;
		}
		// This always returns false, for hits and misses alike.
		return false;
	}
	
	void TouchEnter(int fingerId, GameObject menuButton)
	{
		if(touches.ContainsKey(fingerId))
			touches[fingerId] = menuButton;
		else
			touches.Add(fingerId, menuButton);
		// Whether the finger id is new or reused, the current object always gets OnTouchEnter.
		touches[fingerId].SendMessage("OnTouchEnter", SendMessageOptions.DontRequireReceiver);
	}
}
