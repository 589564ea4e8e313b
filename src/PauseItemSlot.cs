/*
 * Draws one item slot in a pause popup. It shows the item's icon, its quantity as two digits and
 * its upgrade bars. Update dims and freezes the slot animation unless this slot is the one
 * selected in PausePopUpControl. OnTap highlights the slot, shows or hides the buy button and
 * reports its index to the control.
 */
using UnityEngine;

public class PauseItemSlot : MonoBehaviour {
	
	public bool selected;
	public int totalItens = 0;
	public TextMesh numberTotal;
	
	public GameObject slotNumber, slotItem, Icon;
	public Renderer[] upgradeBar;

	public Texture upgradeOff, upgradeOn;
	public Texture emptySlot, slotOff, slotOn, slotBlack;
	
	private PropsBehaviour currentItem;
	public PausePopUpControl control;
	public int index;
	/// <summary>
	/// Copied from index when SetItem runs, so changing index later has no effect until the next
	/// SetItem.
	/// </summary>
	private int slotIndex;
	
	private Color originalColor;
	
	private Animation anim;
	
	public PropsBehaviour GetItem()	{
		return this.currentItem;
	}
	
	void Awake(){
		// This sets a mid-grey tint. Alpha is 1 here and later switches between 1 for full and 0.3
		// for dimmed.
		originalColor.r = 0.5f;
		originalColor.g = 0.5f;
		originalColor.b = 0.5f;
		originalColor.a = 1;
		// currentItem is still null here, so the slot starts empty.
		refreshSlot();
	}
	
	void Start(){
		anim = this.GetComponent<Animation>();
	}
	
	void Update(){
		if (currentItem){
			// D2 pads to two digits, so a quantity of 5 shows as 05.
			numberTotal.text = currentItem.GetQuantity().ToString("D2");
		}
		
		if (currentItem == null || control.GetCurrentSlot() != this.slotIndex){
			// Unselected or empty slots hold the animation still at 0.6 seconds with speed 0.
			anim["Slot_Item"].time = 0.6f;
			anim["Slot_Item"].speed = 0;
			
			if (currentItem != null){
				originalColor.a = 0.3f;
				Icon.renderer.material.color = originalColor;
				slotItem.renderer.material.mainTexture = this.slotBlack;
			}
		}else{
			// The selected slot's animation is positioned from realtimeSinceStartup on each frame
			// instead of advancing by itself.
			anim["Slot_Item"].time = Time.realtimeSinceStartup;
		}
	}
	
	
	
	public void refreshSlot(){
		if (currentItem == null){
			Icon.renderer.material.mainTexture = emptySlot;
			slotNumber.renderer.enabled = false;
			numberTotal.text = string.Empty;
			slotItem.renderer.material.mainTexture = this.slotBlack;
			for(var c=0; c < upgradeBar.Length; c++){
				upgradeBar[c].enabled = false;
			}
			
		}else{
			slotNumber.renderer.enabled = true;
			slotItem.renderer.material.mainTexture = this.slotOff;
			slotNumber.renderer.material.mainTexture = this.slotOff;
			Icon.renderer.material.color = originalColor;
		}
	}
	public void SetItem(PropsBehaviour item){
		currentItem = item;
		this.slotIndex = index;
		if (currentItem != null){
			changeIcon(currentItem.icon);
			for(var c=0; c < upgradeBar.Length; c++){
				upgradeBar[c].enabled = true;
				// Bar c lights when the level is at least c + 2. Level 1 lights none, and level 3
				// lights bars 0 and 1.
				if (currentItem.GetUpgradeLevel() >= (c+2)){
					upgradeBar[c].material.mainTexture = this.upgradeOn;
				}else{
					upgradeBar[c].material.mainTexture = this.upgradeOff;
				}
			}
		}
		refreshSlot();
	}
	
	private void changeIcon(Texture iconTexture){
		Icon.renderer.material.mainTexture = iconTexture;
	}
	
	void OnTap(){
		if ((currentItem!= null)&& control){
			
			control.boardBuy.ShowButton();
			this.animation.Stop();
			// The animation restarts from 0 at normal speed. The next Update sets the time again
			// while this slot is selected.
			anim["Slot_Item"].time = 0;
			anim["Slot_Item"].speed = 1;
			this.animation.Play();
			
			
			slotItem.renderer.material.mainTexture = this.slotOn;
			originalColor.a = 1;
			Icon.renderer.material.color = originalColor;
		}else{
			control.boardBuy.HideButton();
		}
		
		// The slot index is passed on whether or not the slot holds an item.
		control.SelectSlot(this.slotIndex);
	}
}
