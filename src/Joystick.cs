using UnityEngine;

/// <summary>
/// An on-screen stick. A finger that begins inside touchZone (a part of the screen, in fractions
/// of its width and height, from the bottom left) takes the stick; position is how far it has
/// moved from where it began, over radius pixels, at most 1. Without a finger, position is the
/// one given by SetManualPos (a game controller), zero until then.
/// </summary>
public class Joystick : MonoBehaviour {

	public Rect touchZone = new Rect(0, 0, 0.5f, 1);
	public float radius = 50;

	public Vector2 position { get; private set; }

	private int fingerId = -1;
	private Vector2 fingerStart;
	private Vector2 manualPos = Vector2.zero;

	public void SetManualPos (float x, float y) {
		manualPos = new Vector2(x, y);
	}

	void Update () {
		bool fingerFound = false;
		foreach (Touch touch in Input.touches) {
			if (fingerId < 0 && touch.phase == TouchPhase.Began) {
				Vector2 p = new Vector2(touch.position.x / Screen.width, touch.position.y / Screen.height);
				if (touchZone.Contains(p)) {
					fingerId = touch.fingerId;
					fingerStart = touch.position;
				}
			}
			if (touch.fingerId == fingerId) {
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					fingerId = -1;
				}
				else {
					fingerFound = true;
					Vector2 offset = (touch.position - fingerStart) / radius;
					if (offset.magnitude > 1) {
						offset = offset.normalized;
					}
					position = offset;
				}
			}
		}

		if (!fingerFound) {
			position = manualPos;
		}
	}
}
