/*
 * Sends a named message to a target, or to its ancestors, on a HUD tap. Unless tapOnly is set, it
 * repeats the message on every held frame.
 */
using UnityEngine;

public class HudMessageButton : MonoBehaviour
{
	public bool tapOnly = false;
	public GameObject target;
	public string message;

	void Start()
	{
		this.gameObject.layer = LayerMask.NameToLayer("Button");
		TouchController.AddTouchProcessor(typeof(HudTouchProcessor));
	}
	
	void OnTap()
	{
		// A blank or whitespace message sends nothing.
		if (this.message.Trim() != string.Empty){
			if (this.target != null) {
				// RequireReceiver makes Unity log an error when no component handles the message.
				target.SendMessage(message, SendMessageOptions.RequireReceiver);
			} else {
				SendMessageUpwards(message, SendMessageOptions.RequireReceiver);
			}
		}
	}
	
	
	void OnTouchStay () {
		if (!this.tapOnly){
			this.OnTap();
		}
	}
}
