/*
 * Drives one of the loadout slots in the weapon choice popup. SetItem shows a prop's icon, count
 * and upgrade bars, and marks the slot selected when the prop matches an equipped weapon or bomb.
 * Touching the slot picks the matching player slot and tab, hides the popup, and equips the item
 * at ShopController.indexItemDisplay into that player slot. The equip step updates
 * PropsController, the player slot, the cowboy model for normal guns and shopController's
 * current-item fields. Update animates the slot recorded in ShopController.currentSlotChoice and
 * freezes the others.
 */
using UnityEngine;

public class SlotItemChoiceBehaviour : MonoBehaviour {


	public ShopController shopController;
	public CowboyBehaviour cowboy;
	public bool selected;

	public bool isInfinit;
	public int totalItens;
	public TextMesh numberTotal;
	public GameObject slotNumber,slotItem,Icon;
	public Renderer[] upgradeBar;

	public PlayerBehaviour playerBehaviour;
	public Texture[] iconItens;
	public Texture upgradeOff,upgradeOn,slotOff,slotOn,slotBlack;

	private PropsBehaviour currentItem;
	private int indexItem;
	private Color originalColor;
	/// <summary>
	/// When true, refreshSlot hides the icon and count after drawing them.
	/// </summary>
	public bool empty = false;
	bool isChange;
	public TypeSlotPlayer TypeSlot;

	public ButtonAnimation popUpChoiceSlot;

	Animation anim;

	// Use this for initialization
	void Start () {

		originalColor.r = 0.5f;
		originalColor.g = 0.5f;
		originalColor.b = 0.5f;
		originalColor.a = 1f;

		anim = GetComponent<Animation> ();

	}
	
	// Update is called once per frame
	void Update () {

		// Plays once when this slot becomes currentSlotChoice; every other slot is frozen at 0.6
		// seconds with speed 0 and re-armed.
		if (!isChange && ShopController.currentSlotChoice == this) {

			anim ["Slot_Item"].time = 0;
			anim ["Slot_Item"].speed = 1f;
			animation.Play();
			isChange = true;

		} else {

			if (ShopController.currentSlotChoice != this) {


					anim ["Slot_Item"].time = 0.6f;
					anim ["Slot_Item"].speed = 0f;
					animation.Play ();


				isChange = false;

			}

		}


	}




	public void refreshSlot(){

		// Choice slots always use the owned background and grey icon; there is no lock or
		// discovery state here.
		slotItem.renderer.material.mainTexture = slotOff;
		slotNumber.renderer.material.mainTexture = slotOff;
		Icon.renderer.material.color = originalColor;

		if (isInfinit) {

			hideItem(slotNumber);
			hideItem(numberTotal.gameObject);

		} else {

			showItem(slotNumber);
			showItem(numberTotal.gameObject);
			// The count is read live from the item, not from totalItens.
			numberTotal.text = currentItem.GetQuantity().ToString();

		}


		// Bar i lights when the upgrade level is at least i + 2, so level 2 lights only bar 0.
		for (int i = 0; i < upgradeBar.Length; i++) {

			upgradeBar[i].enabled = true;
			
			if (currentItem.GetUpgradeLevel() >= i + 2) {
				
				upgradeBar[i].material.mainTexture = upgradeOn;
				
			} else {
				
				upgradeBar[i].material.mainTexture = upgradeOff;
				
			}
			
		}

		// Runs last so an empty slot hides the number and icon even when the branches above showed
		// them.
		if (empty) {

			hideItem(slotNumber);
			hideItem(numberTotal.gameObject);
			hideItem(Icon);

		}

	}

	public void SetItem(PropsBehaviour item){


		changeIcon (item.icon);

		if (item.type == PropType.PROP_CONSUMWEAPON || item.type == PropType.PROP_SPECIALWEAPON) {
			
			isInfinit = false;
			totalItens = item.GetQuantity ();
			
		} else {
			
			isInfinit = true;
			
		}

		currentItem = item;

		WeaponBase weapon1 = shopController.currentNormalWeapon1;
		WeaponBase weapon2 = shopController.currentNormalWeapon2;
		WeaponBase bomb1 = shopController.currentBomb1;
		WeaponBase bomb2 = shopController.currentBomb2;

		// Recomputed on each call: true only when the propName matches one of the two equipped
		// normal weapons or bombs; other types stay false.
		selected = false;

		switch (item.type) {

			case PropType.PROP_NORMALWEAPON:
			
				if (weapon1 != null && item.propName == weapon1.GetComponent<PropsBehaviour>().propName) {

					selected = true;
					
					
				}
			
				if (weapon2 != null && item.propName == weapon2.GetComponent<PropsBehaviour>().propName) {

				selected = true;
					
					
				}

				break;

			case PropType.PROP_CONSUMWEAPON:

				if (bomb1 != null && item.propName == bomb1.GetComponent<PropsBehaviour>().propName) {

					selected = true;
					
					
				}
			if (bomb2 != null && item.propName == bomb2.GetComponent<PropsBehaviour>().propName) {

				selected = true;
					
					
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

		// Maps this popup slot to the player's slot and the tab for that category; a SpecialWeapon
		// slot matches none of these and leaves PlayerBehaviour.selectSlot as it was.
		if (TypeSlot == TypeSlotPlayer.Bomb1) {
			
			PlayerBehaviour.selectSlot = playerBehaviour.bomb1;
			
			ShopController.tabToGo = TabCategory.BOMBS;
			
		} else if (TypeSlot == TypeSlotPlayer.Bomb2) {
			
			PlayerBehaviour.selectSlot = playerBehaviour.bomb2;
			
			ShopController.tabToGo = TabCategory.BOMBS;
			
		} else if (TypeSlot == TypeSlotPlayer.NormalWeapon1) {
			
			PlayerBehaviour.selectSlot = playerBehaviour.primaryGun;
			
			ShopController.tabToGo = TabCategory.NORMALGUNS;
			
		} else if (TypeSlot == TypeSlotPlayer.NormalWeapon2) {
			
			PlayerBehaviour.selectSlot =  playerBehaviour.secundaryGun;
			
			ShopController.tabToGo = TabCategory.NORMALGUNS;
			
		}

		ShopController.currentSlotChoice = this;
		// The popup is hidden before the equip step, whether or not a player slot is set.
		popUpChoiceSlot.HideButton();


		PropsBehaviour newProp = null;

		// The switch follows the player slot's own type. Each case writes the new prop to
		// PropsController, the player slot and shopController, so the shop's equipped-item checks
		// see it.
		if (TypeSlot != TypeSlotPlayer.SpecialWeapon && PlayerBehaviour.selectSlot != null) {

			switch(PlayerBehaviour.selectSlot.TypeSlot){
		
				case TypeSlotPlayer.NormalWeapon1:
					// indexItemDisplay must be a valid normal weapon index, set earlier when a
					// grid slot was touched. Only the cowboy gets a new object of the item.
					newProp = PropsController.GetPropsOfType(PropType.PROP_NORMALWEAPON)[ShopController.indexItemDisplay];
					PropsController.SetPrimaryWeapon(0,newProp);
					PlayerBehaviour.selectSlot.empty = false;
					PlayerBehaviour.selectSlot.SetItem(newProp,ShopController.indexItemDisplay);
					// The bomb cases below skip the cowboy model update.
					cowboy.ChangePrimaryWeapon(PropsController.InstantiateNormalWeapon(ShopController.indexItemDisplay));

					shopController.currentNormalWeapon1 = newProp.GetComponent<WeaponBase>();

				break;

				case TypeSlotPlayer.NormalWeapon2:
					newProp = PropsController.GetPropsOfType(PropType.PROP_NORMALWEAPON)[ShopController.indexItemDisplay];
					// NormalWeapon2 writes to index 1 of the primary weapons; NormalWeapon1 uses
					// index 0.
					PropsController.SetPrimaryWeapon(1,newProp);
					PlayerBehaviour.selectSlot.empty = false;
					PlayerBehaviour.selectSlot.SetItem(newProp,ShopController.indexItemDisplay);
					cowboy.ChangePrimaryWeapon(PropsController.InstantiateNormalWeapon(ShopController.indexItemDisplay));

					shopController.currentNormalWeapon2 = newProp.GetComponent<WeaponBase>();		
			
					
				break;

				case TypeSlotPlayer.Bomb1:

					newProp = PropsController.GetPropsOfType(PropType.PROP_CONSUMWEAPON)[ShopController.indexItemDisplay];

					// Bombs go to the secondary weapons, index 0 for Bomb1 and index 1 for Bomb2.
					PropsController.SetSecondaryWeapon(0,newProp);

					PlayerBehaviour.selectSlot.empty = false;
					PlayerBehaviour.selectSlot.SetItem(newProp,ShopController.indexItemDisplay);

					shopController.currentBomb1 = newProp.GetComponent<WeaponBase>();

				break;

				case TypeSlotPlayer.Bomb2:
					
					newProp = PropsController.GetPropsOfType(PropType.PROP_CONSUMWEAPON)[ShopController.indexItemDisplay];
					PropsController.SetSecondaryWeapon(1,newProp);
					PlayerBehaviour.selectSlot.empty = false;
					PlayerBehaviour.selectSlot.SetItem(newProp,ShopController.indexItemDisplay);

					shopController.currentBomb2 = newProp.GetComponent<WeaponBase>();

				break;
				

					
			}

		}

	}


}
