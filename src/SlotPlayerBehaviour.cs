/*
 * Drives one of the player's loadout slots in the shop. SetItem copies a prop's icon, count and
 * ownership into fields, and refreshSlot turns empty, disponible and selected into icon
 * visibility, count text and background texture. Touching the slot registers it as
 * PlayerBehaviour.selectSlot and steers ShopController to the matching category tab, or to the
 * description page when the slot holds an item. Update plays the Slot_Item animation once while
 * the slot is selected on the description tab.
 */
using UnityEngine;


public class SlotPlayerBehaviour : MonoBehaviour {

	public bool locked = false;
	public bool selected;
	/// <summary>
	/// Chooses slotOff over slotBlack; SetItem only ever sets it true, and only for owned items.
	/// </summary>
	public bool disponible =false;
	public bool empty = false;
	/// <summary>
	/// Cleared by refreshSlot when the slot is selected and set by Update after playing, so each
	/// selection replays the animation once.
	/// </summary>
	public bool isChange;

	public bool isInfinit;
	public int totalItens;
	public TypeSlotPlayer TypeSlot;
	public TextMesh numberTotal;
	public GameObject slotNumber,slotItem,Icon,lockIcon;

	public Texture slotOff,slotOn,slotBlack;

	public PropsBehaviour currentItem;
	public int indexItem;

	public ShopController shopController;



	Animation anim;

	// Use this for initialization
	void Start () {
	
		// refreshSlot does not use anim, so calling it before anim is fetched works.
		refreshSlot ();
		anim = GetComponent<Animation> ();

	}
	
	// Update is called once per frame
	void Update () {

		if (ShopController.lastTab == TabCategory.DESCRIPTION && selected && !isChange) {

			anim ["Slot_Item"].time = 0;
			anim ["Slot_Item"].speed = 1f;
			animation.Play();


			isChange = true;

		} else {

			// Freezes at 0.6 seconds with speed 0 after deselection, or whenever the description
			// tab is left.
			if ((isChange && !selected) || ShopController.lastTab != TabCategory.DESCRIPTION) {

				anim ["Slot_Item"].time = 0.6f;
				anim ["Slot_Item"].speed = 0f;
				animation.Play();


			}

		}


	}



	public void SelectItem(bool valueToSet){

		selected = valueToSet;
		refreshSlot();

	}

	public void SetDisponible(bool valueToSet){

		disponible = valueToSet;
		refreshSlot();

	}

	public void refreshSlot(){

		locked = false;

		// An empty slot is forced to unlimited so that the count below is hidden along with the
		// icon.
		if (empty) {
			isInfinit = true;
			hideItem (Icon);
		} else {

			showItem(Icon);

		}

		if (locked) {
			
			showItem (lockIcon);
			
		} else {
			
			hideItem (lockIcon);
			
		}
		if (isInfinit) {
		
			hideItem (slotNumber);
			hideItem(numberTotal.gameObject);

		} else {

			showItem(slotNumber);
			showItem(numberTotal.gameObject);
			numberTotal.text = totalItens.ToString();

		}


		if (!disponible) {

			slotItem.renderer.material.mainTexture = slotBlack;

		}else {

			slotItem.renderer.material.mainTexture = slotOff;

		}


		// The selected texture overrides the disponible choice above.
		if (selected) {

			slotItem.renderer.material.mainTexture = slotOn;

			isChange = false;

		}
	}

	public void ShowSlot(){



		showItem (slotItem);
		showItem (Icon);
		showItem (slotNumber);
		showItem (numberTotal.gameObject);
		showItem (lockIcon);

		// All parts are shown first so that refreshSlot can hide what the state does not need;
		// HideSlot, by contrast, does not refresh.
		refreshSlot ();

		gameObject.GetComponent<Collider>().enabled = true;


	}

	public void HideSlot(){


		hideItem (slotItem);
		hideItem (Icon);
		hideItem (slotNumber);
		hideItem (numberTotal.gameObject);
		hideItem (lockIcon);

		gameObject.GetComponent<Collider>().enabled = false;



	}

	public void SetItem(PropsBehaviour item,int indexProp){


		// An empty slot keeps its old item fields and only redraws.
		if (!empty) {

			changeIcon (item.icon);

			locked = false;
			if (item.type == PropType.PROP_CONSUMWEAPON || item.type == PropType.PROP_SPECIALWEAPON) {
			
				isInfinit = false;
				totalItens = item.GetQuantity ();
			
			} else {
			
				isInfinit = true;
			
			}

			if (item.isMine ()) {

				// Not owning an item does not clear disponible here.
				disponible = true;

			}

			indexItem = indexProp;
			currentItem = item;

		}

		refreshSlot ();

	}

	public void hideIcon(){
		
		
		hideItem (Icon);
		
		
	}

	public void showIcon(){
		
		
		showItem (Icon);
		
		
	}

	void changeIcon(Texture iconTexture){
		
		Icon.renderer.material.mainTexture = iconTexture;
		
	}

	void hideItem(GameObject item){


		item.GetComponent<Renderer>().enabled = false;

	}

	void showItem(GameObject item){
		
		
		
		item.GetComponent<Renderer>().enabled = true;

	}

	public void OnTouchExit(){

		// Each case opens the slot's category tab only when it is not already open. If the slot
		// holds an item, tabToGo is then replaced by DESCRIPTION while tabClicked keeps the
		// category.
		PlayerBehaviour.selectSlot = this;

		switch (TypeSlot) {

		case TypeSlotPlayer.NormalWeapon1:

			if(ShopController.lastTab != TabCategory.NORMALGUNS){

				ShopController.tabToGo = TabCategory.NORMALGUNS;
				ShopController.tabClicked = TabCategory.NORMALGUNS;

			}

			if (currentItem != null) {

				ShopController.itemDisplay = currentItem;
				ShopController.indexItemDisplay = indexItem;
				ShopController.tabToGo = TabCategory.DESCRIPTION;

			}

		break;

		case TypeSlotPlayer.NormalWeapon2:
			
			if(ShopController.lastTab != TabCategory.NORMALGUNS){
				
				ShopController.tabToGo = TabCategory.NORMALGUNS;
				ShopController.tabClicked = TabCategory.NORMALGUNS;
				
			}
			
			if (currentItem != null) {
				
				ShopController.itemDisplay = currentItem;
				ShopController.indexItemDisplay = indexItem;
				ShopController.tabToGo = TabCategory.DESCRIPTION;
				
			}
			
			break;

		case TypeSlotPlayer.SpecialWeapon:

			if(ShopController.lastTab != TabCategory.SPECIALGUNS){
				
				ShopController.tabToGo = TabCategory.SPECIALGUNS;
				ShopController.tabClicked = TabCategory.SPECIALGUNS;
				
			}
			
			if (currentItem != null) {
				
				ShopController.itemDisplay = currentItem;
				// Special weapons and bombs look up their index by propName, while normal guns
				// reuse the indexItem stored by SetItem.
				ShopController.indexItemDisplay = PropsController.GetPropIndex(currentItem.propName,PropType.PROP_SPECIALWEAPON);
				ShopController.tabToGo = TabCategory.DESCRIPTION;
				
			}

		break;

		case TypeSlotPlayer.Bomb1:

			if(ShopController.lastTab != TabCategory.BOMBS){
				
				ShopController.tabToGo = TabCategory.BOMBS;
				ShopController.tabClicked = TabCategory.BOMBS;
				
			}
			
			if (currentItem != null) {
				
				ShopController.itemDisplay = currentItem;
				ShopController.indexItemDisplay = PropsController.GetPropIndex(currentItem.propName,PropType.PROP_CONSUMWEAPON);
				ShopController.tabToGo = TabCategory.DESCRIPTION;
				
			}
			
			break;

		case TypeSlotPlayer.Bomb2:
			
			if(ShopController.lastTab != TabCategory.BOMBS){
				
				ShopController.tabToGo = TabCategory.BOMBS;
				ShopController.tabClicked = TabCategory.BOMBS;
				
			}
			
			if (currentItem != null) {
				
				ShopController.itemDisplay = currentItem;
				ShopController.indexItemDisplay =  PropsController.GetPropIndex(currentItem.propName,PropType.PROP_CONSUMWEAPON);
				ShopController.tabToGo = TabCategory.DESCRIPTION;
				
			}
			
			break;

		}

	}



}
