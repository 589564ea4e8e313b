/*
 * Drives one cell of the shop's item grid. SetItem reads a prop's lock, discovery, ownership,
 * count and equipped state into flags, and refreshSlot turns those flags into background textures,
 * icon tint, quantity text, check mark and upgrade bars. Touching the cell publishes its item and
 * index through static ShopController fields. Each cell's Update compares itself with
 * ShopController.currentSlotSelected to play or freeze its Slot_Item animation.
 */
using UnityEngine;

public class SlotItemBehaviour : MonoBehaviour {

	public ShopController shopController;
	public bool selected;

	public bool isInfinit;
	public int totalItens;
	public TextMesh numberTotal;
	public GameObject slotNumber,slotItem,Icon,lockIcon,checkEquiped;
	public Renderer[] upgradeBar;
	public Texture[] iconItens;

	public Texture upgradeOff,upgradeOn,slotOff,slotOn,slotBlack;

	private PropsBehaviour currentItem;
	private int indexItem;
	private Color originalColor;
	/// <summary>
	/// Set by ShowSlot and HideSlot, and forced true by refreshSlot when no item is assigned; while
	/// true it suppresses the check mark and upgrade bars.
	/// </summary>
	bool empty = false;
	bool isChange;
	bool inUse;
	bool isOwned;
	bool isDiscovery;
	bool locked = true;
	Animation anim;

	// Use this for initialization
	void Start () {

		originalColor.r = 0.5f;
		originalColor.g = 0.5f;
		originalColor.b = 0.5f;
		originalColor.a = 1f;

		anim = GetComponent<Animation> ();

		checkEquiped.renderer.enabled = false;

	}
	
	// Update is called once per frame
	void Update () {

		// Plays the animation from 0 once when this cell is selected on the description tab;
		// isChange stops it replaying every frame until the cell is deselected.
		if (ShopController.lastTab == TabCategory.DESCRIPTION && ShopController.currentSlotSelected == this && !isChange) {

			anim ["Slot_Item"].time = 0;
			anim ["Slot_Item"].speed = 1f;
			animation.Play();


			isChange = true;

		} else {

			if (ShopController.currentSlotSelected != this) {

				// Unselected cells are frozen at 0.6 seconds with speed 0 and re-armed for the
				// next selection.
				anim ["Slot_Item"].time = 0.6f;
				anim ["Slot_Item"].speed = 0f;
				animation.Play ();

				isChange = false;
			}

		}


	}

	public void SelectItem(bool valueToSet){

		selected = valueToSet;
		refreshSlot ();

	}




	public void refreshSlot(){


		// Black background by default; owned or in-use items switch to slotOff below.
		slotItem.renderer.material.mainTexture = slotBlack;
		slotNumber.renderer.material.mainTexture = slotBlack;

		if (currentItem == null) {

			empty = true;

		}

		if (locked) {

			showItem (lockIcon);
			// The discovery check below sets the tint again, so a locked but discovered item keeps
			// a grey icon under the lock.
			Icon.renderer.material.color = Color.black;



		} else {

			hideItem(lockIcon);

		}

		// default hide number slot and total
		hideItem (slotNumber);
		hideItem(numberTotal.gameObject);


		// The count shows only for discovered, counted items that the player's rank unlocks or
		// that are already owned.
		if (isDiscovery) {

			if (!isInfinit) {

				if (currentItem) {
					if (PlayerStatsController.GetPlayerRank () >= currentItem.minimumXPLevel || currentItem.isMine ()) {
						showItem (slotNumber);
						showItem (numberTotal.gameObject);
						numberTotal.text = totalItens.ToString ();
					}
				}


			}

		}

		if (isOwned) {

			slotItem.renderer.material.mainTexture = slotOff;
			slotNumber.renderer.material.mainTexture = slotOff;
			Icon.renderer.material.color = originalColor;

		}

		if (!isDiscovery) {

			Icon.renderer.material.color = Color.black;

		}else {


			Icon.renderer.material.color = originalColor;

		}

		if (inUse) {

			slotItem.renderer.material.mainTexture = slotOff;
			slotNumber.renderer.material.mainTexture = slotOff;
			checkEquiped.renderer.enabled = true;
			Icon.renderer.material.color = originalColor;
		} else {

			checkEquiped.renderer.enabled = false;

		}

		if (empty) {

			checkEquiped.renderer.enabled = false;

		}


		// Bar i lights when the upgrade level is at least i + 2, so level 3 with four bars lights
		// bars 0 and 1. Riders, hats and empty cells hide the bars.
		if (!empty && ShopController.tabClicked != TabCategory.RIDERS && ShopController.tabClicked != TabCategory.HATS) {

			if (currentItem != null) {

				for (int i = 0; i < upgradeBar.Length; i++) {

					upgradeBar[i].enabled = true;

					if (currentItem.GetUpgradeLevel() >= i + 2) {

						upgradeBar[i].material.mainTexture = upgradeOn;

					} else {

						upgradeBar[i].material.mainTexture = upgradeOff;

					}

				}


			}

		} else {

			for (int i = 0; i < upgradeBar.Length; i++) {

				upgradeBar[i].enabled = false;

			}

		}

	}

	public void ShowSlot(){


		// Everything is shown first, then refreshSlot hides what the item's state does not need.
		empty = false;

		showItem (slotItem);
		showItem (Icon);
		showItem (slotNumber);
		showItem (numberTotal.gameObject);
		showItem (lockIcon);

		gameObject.GetComponent<Collider>().enabled = true;
		
		refreshSlot ();

	}

	public void HideSlot(){


		// Refreshing with empty set turns off the check mark and upgrade bars, which the hide
		// calls below leave alone.
		empty = true;
		selected = false;
		
		refreshSlot ();

		hideItem (slotItem);
		hideItem (Icon);
		hideItem (slotNumber);
		hideItem (numberTotal.gameObject);
		hideItem (lockIcon);

		gameObject.GetComponent<Collider>().enabled = false;


	}

	public void SetItem(PropsBehaviour item,int index){


		indexItem = index;


		changeIcon (item.icon);

		// Locked unless the item can be obtained or is already owned.
		locked = !(item.CanHaveIt() || item.isMine());

		isDiscovery = item.isDiscovery ();

		// Only consumable and special weapons carry a count; other types are unlimited.
		if (item.type == PropType.PROP_CONSUMWEAPON || item.type == PropType.PROP_SPECIALWEAPON) {

			isInfinit = false;
			totalItens = item.GetQuantity ();

		} else {

			isInfinit = true;

		}

		if (item.isMine ()) {
		
			isOwned = true;
		} else {

			isOwned = false;
		
		}

		currentItem = item;

		WeaponBase weapon1 = shopController.currentNormalWeapon1;
		WeaponBase weapon2 = shopController.currentNormalWeapon2;
		WeaponBase special = shopController.currentSpecialWeapon;
		WeaponBase bomb1 = shopController.currentBomb1;
		WeaponBase bomb2 = shopController.currentBomb2;
		RiderBehaviour rider = shopController.currentRider;
		HatBehaviour hat = shopController.currentHat;
		// In use only when the propName matches an item equipped in shopController and the clicked
		// tab is that item's category; normal weapons and bombs compare against both of their
		// slots.
		inUse = false;

		switch (item.type) {

			case PropType.PROP_NORMALWEAPON:

			if (weapon1 != null && item.propName == weapon1.GetComponent<PropsBehaviour>().propName && ShopController.tabClicked == TabCategory.NORMALGUNS) {

					inUse = true;

					
				}

			if (weapon2 != null && item.propName == weapon2.GetComponent<PropsBehaviour>().propName && ShopController.tabClicked == TabCategory.NORMALGUNS) {

					inUse = true;


					
				}

				break;

			case PropType.PROP_SPECIALWEAPON:

				if (special != null && item.propName == special.GetComponent<PropsBehaviour>().propName && ShopController.tabClicked == TabCategory.SPECIALGUNS) {

					inUse = true;


					
				}

				break;

			case PropType.PROP_CONSUMWEAPON:

				if (bomb1 != null && item.propName == bomb1.GetComponent<PropsBehaviour>().propName && ShopController.tabClicked == TabCategory.BOMBS) {

					inUse = true;


					
				}
			if (bomb2 != null && item.propName == bomb2.GetComponent<PropsBehaviour>().propName && ShopController.tabClicked == TabCategory.BOMBS) {

					inUse = true;


					
				}

				break;

			case PropType.PROP_HAT:

				if (hat != null && item.propName == hat.GetComponent<PropsBehaviour>().propName && ShopController.tabClicked == TabCategory.HATS) {

					inUse = true;


					
				}

				break;

			case PropType.PROP_RIDER:

				if (rider != null && item.propName == rider.GetComponent<PropsBehaviour>().propName && ShopController.tabClicked == TabCategory.RIDERS) {

					inUse = true;


					
				}
				
				break;
			
		}
		

		
		refreshSlot ();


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

	void OnTouchExit(){

		// These statics feed the description page, and becoming currentSlotSelected drives the
		// Update animation in every cell.
		ShopController.indexItemDisplay = indexItem;
		ShopController.itemDisplay = currentItem;
		ShopController.tabToGo = TabCategory.DESCRIPTION;
		ShopController.displayWeaponInCowboy = false;

		ShopController.currentSlotSelected = this;

	}

}
