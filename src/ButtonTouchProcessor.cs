/*
 * Follows each finger over Button-layer colliders through Camera.main and sends OnTouchEnter,
 * OnTap and OnTouchExit. Finger ids map to the object under each finger so exits reach the right
 * button. Taps, slides and releases are suppressed while RotateProcessor.isRotate is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonTouchProcessor : TouchProcessor
{
	public const string layerName = "Button";
	private Dictionary<int, GameObject> touches = new Dictionary<int, GameObject>();
	/// <summary>
	/// This is a single flag for all fingers. Any Began sets it, and any Ended clears it.
	/// </summary>
	private bool startTouch = false;
	
	public override bool ProcessTouch (int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
	{
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		int layerMask = 1 << LayerMask.NameToLayer(layerName);
		// When the ray finds no button, a tracked finger sends its exit and is dropped, which
		// restores a button's scale.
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
                    // The tap fires once on Began, not again while the finger is held.
                    touches[fingerId].SendMessage("OnTap", SendMessageOptions.DontRequireReceiver);
                }
				startTouch = true;
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				// Sliding onto another button sends an exit to the old one and an enter to the new
				// one. This needs a prior Began and no rotation.
				if(touches.ContainsKey(fingerId) && menuButton != touches[fingerId] && startTouch && !RotateProcessor.isRotate) {
					touches[fingerId].SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
					TouchEnter(fingerId, menuButton);
				}
				if(!touches.ContainsKey(fingerId))
				    TouchEnter(fingerId, menuButton);
				break;
			case TouchPhase.Ended:
				// During rotation the finger is kept tracked with no exit. startTouch is cleared
				// either way.
				if(touches.ContainsKey(fingerId) && !RotateProcessor.isRotate) {
					touches[fingerId].SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
					touches.Remove(fingerId);
				}
				startTouch = false;
				break;
				
			case TouchPhase.Canceled:
				break;
		}
		// The result is false on every path.
		return false;
	}
	
	void TouchEnter(int fingerId, GameObject menuButton)
	{
		if(touches.ContainsKey(fingerId))
			touches[fingerId] = menuButton;
		else
			touches.Add(fingerId, menuButton);
		touches[fingerId].SendMessage("OnTouchEnter", SendMessageOptions.DontRequireReceiver);
	}
}
