/*
 * The same tappable button, except that Start registers ButtonSliderTouchProcessor, which raycasts
 * from a camera tagged Slider. Taps shrink the button and play a sound, exits restore its scale,
 * and Enable and Disable swap textures and toggle the collider.
 */
using UnityEngine;

public class ButtonSlider : MonoBehaviour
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
		
		TouchController.AddTouchProcessor(100, typeof(ButtonSliderTouchProcessor));
		gameObject.layer = LayerMask.NameToLayer("Button");
		
		this.isEnabled = true;
		if (this.renderer){
			enabledTexture = this.renderer.material.mainTexture;
		}
		
		// originalScale is set only when a child label exists, which is why the tap and exit
		// handlers check label first.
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
		
		// The texture changes only on a real transition, while the collider is always updated. A
		// disabled collider keeps the slider raycast from reaching this button.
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
		this.isEnabled = false;
		
		if (this.collider){
			this.collider.enabled = false;
		}
	}
	
	void OnTap ()
	{
		if (label != null){
			// This shrinks the button by 0.02 on each axis. Scale 1 becomes 0.98, and repeated
			// taps with no exit keep shrinking it.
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
