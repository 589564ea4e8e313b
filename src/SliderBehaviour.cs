/*
 * Lays out a horizontal row of elements, space apart, and shifts them all by one offset. The
 * offset runs from 0 (first element) to -(n-1)*space (last element). SliderProcessor feeds drags
 * to scroll and the final drag to release. Inertia decays and then snaps to the nearest slot,
 * where that element gets Enable and the others get Disable. Drags past either end add a
 * displacement that decays once the touch ends.
 */
using UnityEngine;

public class SliderBehaviour : MonoBehaviour {
	
	public GameObject[] elements;
	public float space = 10;
	public float zoom = 2;
	public float scrollSensibility = 1;
	
	private float damping = 150;
	private float minDelta = .1f;
	private float snapVel = 25;
	private float snapThreshold = 0.01f;
	public float AjustCenter;
	
	//Values to produce dragging out of boundaries
	public float extra_scroll_resistance = 0.5f;
	public float extra_scroll_return_factor = 0.8f;
	
	private float offset = 0;
	private float velocity = 0;
	private float scrollDelta = 0;
	private float snapOffset = 0;
	private bool snaping = false;
	private float x_displacement = 0;
	private bool being_touched = false;
	
	// Use this for initialization
	
	void Start () {
		// Registers the processor type so drags reach scroll and release. It then sends init to
		// each element and snaps the starting offset to a slot.
		TouchController.AddTouchProcessor(typeof(SliderProcessor));
		initAllButtons();
		snap(DirectionType.None);
	
	}
	
	// Update is called once per frame
	void Update () {	
		//control
		
		if(snaping){
			// Eases the offset toward the slot each frame. Once within snapThreshold it settles
			// there, clears the drag count and enables that slot's element.
			offset = Mathf.Lerp(offset, snapOffset, Time.deltaTime*snapVel*scrollSensibility);
			if(Mathf.Abs(offset-snapOffset) < snapThreshold){
				offset = snapOffset;
				snaping = false;
				scrollDelta = 0;
				enableCurrent();	
			}
		} else if(velocity != 0){
			scroll(velocity*Time.deltaTime*scrollSensibility);//Scrolling with inertia.
			if(velocity > 0){
				velocity -= damping*Time.deltaTime;
				if(velocity <= 0 ){//it will stop.
					velocity = 0;
					inertiaEnded(DirectionType.Right);
				}
			} else if(velocity < 0){
				velocity += damping*Time.deltaTime;
				if(velocity >= 0 ){//it will stop.
					velocity = 0;
					inertiaEnded(DirectionType.Left);
				}
			}
		}
		//posiciona
		arrange();
	}

	private void arrange(){
		for(int i=0; i < elements.Length; i++){
			Transform transformComponent = elements[i].transform;
			Vector3 position= transformComponent.localPosition;
			position.x = offset +i*space - x_displacement - AjustCenter;
			transformComponent.localPosition = position;
		}
		beyondOffsetShakingReleased();
	}
	
	public void scroll(float delta){
		snaping = false;
		// scrollDelta sums the absolute drag since the last settle. Elements are disabled only
		// once it reaches minDelta, so tiny jitter is not a scroll.
		scrollDelta += Mathf.Abs(delta);
		if(scrollDelta >= minDelta){
			disableAllButtons();
		}
		offset += delta*scrollSensibility;
		beyondOffsetShakingScroll();
		truncateOffset();
	}
	
	public void release(float delta){
		velocity = delta*scrollSensibility/Time.deltaTime;	
		if(velocity == 0){
			velocity = 0;
			inertiaEnded(DirectionType.None);
		}
	}
	
	private void beyondOffsetShakingScroll(){
		if(being_touched)
		{
			if(offset>0)
			{
				if(x_displacement>0)
				{
					//Returning to center on "Left to right" swipes beyond the borders
					x_displacement *= extra_scroll_return_factor; 			
				}	
			    // Runs before truncateOffset clamps, so only this step's overshoot counts. At
			    // offset 0, a drag of +2 gives offset 2 and lowers the displacement by 1 with
			    // resistance 0.5. The row shifts right by 1 while the offset is clamped back to 0.
			    x_displacement -= offset * extra_scroll_resistance;
			}else
			{
				if(x_displacement<0)
				{
					x_displacement *= extra_scroll_return_factor; 
				}
				if(offset<-(elements.Length-1)*space)
				{
				x_displacement -= (offset+(elements.Length-1)*space) * extra_scroll_resistance;	
				}
			}
		}
	}
	
	private void beyondOffsetShakingReleased()
	{
		if(!being_touched)
		{
			// Once the touch ends, the displacement shrinks every frame: a factor of 0.8 brings
			// 1.0 to about 0.33 in five frames.
			x_displacement *= extra_scroll_return_factor; 
		}
	}
	
	
	private void truncateOffset(){
		offset = Mathf.Min(0, offset);
		offset = Mathf.Max(-(elements.Length-1)*space, offset);
		if(offset == 0 || offset == -(elements.Length-1)*space){
			enableCurrent();
			velocity = 0;
			scrollDelta = 0;
		}
	}
	
	private void inertiaEnded(DirectionType direction){
		snap(direction);	
	}
	
	public void snap(DirectionType direction){
		snaping = true;
		// Rounds to the nearest slot. With space 10, offset -14 gives ceil(-1.9)*10 = -10, and -16
		// gives ceil(-2.1)*10 = -20; -15 gives -20.
		snapOffset = Mathf.Ceil((offset-space/2)/space)*space;		
	}
	
	private void enableCurrent(){
		disableAllButtons();
		// Expects the offset on a slot or a bound, e.g. offset -20 with space 10 selects element
		// 2.
		int index = Mathf.CeilToInt(-offset/space);
		elements[index].SendMessage("Enable", SendMessageOptions.DontRequireReceiver);	
	}
	
	private void disableAllButtons(){
		for(int i=0; i < elements.Length; i++){
			elements[i].SendMessage("Disable", SendMessageOptions.DontRequireReceiver);
		}
	}
	public void initAllButtons(){
		for(int i=0; i < elements.Length; i++){
			elements[i].SendMessage("init", SendMessageOptions.DontRequireReceiver);
		}	
	}
	
	public void goToIndex(int index){
		// Counts from 1: index 3 sets offset -2*space, which enableCurrent and getSelectedIndex
		// report as element 2.
		offset = -(index-1)*space;
		scrollDelta = 0;
		enableCurrent();
	}
	
	public int getSelectedIndex(){
		// Gives an index only while no drag has been counted since the last settle; otherwise it
		// returns -1.
		if(scrollDelta == 0){
			return -(int)(offset/space);
		}
		return -1;
	}
	
	public void OnTouchBegin (){
		being_touched = true;
	}
	
	public void OnTouchExit (){
		being_touched = false;
	}
	
	
	
	public enum DirectionType{ Left, Right, None };
}
