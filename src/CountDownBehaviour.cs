/*
 * Plays a three-part countdown by driving the clip time of three animations, then resumes the game
 * through the controller it was handed. Start parks each clip frozen at its 4-second point with
 * its renderers hidden. ShowCountDown raises a flag that the next _update turns into a restart
 * from time 0 with everything shown. Later calls step the shared clock by speed and write it into
 * all three clips. Once clip 1 passes delayAnim, ResumeGame is called a single time. _update runs
 * from OnGUI, which Unity can call several times per frame, so the countdown's pace follows GUI
 * calls, not frames.
 */
using UnityEngine;

public class CountDownBehaviour : MonoBehaviour {

	public Animation animNumber1;
	public Animation animNumber2;
	public Animation animNumber3;
	public float delayAnim = 4;
	public float speed = 30.0f;
	
	private bool showCountDown;
	public bool callAnimation;
	private CowboyInGameControl ctr;
	private float currentTime;
	
	void Start () {
		
		// Scales speed to clip seconds per _update call: 30 becomes 0.03, so with delayAnim 4 clip
		// 1 passes 4 after roughly 134 calls.
		speed = speed/1000.0f;
		
		// Speed 0 with time 4 holds each clip at that point while it is playing.
		animNumber1["CountDown_1"].speed = 0;
		animNumber2["CountDown_2"].speed = 0;
		animNumber3["CountDown_3"].speed = 0;
		animNumber1["CountDown_1"].time = 4;
		animNumber2["CountDown_2"].time = 4;
		animNumber3["CountDown_3"].time = 4;
		hideItem(animNumber1.gameObject);
		hideItem(animNumber2.gameObject);
		hideItem(animNumber3.gameObject);
		animNumber1.Play();
		animNumber2.Play();
		animNumber3.Play();
	}
	
	void _update () {
		
		if(showCountDown)
		{
			
			currentTime = 0;
			
			showItem(animNumber1.gameObject);
			showItem(animNumber2.gameObject);
			showItem(animNumber3.gameObject);
			
			animNumber1["CountDown_1"].speed = 1;
			animNumber2["CountDown_2"].speed = 1;
			animNumber3["CountDown_3"].speed = 1;
			
			
			animNumber1["CountDown_1"].time = 0;
			animNumber2["CountDown_2"].time = 0;
			animNumber3["CountDown_3"].time = 0;
			
			animNumber1.Play();
			animNumber2.Play();
			animNumber3.Play();
			
			showCountDown = false;
			callAnimation = true;
			
		}
		else if(callAnimation)
		{
			
			// Compares the time written on the previous call; clearing callAnimation makes
			// ResumeGame fire once, though this call still advances the clips below.
			if(animNumber1["CountDown_1"].time > delayAnim)
			{
				callAnimation = false;
				ctr.ResumeGame();
			}
			
			currentTime += speed;
			
			animNumber1["CountDown_1"].time = currentTime;
			animNumber2["CountDown_2"].time = currentTime;
			animNumber3["CountDown_3"].time = currentTime;		
			
		}
		
	}
	
	/// <summary>
	/// Controller must be non-null before the countdown ends, because it is used at the end;
	/// calling again restarts from time 0.
	/// </summary>
	public void ShowCountDown(CowboyInGameControl controller)
	{
		showCountDown = true;
		ctr = controller;
	}
	
	void OnGUI(){
		_update();
	}
	
	
	/// <summary>
	/// GetComponentsInChildren also returns the object's own renderer, so the root check below
	/// repeats it; only the root's collider is disabled.
	/// </summary>
	private void hideItem(GameObject item)
	{
		
		Renderer[] renderrs = item.GetComponentsInChildren<Renderer>();
		for(int i = 0 ; i < renderrs.Length ; i++)
		{
			renderrs[i].enabled = false;
		}
		
		if(item.GetComponent<Renderer>() != null)
		{
			item.GetComponent<Renderer>().enabled = false;
		}
		
		if(item.GetComponent<Collider>() != null)
		{
			item.GetComponent<Collider>().enabled = false;
		}
	}
	
	private void showItem(GameObject item)
	{
		Renderer[] renderrs = item.GetComponentsInChildren<Renderer>();
		for(int i = 0 ; i < renderrs.Length ; i++)
		{
			renderrs[i].enabled = true;
		}
		
		if(item.GetComponent<Renderer>() != null)
		{
			item.GetComponent<Renderer>().enabled = true;
		}
		
		if(item.GetComponent<Collider>() != null)
		{
			item.GetComponent<Collider>().enabled = true;
		}
	}
}
