/*
 * Fills the shop detail panel for one PropsBehaviour: texts, icon, upgrade pips, stat bars, and
 * which buy, upgrade and equip buttons are visible. SetDescription first hides every buy and
 * upgrade button, both price descriptions and all three info groups, then re-shows what the
 * current tab and the item's PropType allow, so hides must come before shows. The equipped slots
 * read from shopController set duplicateItem, which hides the equip button and shows the "Equiped"
 * message. Visibility is switched by enabling renderers and colliders rather than activating
 * GameObjects, so hidden controls stay in the scene.
 */
using UnityEngine;

public class DescriptionShopBehaviour : MonoBehaviour
{
	public TextMesh nameItem;
	public TextMesh priceItemMoney;
	public TextMesh descPriceMoneyText;
	public TextMesh descPriceGoldText;
	public TextMesh priceItemGold;
	public TextMesh priceAmmoMoney;
	public TextMesh priceAmmoGold;
	public TextMesh priceUpgradeMoney;
	public TextMesh description;
	public TextMesh messageUpgrade;
	public TextMesh textSpeed;
	public TextMesh messageError;
	public TextMesh youNeedText;
	public TextMesh descFeatureHat;
	public TextMesh messageBuyAndUse;
	
	public Button buttonBuyMoney;
	public Button buttonBuyGold;
	public Button buttonUpgradeMoney;
	public Button buttonBuyAmmoMoney;
	public Button buttonBuyAmmoGold;
	public Button buttonEquip;
	
	public GameObject iconItem;
	public GameObject infoWeapon;
	public GameObject infoRider;
	public GameObject infoHat;
	public GameObject lockHat;
	public GameObject descPriceMoney;
	public GameObject descPriceGold;
	/// <summary>
	/// One renderer per upgrade pip on weapon tabs; pip i lights when the item's upgrade level is
	/// at least i+2.
	/// </summary>
	public Renderer[] upgradeBar;
	
	public Texture upgradeOff;
	public Texture upgradeOn;
	public Texture buyOn;
	public Texture buyOff;
	public Texture buyAmmoOn;
	public Texture buyAmmoOff;
	
	/// <summary>
	/// Shows the minimumXPLevel stars next to youNeedText when the player's rank is too low to use
	/// the item.
	/// </summary>
	public LevelStarsBehaviour starsYouNeed;
	public LevelBarBehaviour barDamage;
	public LevelBarBehaviour barFireRate;
	public LevelBarBehaviour barRange;
	public LevelBarBehaviour barSpeed;
	public LevelBarBehaviour barPush;
	public ArmorDisplayBehaviour armorDisplay;
	public ShopController shopController;
	public EfficiencyBarBehaviour barEfficiency;
	/// <summary>
	/// Recomputed at the start of each SetDescription call; true when the shown item's propName
	/// equals the name of any equipped weapon, bomb, special, rider or hat.
	/// </summary>
	private bool duplicateItem = false;
	
	
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// The result depends on ShopController.tabClicked as well as item.type, so the tab must be set
	/// before calling; weapon tabs read a WeaponBase from the item and the rider tab a
	/// RiderBehaviour.
	/// </summary>
	public void SetDescription(PropsBehaviour item)
	{
		
		//GUNS
		WeaponBase weapon1 = shopController.currentNormalWeapon1;
		WeaponBase weapon2 = shopController.currentNormalWeapon2;
		WeaponBase bomb1 = shopController.currentBomb1;
		WeaponBase bomb2 = shopController.currentBomb2;
		WeaponBase special = shopController.currentSpecialWeapon;
		RiderBehaviour rider = shopController.currentRider;
		HatBehaviour hat = shopController.currentHat;
		
		// Empty slots keep string.Empty, so the name comparison below needs no null checks.
		string nameWeapon1 = string.Empty;
		string nameWeapon2 = string.Empty;
		string nameBomb1 = string.Empty;
		string nameBomb2 = string.Empty;
		string nameSpecial = string.Empty;
		string nameRider = string.Empty;
		string nameHat = string.Empty;
		
		if(weapon1 != null)
		{
			nameWeapon1 = weapon1.GetComponent<PropsBehaviour>().propName;
		}
        if(weapon2 != null)
		{
		
			nameWeapon2 = weapon2.GetComponent<PropsBehaviour>().propName;
		}
		if(special != null)
		{
			nameSpecial = special.GetComponent<PropsBehaviour>().propName;
		}
        if(bomb1 != null)
		{
			nameBomb1 = bomb1.GetComponent<PropsBehaviour>().propName;
		}
        if(bomb2 != null)
		{
			nameBomb2 = bomb2.GetComponent<PropsBehaviour>().propName;
		}
        if(rider != null)
		{
			nameRider = rider.GetComponent<PropsBehaviour>().propName;
		}
        if(hat != null)
		{
			nameHat = hat.GetComponent<PropsBehaviour>().propName;
		}
		//CHECK IF IS AN ITEM THAT I ALREADY HAVE EQUIPED
		if(item.propName == nameWeapon1 || item.propName == nameWeapon2 || item.propName == nameBomb1 || item.propName == nameBomb2 || item.propName == nameSpecial || item.propName == nameRider || item.propName == nameHat)
		{
			duplicateItem = true;
		}
		else
		{
			duplicateItem = false;
		}
		
		//ICON GENERIC ITENS
		iconItem.renderer.material.mainTexture = item.icon;
		
		// Stars are set for every item here; the type cases below decide whether they are visible.
		starsYouNeed.SetStars(item.minimumXPLevel);
		
		//DESCRIPTION OF ALL ITENS
		description.text = item.description;
		nameItem.text = item.propName;
		// The same price and priceGold strings go to the item, ammo and description labels; only
		// the hides and shows below choose which of them the player sees.
		priceAmmoMoney.text = item.price.ToString() ;
		priceAmmoGold.text = item.priceGold.ToString() ;
		priceItemMoney.text = item.price.ToString() ;
		priceItemGold.text = item.priceGold.ToString();
		descPriceMoneyText.text = item.price.ToString() ;
		descPriceGoldText.text = item.priceGold.ToString() ;

		

		//GENERIC HIDES
		hideItem(buttonUpgradeMoney.gameObject);
		hideItem(buttonBuyMoney.gameObject);
		hideItem(buttonBuyGold.gameObject);
		hideItem(buttonBuyAmmoMoney.gameObject);
		hideItem(buttonBuyAmmoGold.gameObject);
		hideItem(descPriceMoney);
		hideItem(descPriceGold);
		hideInfoWeapon();
		hideInfoRider();
		hideInfoHat();
		
		//SHOW UPGRADE BARS
		if(ShopController.tabClicked != TabCategory.RIDERS && ShopController.tabClicked != TabCategory.HATS)
		{
			if(item != null)
			{
				for(int i = 0; i < upgradeBar.Length; i++)
				{
					upgradeBar[i].enabled = true;
					// With four pips and upgrade level 3, pips 0 and 1 light (3 >= 2, 3 >= 3) and
					// pips 2 and 3 stay off.
					if(item.GetUpgradeLevel() >= i+2 ) //upgrade level started at 1, so i plus two due to Discovery, and not add the level 0,1
					{
						upgradeBar[i].material.mainTexture = upgradeOn;
					}
					else
					{
						upgradeBar[i].material.mainTexture = upgradeOff;
					}
				}
			}
		}
		else
		{
			for(int i = 0; i < upgradeBar.Length; i++)
			{
				upgradeBar[i].enabled = false;
			}
		}
		
		//SHOW LEVELBARS FOR STATUS 
		if(ShopController.tabClicked != TabCategory.HATS && ShopController.tabClicked != TabCategory.RIDERS)
		{
			showInfoWeapon();
			// Each bar's value is the stat's max divided by upgradeMaxLevel, times the upgrade
			// level; with fireDamageMaxLevel 10, upgradeMaxLevel 5 and level 2 the bar shows 4 of
			// 10.
			barDamage.SetBarLevel(((item.GetComponent<WeaponBase>().fireDamageMaxLevel)/item.upgradeMaxLevel)*item.GetUpgradeLevel() , item.GetComponent<WeaponBase>().fireDamageMaxLevel);
			barFireRate.SetBarLevel(((item.GetComponent<WeaponBase>().fireRateMaxLevel)/item.upgradeMaxLevel)*item.GetUpgradeLevel() , item.GetComponent<WeaponBase>().fireRateMaxLevel);
			barRange.SetBarLevel(((item.GetComponent<WeaponBase>().fireRangeMaxLevel)/item.upgradeMaxLevel)*item.GetUpgradeLevel(), item.GetComponent<WeaponBase>().fireRangeMaxLevel);
		}
		else if(ShopController.tabClicked == TabCategory.HATS)
		{
			showInfoHat();
		}
		else if(ShopController.tabClicked == TabCategory.RIDERS)
		{
			showInfoRider();
			// Rider stats go to the display as they are, with no scaling by upgrade level.
			armorDisplay.SetArmor(item.GetComponent<RiderBehaviour>().ironHearts);
			barSpeed.SetBarLevel(item.GetComponent<RiderBehaviour>().speedMultiplier);
			barPush.SetBarLevel(item.GetComponent<RiderBehaviour>().pushStrenght);
		}
		
		//=======================SPECIFIC OF EACH TYPE=======================
		switch(item.type) 
		{
			// Normal weapons are bought once with price or priceGold and then upgraded; a zero
			// price keeps that currency's buy button hidden.
			case PropType.PROP_NORMALWEAPON:
				if (item.price > 0)
					showItem(buttonBuyMoney.gameObject);
				if (item.priceGold > 0)
					showItem(buttonBuyGold.gameObject);
				
				hideItem(buttonBuyAmmoGold.gameObject);
				hideItem(buttonBuyAmmoMoney.gameObject);
				
			
				//If i have it, show the upgrade button
				if(item.isMine())
				{
					hideItem(buttonBuyGold.gameObject);
					hideItem(buttonBuyMoney.gameObject);
					// Upgrade cost doubles for each level above 1: with priceUpgrade 100, level 1
					// costs 100 and level 3 costs 400 (two doublings).
					if(item.GetUpgradeLevel() < item.upgradeMaxLevel)
					{
						showItem(buttonUpgradeMoney.gameObject);
						// The upgrade button learns which item to upgrade from
						// ShopController.indexItemDisplay, not from this item reference.
						buttonUpgradeMoney.GetComponent<ButtonUpgradeBehaviour>().indexItemToUpgrade = ShopController.indexItemDisplay;
						float upgradePrice = item.priceUpgrade;
						for(int i = 1; i < item.GetUpgradeLevel(); i++)
						{
							upgradePrice *= 2;
						}
						priceUpgradeMoney.text = upgradePrice.ToString();
						messageUpgrade.text = string.Empty;
					}
					else
					{
						messageUpgrade.text = "Max Upgrade";
					}
				}
				else
				{
					//If i have the lvevel for it show the buttonBuy of each currency it has a price in
					if(item.CanHaveIt() && (PlayerStatsController.GetPlayerRank() >= item.minimumXPLevel))
					{
						if (item.priceGold > 0)
							showItem(buttonBuyGold.gameObject);
						if (item.price > 0)
							showItem(buttonBuyMoney.gameObject);
					}
					//if do not have the level for the item, dont show the button buy, descPriceMoney and descPriceGold
					else if(PlayerStatsController.GetPlayerRank() < item.minimumXPLevel)
					{
						hideItem(buttonBuyGold.gameObject);
						hideItem(buttonBuyMoney.gameObject);
						hideItem(descPriceGold);
						hideItem(descPriceMoney);
					}
					messageUpgrade.text = "You don't have this item";				
				}
				// Equip needs CanUseIt and the item not being equipped already.
				if(item.CanUseIt() && !duplicateItem)
				{
					showItem(buttonEquip.gameObject);
				}
				else
				{	
					hideItem(buttonEquip.gameObject);
				}
				
				//STAR LEVELS I NEED TO CARRY THIS WEAPON
				if(!item.CanUseIt() && PlayerStatsController.GetPlayerRank() < item.minimumXPLevel)
				{
					showItem(youNeedText);
					showItem(starsYouNeed.gameObject);
					starsYouNeed.SetStars(item.minimumXPLevel);
					
					messageBuyAndUse.text = string.Empty;
					messageError.text = "Level up to buy this item!";
					
				}
				else
				{
					hideItem(youNeedText);
					hideItem(starsYouNeed.gameObject);
					//MESSAGE IF I HAVE IT AND CANT EQUIP OR GET THE ITEM
					if(item.isMine() && !duplicateItem)
					{
						messageBuyAndUse.text = "Now you can equip";
					}
					else if (!item.isMine())
					{
						messageBuyAndUse.text = "Get it now!";
					}
					else
					{
						messageBuyAndUse.text = string.Empty;
					}
					
					messageError.text = string.Empty;
				}
				
				
				// Runs last so "Equiped" replaces whatever error text was chosen above.
				if(duplicateItem)
				{
					messageError.text = "Equiped";
				}
			break;
			
			// Consumable weapons sell ammo rather than the item, so only the ammo buttons are used
			// and the item buy buttons stay hidden.
			case PropType.PROP_CONSUMWEAPON:
				//AMMO WEAPONS SHOULD SHOW THIS TWO BUTTONS
				if (item.price > 0)
					showItem(buttonBuyAmmoMoney.gameObject);
				if (item.priceGold > 0)
					showItem(buttonBuyAmmoGold.gameObject);
				
				hideItem(buttonBuyGold.gameObject);
				hideItem(buttonBuyMoney.gameObject);
				
				
				//STAR LEVELS I NEED TO CARRY THIS WEAPON
				if(!item.CanUseIt() && PlayerStatsController.GetPlayerRank() < item.minimumXPLevel)
				{
					
					showItem(youNeedText);
					showItem(starsYouNeed.gameObject);
					starsYouNeed.SetStars(item.minimumXPLevel);
						
					messageBuyAndUse.text = string.Empty;
					messageError.text = "Level up to buy this item!";
				}
				else
				{
					
					if (item.priceGold > 0)
						showItem(buttonBuyAmmoGold.gameObject);
					if (item.price > 0)
						showItem(buttonBuyAmmoMoney.gameObject);
					hideItem(youNeedText);
					hideItem(starsYouNeed.gameObject);
					//MESSAGE IF I HAVE IT AND CANT EQUIP OR GET THE ITEM
					if(item.isMine() && !duplicateItem)
					{
						messageBuyAndUse.text = "Now you can equip";
					}
					else if (!item.isMine())
					{
						messageBuyAndUse.text = "Get it now!";
					}
					else
					{
						messageBuyAndUse.text = string.Empty;
					}
					
					messageError.text = string.Empty;
				}
				
				
				// Upgrading a consumable needs it discovered, usable and with quantity above zero;
				// the cost doubles per level as for normal weapons.
				if(item.isDiscovery() && item.CanUseIt() && item.GetQuantity() > 0)
				{
					if(item.GetUpgradeLevel() < item.upgradeMaxLevel )
					{				
						showItem(buttonUpgradeMoney.gameObject);
						buttonUpgradeMoney.GetComponent<ButtonUpgradeBehaviour>().indexItemToUpgrade = ShopController.indexItemDisplay;
						float upgradePrice = item.priceUpgrade;
						for(int i = 1; i < item.GetUpgradeLevel(); i++)
						{
							upgradePrice *= 2;
						}
						priceUpgradeMoney.text = upgradePrice.ToString();
						messageUpgrade.text = string.Empty;
					}
					else
					{
						messageUpgrade.text = "Max Upgrade";
					}
				}
				else
				{
					//SHOW MESSAGE DONTHAVE AND FIND BOMBS
					messageUpgrade.text = "You dont have any Ammo";
					// If the item is undiscovered or the rank is too low, the ammo buttons and
					// price descriptions are hidden again, undoing the shows above.
					if(!item.isDiscovery() || PlayerStatsController.GetPlayerRank() < item.minimumXPLevel)
					{
						hideItem(buttonBuyAmmoGold.gameObject);
						hideItem(buttonBuyAmmoMoney.gameObject);
						hideItem(descPriceGold);
						hideItem(descPriceMoney);						
						if(!item.isDiscovery())
						{
							messageBuyAndUse.text = "Explore and find it!";
						}
						else
						{
							messageBuyAndUse.text = string.Empty;
						}
					}
				}
				
				if(duplicateItem)
				{
					messageError.text = "Equiped";
				}
				
				//if i have and i can use it then show the button equip
				if(item.CanUseIt() && !duplicateItem && item.GetQuantity() > 0)
				{
					showItem(buttonEquip.gameObject);
				}
				else
				{
					hideItem(buttonEquip.gameObject);
				}
			break;
			
			// Special weapons follow the consumable flow, but upgrade and equip do not require a
			// quantity above zero.
			case PropType.PROP_SPECIALWEAPON:
				//AMMO WEAPONS SHOULD SHOW THIS TWO BUTTONS
				if (item.price > 0)
					showItem(buttonBuyAmmoMoney.gameObject);
				if (item.priceGold > 0)
					showItem(buttonBuyAmmoGold.gameObject);
				
				hideItem(buttonBuyGold.gameObject);
				hideItem(buttonBuyMoney.gameObject);
				
				
				//STAR LEVELS I NEED TO CARRY THIS WEAPON
				if(!item.CanUseIt() && PlayerStatsController.GetPlayerRank() < item.minimumXPLevel)
				{
					
					showItem(youNeedText);
					showItem(starsYouNeed.gameObject);
					starsYouNeed.SetStars(item.minimumXPLevel);
						
					messageBuyAndUse.text = string.Empty;
					messageError.text = "Level up to buy this item!";
				
					
				}
				else
				{
					
					if (item.priceGold > 0)
						showItem(buttonBuyAmmoGold.gameObject);
					if (item.price > 0)
						showItem(buttonBuyAmmoMoney.gameObject);
					hideItem(youNeedText);
					hideItem(starsYouNeed.gameObject);
					//MESSAGE IF I HAVE IT AND CANT EQUIP OR GET THE ITEM
					if(item.isMine() && !duplicateItem)
					{
						messageBuyAndUse.text = "Now you can equip";
					}
					else if (!item.isMine())
					{
						messageBuyAndUse.text = "Get it now!";
					}
					else
					{
						messageBuyAndUse.text = string.Empty;
					}
					
					messageError.text = string.Empty;
				}
				
				
				if(item.isDiscovery() && item.CanUseIt())
				{
					if(item.GetUpgradeLevel() < item.upgradeMaxLevel )
					{				
						showItem(buttonUpgradeMoney.gameObject);
						buttonUpgradeMoney.GetComponent<ButtonUpgradeBehaviour>().indexItemToUpgrade = ShopController.indexItemDisplay;
						float upgradePrice = item.priceUpgrade;
						for(int i = 1; i < item.GetUpgradeLevel(); i++)
						{
							upgradePrice *= 2;
						}
						priceUpgradeMoney.text = upgradePrice.ToString();
						messageUpgrade.text = string.Empty;
					}
					else
					{
						messageUpgrade.text = "Max Upgrade";
					}
				}
				else
				{
					//SHOW MESSAGE DONTHAVE AND FIND BOMBS
					messageUpgrade.text = "You dont have any Ammo";
					// An undiscovered special weapon hides its ammo buttons but shows both price
					// descriptions along with the explore message.
					if(!item.isDiscovery())
					{
						hideItem(buttonBuyAmmoGold.gameObject);
						hideItem(buttonBuyAmmoMoney.gameObject);
						showItem(descPriceGold);
						showItem(descPriceMoney);
						messageBuyAndUse.text = "Explore and find it!";
					}
				}
				
				// When equipping is possible this replaces any messageBuyAndUse text set above.
				if(item.CanUseIt() && !duplicateItem)
				{
					showItem(buttonEquip.gameObject);
					messageBuyAndUse.text = "Now you can equip";
				}
				else
				{
					hideItem(buttonEquip.gameObject);
				}
				
				if(duplicateItem)
				{
					hideItem(buttonEquip.gameObject);
					messageError.text = "Equiped";
				}
			break;
			
			
			// Hats have no ammo, upgrades or level requirement, so those controls and messages are
			// cleared; only ownership and duplicateItem choose between the buy buttons and the
			// equip button.
			case PropType.PROP_HAT:
			
				//Hide the AMMO BUTTONS and upgrades Buttons
				hideItem(buttonBuyAmmoGold.gameObject);
				hideItem(buttonBuyAmmoMoney.gameObject);			
				hideItem(starsYouNeed.gameObject);				
				hideItem(youNeedText);
				messageError.text = string.Empty;
				
				hideItem(buttonUpgradeMoney.gameObject);
				messageUpgrade.text = string.Empty;
					
				if(!item.isMine())
				{
					if (item.price > 0)
						showItem(buttonBuyMoney.gameObject);
					if (item.priceGold > 0)
						showItem(buttonBuyGold.gameObject);
					
					
					messageBuyAndUse.text = "Get it now!";
					hideItem(buttonEquip.gameObject);
				}
				else
				{
					messageBuyAndUse.text = string.Empty;
					if(!duplicateItem)
					{
						messageBuyAndUse.text = "Now you can equip";
						showItem(buttonEquip.gameObject);
					}
					else
					{
						hideItem(buttonEquip.gameObject);
						messageError.text = "Equiped";
					}
					hideItem(buttonBuyGold.gameObject);
					hideItem(buttonBuyMoney.gameObject);
				}
			break;
			
			// Riders follow exactly the same rules as hats.
			case PropType.PROP_RIDER:
				
				//Hide the AMMO BUTTONS and upgrades Buttons
				hideItem(buttonBuyAmmoGold.gameObject);
				hideItem(buttonBuyAmmoMoney.gameObject);
				
				hideItem(starsYouNeed.gameObject);				
				hideItem(youNeedText);
				
				messageError.text = string.Empty;
				
				hideItem(buttonUpgradeMoney.gameObject);
				messageUpgrade.text = string.Empty;
			
				if(!item.isMine())
				{
					if (item.price > 0)
						showItem(buttonBuyMoney.gameObject);
					if (item.priceGold > 0)
						showItem(buttonBuyGold.gameObject);
					
					messageBuyAndUse.text = "Get it now!";
					hideItem(buttonEquip.gameObject);
				}
				else
				{
					messageBuyAndUse.text = string.Empty;
					if(!duplicateItem)
					{
						messageBuyAndUse.text = "Now you can equip";
						showItem(buttonEquip.gameObject);
					}
					else
					{
						hideItem(buttonEquip.gameObject);
						messageError.text = "Equiped";
					}
					hideItem(buttonBuyGold.gameObject);
					hideItem(buttonBuyMoney.gameObject);
				}
			break;
		}
	}
	
	/// <summary>
	/// Each info helper toggles every Renderer found by GetComponentsInChildren under the group
	/// root, which includes the root's own; colliders are left as they are.
	/// </summary>
	private void hideInfoWeapon()
	{
		Renderer[] allChildren = infoWeapon.GetComponentsInChildren<Renderer>();
	    foreach (Renderer child in allChildren) {
	        child.enabled = false;
	    }
	}
	private void hideInfoHat()
	{
		Renderer[] allChildren = infoHat.GetComponentsInChildren<Renderer>();
	    foreach (Renderer child in allChildren) {
	        child.enabled = false;
	    }
	}
	private void showInfoHat()
	{
		Renderer[] allChildren = infoHat.GetComponentsInChildren<Renderer>();
	    foreach (Renderer child in allChildren) {
	        child.enabled = true;
	    }
	}
	private void showInfoWeapon()
	{
		Renderer[] allChildren = infoWeapon.GetComponentsInChildren<Renderer>();
	    foreach (Renderer child in allChildren) {
	        child.enabled = true;
	    }
	}
	private void hideInfoRider()
	{
		Renderer[] allChildren = infoRider.GetComponentsInChildren<Renderer>();
	    foreach (Renderer child in allChildren) {
	        child.enabled = false;
	    }
	}
	private void showInfoRider()
	{
		Renderer[] allChildren = infoRider.GetComponentsInChildren<Renderer>();
	    foreach (Renderer child in allChildren) {
	        child.enabled = true;
	    }
	}
	/// <summary>
	/// Disables every renderer found under item and the root's own Renderer and Collider; colliders
	/// on child objects are not touched.
	/// </summary>
	private void hideItem(GameObject item)
	{
	
		Renderer[] allChildren = item.GetComponentsInChildren<Renderer>();
	    foreach (Renderer child in allChildren) {
	        child.enabled = false;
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
	
	/// <summary>
	/// The TextMesh overloads toggle only the renderer on the text's own GameObject.
	/// </summary>
	private void hideItem(TextMesh item)
	{
		item.GetComponent<Renderer>().enabled = false;
	}
	private void showItem(TextMesh item)
	{
		item.GetComponent<Renderer>().enabled = true;
	}
	private void showItem(GameObject item)
	{
	
		Renderer[] allChildren = item.GetComponentsInChildren<Renderer>();
	    foreach (Renderer child in allChildren) {
	        child.enabled = true;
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
	/// <summary>
	/// Touching the panel closes it through its ButtonAnimation, clears the selected slot and sets
	/// tabToGo back to the tab last clicked.
	/// </summary>
	void OnTouchEnter()
	{
		GetComponent<ButtonAnimation>().HideButton();
		ShopController.currentSlotSelected = null;
		ShopController.tabToGo = ShopController.tabClicked;
	}
	
}
