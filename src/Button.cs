/*
 * Makes a tappable button. Start registers ButtonTouchProcessor with TouchController and moves the
 * object to the Button layer, so raycasts can send it OnTap and OnTouchExit. A tap shrinks it and
 * plays a sound, and exit restores its scale.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
	
	Color originalColor;	
	private GameObject label;
	
	private Vector3 originalScale;
	
	public AudioClip soundTap;
	
	public Texture disabledTexture;
	private Texture enabledTexture;
	
	private bool isEnabled;
	
	void Start ()
	{
		
		TouchController.AddTouchProcessor(100, typeof(ButtonTouchProcessor));
		gameObject.layer = LayerMask.NameToLayer("Button");
		
		this.isEnabled = true;
		if (this.renderer){
			enabledTexture = this.renderer.material.mainTexture;
		}
		
		// The scale is recorded only when a child label exists, so OnTap and OnTouchExit both
		// check label before they touch the scale.
		if (this.transform.GetChildCount() > 0){
			label = this.transform.GetChild(0).gameObject;
			originalScale = this.transform.localScale;
		}
		
	}
	
	
	
	public void Enable(){
		if (!this.isEnabled){
			if(this.renderer && enabledTexture){
				this.renderer.material.mainTexture = enabledTexture;
			}
		}
		this.isEnabled = true;
		
		// The texture swaps only when the state changes, but the collider is set on every call.
		// Without an enabled collider the raycast misses the button and it gets no taps.
		if (this.collider){
			this.collider.enabled = true;
		}
	}
	
	public void Disable(){
		if (this.isEnabled){
			if(this.renderer && disabledTexture){
				this.renderer.material.mainTexture = disabledTexture;
			}
		}
		// Before Start runs, isEnabled is still false, so a Disable call at that point skips the
		// texture swap but still turns off the collider.
		this.isEnabled = false;
		
		if (this.collider){
			this.collider.enabled = false;
		}
	}
	
	void OnTap ()
	{
		if (label != null){
			// Each tap takes 0.02 off every axis, so a scale of 1 becomes 0.98. A second tap
			// before an exit gives 0.96.
			this.transform.localScale = new Vector3(this.transform.localScale.x - 0.02f , this.transform.localScale.y - 0.02f , this.transform.localScale.z - 0.02f);
		}
		
		if (soundTap != null){
			AudioManager.PlaySFX(soundTap, false);
		}
	}
	
	void OnTouchExit(){
		if (label!= null){
			this.transform.localScale = originalScale;
		}
	}
	
	
}
