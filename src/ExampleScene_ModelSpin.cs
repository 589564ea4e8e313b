/*
 * Spins the model with a one-finger swipe that starts on its collider. Swipe distance per frame
 * times rotationRate sets two angular speeds. These are applied each frame in world space and
 * damped by 0.95 until both are near zero. Holding the finger still for two frames, or lifting it
 * after a still frame, stops the spin.
 */
using UnityEngine;

public class ExampleScene_ModelSpin : MonoBehaviour {

	// tap spin - constant rotation applied - touch again to override current spin
	//use collider on model
	
	private Vector2 lastTouchPos;
	/// <summary>
	/// Counts still frames since the last movement.
	/// </summary>
	private int staticTouchCount;
	private float rotationSpeedX;
	private float rotationSpeedY;
	private bool touchSpinActive;
		
	public float rotationRate = 0.2f;
	private float rotationDampening = 0.95f; // the smaller the number the quicker it stops
	private int counter;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		runTouches();
	}
	
	private void runTouches(){
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
		
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
			if(hit.collider == gameObject.collider && Input.touchCount == 1)
			{
				Touch touch = Input.touches[0];
				touchSpinActive = true;
				
				if(touch.phase == TouchPhase.Moved)
				{
					staticTouchCount = 0;
					// With rotationRate 0.2, a 50-pixel move right gives 10 degrees per frame; the
					// rotation below turns horizontal swipes around world Y and negates vertical
					// ones around X.
					rotationSpeedX = (touch.position.x - lastTouchPos.x)*rotationRate;
					rotationSpeedY = (touch.position.y - lastTouchPos.y)*rotationRate;
					lastTouchPos.x = touch.position.x;
					lastTouchPos.y = touch.position.y;
				}
				else if(touch.phase == TouchPhase.Began)
				{
					lastTouchPos.x = touch.position.x;
					lastTouchPos.y = touch.position.y;
				}
				else if(touch.phase == TouchPhase.Stationary)
				{
					staticTouchCount ++;	
					
					if(staticTouchCount > 1)
					{
						touchSpinActive = false;
					}
				}
				else if(touch.phase == TouchPhase.Ended && staticTouchCount > 0)
				{
					staticTouchCount = 0;
					touchSpinActive = false;
				}		
			}			
		}
		// Runs even with no touch, so a fling keeps spinning after release.
		if(touchSpinActive)
		{
			transform.Rotate(-rotationSpeedY,rotationSpeedX,0,Space.World);
			rotationSpeedX *= rotationDampening;
			rotationSpeedY *= rotationDampening;
			// A speed of 10 falls below the threshold of about 0.224 after about 75 frames.
			// Damping is per frame, so the spin time depends on frame rate.
			if(rotationSpeedX*rotationSpeedX < .05 && rotationSpeedY*rotationSpeedY < .05)
			{
				touchSpinActive = false;
			}	
		}	
	}
	
	private void runMouse(){
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
				if(hit.collider == gameObject.collider && Input.GetMouseButton(0))
				{
					Debug.Log("HIT" + counter.ToString());
					counter++;
					transform.Rotate(Input.GetAxis("Mouse X") * 500f * Time.deltaTime, Input.GetAxis("Mouse Y") * 500f * Time.deltaTime, 0, Space.Self);
				}
		}
		
	}
}
