/*
 * Runs the shop screen as a per-frame state machine. Start chooses the tab to open and loads the
 * equipped items and the money and gold totals. Requests arrive through the static tabToGo, which
 * Update moves into nextTab on a NONE frame. On the next frame Update hides all tab icons, shows
 * the chosen one and fills the item slots with props of that type. A DESCRIPTION request instead
 * opens the description panel for the static itemDisplay.
 */
using UnityEngine;

public class ShopController : MonoBehaviour {
	
	
	
	public TabIconBehaviour[] tabs;
	
	public SlotItemBehaviour[] slotItens;
	public PlayerBehaviour slotPlayer;
	
	
	public ButtonAnimation slotItensContainer;
	public DescriptionShopBehaviour descriptionContainer;
	public int totalItensTab;
	
	
	/// <summary>
	/// currentTab is the work for this frame. nextTab is queued for the next frame and is reset to
	/// NONE after a tab is drawn, so each tab is built once rather than every frame.
	/// </summary>
	private TabCategory currentTab;
	private TabCategory nextTab;
	public static TabCategory lastTab;
	public static TabCategory tabClicked;
	
	public static bool displayWeaponInCowboy = true;
	
	/// <summary>
	/// It is static, so it survives reloading the shop scene, and Start advances it to rotate the
	/// opening tab.
	/// </summary>
	public static TabCategory lastTabOpened = TabCategory.NONE;
	
	public static TabCategory tabToGo;
	
	public static int indexItemDisplay;
	
	public static PropsBehaviour itemDisplay;
	
	public CowboyBehaviour cowboyBehaviour;
	
	public TextMesh moneyText;
	public TextMesh goldText;
	
	
	private PropsBehaviour [] propsTab;
	private int currentIndexItemCowboy;
	
	public static WeaponBase weaponChange;
	public static RiderBehaviour riderChange;
	public static HatBehaviour hatChange;
	
	public static SlotItemBehaviour currentSlotSelected;
	public static SlotItemChoiceBehaviour currentSlotChoice;
	
	
	public WeaponBase currentNormalWeapon1;
	public WeaponBase currentNormalWeapon2;
	public WeaponBase currentSpecialWeapon;
	public WeaponBase currentBomb1;
	public WeaponBase currentBomb2;
	public HatBehaviour currentHat;
	public RiderBehaviour currentRider;
	
	// Use this for initialization
	void Start () {
		// Without the no-ads purchase, an interstitial is shown when ShouldShowAtOtherMenu allows
		// it, which marks the cache as spent. Otherwise one is cached if none is, and isCached
		// tracks which case applies.
		if(!PlayerStatsController.HaveNoAds()){
			if(ChartBoostStarter.ShouldShowAtOtherMenu()) {
				ChartBoostBindingZalvedor.showInterstitial(null);
				ChartBoostBindingZalvedor.isCached = false;
			} else if(!ChartBoostBindingZalvedor.isCached){
				ChartBoostBindingZalvedor.cacheInterstitial(null);
				ChartBoostBindingZalvedor.isCached = true;
			}
		}
		
		CowboyGameController.ChangeState(GameStates.SHOPING);
		
		// The slot count comes from the slotItens array and overwrites any value set on this
		// public field.
		totalItensTab = slotItens.Length;
		nextTab = TabCategory.NONE;
		
		Debug.Log(lastTabOpened);
		
		// Each visit opens the tab after the one opened last time, in the order normal guns,
		// special guns, bombs, hats, riders, then normal guns again. For example, HATS last time
		// gives RIDERS now. tabToGo is set instead of nextTab, so the first Update passes through
		// NONE before the tab is built.
		if(lastTabOpened == TabCategory.NONE || lastTabOpened == TabCategory.RIDERS){
			tabToGo = TabCategory.NORMALGUNS;
			tabClicked = TabCategory.NORMALGUNS;
			lastTabOpened = TabCategory.NORMALGUNS;
		}else if(lastTabOpened == TabCategory.NORMALGUNS ){
			tabToGo = TabCategory.SPECIALGUNS;
			tabClicked = TabCategory.SPECIALGUNS;
			lastTabOpened = TabCategory.SPECIALGUNS;
		}else if(lastTabOpened == TabCategory.SPECIALGUNS ){
			tabToGo = TabCategory.BOMBS;
			tabClicked = TabCategory.BOMBS;
			lastTabOpened = TabCategory.BOMBS;
		}else if(lastTabOpened == TabCategory.BOMBS ){
			tabToGo = TabCategory.HATS;
			tabClicked = TabCategory.HATS;
			lastTabOpened = TabCategory.HATS;
		}else if(lastTabOpened == TabCategory.HATS ){
			tabToGo = TabCategory.RIDERS;
			tabClicked = TabCategory.RIDERS;
			lastTabOpened = TabCategory.RIDERS;
		} 
		
		slotItensContainer.ShowButton();
		
		indexItemDisplay = -1;
		
		moneyText.text = PlayerStatsController.GetMoneyAmount().ToString("D4");
		goldText.text = PlayerStatsController.GetGoldAmount().ToString("D4");
		
		currentNormalWeapon1 = PropsController.GetPrimaryWeapon(0,false);
		currentNormalWeapon2 = PropsController.GetPrimaryWeapon(1,false);
		currentSpecialWeapon = PropsController.GetPrimaryWeapon(2,false);
		currentBomb1 = PropsController.GetSecondaryWeapon(0,false);
		currentBomb2 = PropsController.GetSecondaryWeapon(1,false);
		currentHat = PropsController.GetCurrentHat(false);
		currentRider = PropsController.GetCurrentRider(false);
		
	}
	
	void OnGUI(){
		
		
		// The debug unlock button appears only when PlatformManager reports a debug build.
		if(!PlatformManager.isDebug())
			return;
		
		// Grants money, gold and maximum XP and unlocks each listed prop category. Special weapons
		// and consumables are also marked found. The Shop scene is then reloaded so the screen is
		// rebuilt from the new state.
		if(GUI.Button(new Rect(10,10, 100, 40),"UnLock All")) {
			
			PlayerStatsController.IncreaseMoney(10000);
			PlayerStatsController.IncreaseGold(50);
			PlayerStatsController.AddXP(PlayerStatsController.GetMaxXp());
			
			for(int i=0; i < PropsController.GetTotalNormalWeapons(); i++){
				PropsController.UnlockItem(PropType.PROP_NORMALWEAPON,i);	
			}
			
			for(int i=0; i < PropsController.GetTotalSpecialWeapons(); i++){
				PropsController.UnlockItem(PropType.PROP_SPECIALWEAPON,i);
				PropsController.FoundItem(PropType.PROP_SPECIALWEAPON,i);
			}
			
			for(int i=0; i < PropsController.GetTotalHats(); i++){
				PropsController.UnlockItem(PropType.PROP_HAT,i);	
			}
			
			for(int i=0; i < PropsController.GetTotalRiders(); i++){
				PropsController.UnlockItem(PropType.PROP_RIDER,i);	
			}
			
			for(int i=0; i < PropsController.GetTotalComsumibles(); i++){
				PropsController.UnlockItem(PropType.PROP_CONSUMWEAPON,i);	
				PropsController.FoundItem(PropType.PROP_CONSUMWEAPON,i);
			}
			
			FadeManager.FadeToLevel("Shop");
		}		
	}
	
	// Update is called once per frame
	void Update () {
		
		// A request made during one Update is drawn in the next one.
		currentTab = nextTab;
		
		switch(currentTab){
		case TabCategory.NORMALGUNS:
			CloseAllTabs();
			tabs[0].ShowTab();
			nextTab = TabCategory.NONE;
			lastTab = TabCategory.NORMALGUNS;
			slotPlayer.SetNormalGunDisponible();
			propsTab = PropsController.GetPropsOfType(PropType.PROP_NORMALWEAPON);
			
			
				// Slots beyond the prop count are hidden, and props beyond the slot count are not
				// shown. For example, 6 slots and 4 weapons fill slots 0 to 3 and hide 4 and 5.
				for(int i = 0;i< totalItensTab;i++){
					if(i  < propsTab.Length){
						slotItens[i].SetItem(propsTab[i],i);
						slotItens[i].ShowSlot();
					}else{
						slotItens[i].HideSlot();
					}
				}
		
		break;
		// The other tabs repeat this pattern with their own tab index, player slot mode and prop
		// type.
		case TabCategory.SPECIALGUNS:
			CloseAllTabs();
			tabs[1].ShowTab();
			nextTab = TabCategory.NONE;
			lastTab = TabCategory.SPECIALGUNS;
			slotPlayer.SetEspecialGunDisponible();
			propsTab = PropsController.GetPropsOfType(PropType.PROP_SPECIALWEAPON);
			
			for(int i = 0;i< totalItensTab;i++){
					if(i  < propsTab.Length){
						slotItens[i].SetItem(propsTab[i],i);
						slotItens[i].ShowSlot();
					}else{
						slotItens[i].HideSlot();
					}
				}
		break;
		case TabCategory.BOMBS:
			CloseAllTabs();
			tabs[2].ShowTab();
			nextTab = TabCategory.NONE;
			lastTab = TabCategory.BOMBS;
			slotPlayer.SetBombDisponible();
			propsTab = PropsController.GetPropsOfType(PropType.PROP_CONSUMWEAPON);
			
			for(int i = 0;i< totalItensTab;i++){
					if(i  < propsTab.Length){
						slotItens[i].SetItem(propsTab[i],i);
						slotItens[i].ShowSlot();
					}else{
						slotItens[i].HideSlot();
					}
				}
		break;
		case TabCategory.HATS:
			CloseAllTabs();
			tabs[3].ShowTab();
			nextTab = TabCategory.NONE;
			lastTab = TabCategory.HATS;
			slotPlayer.SetHatDisponible();
			propsTab = PropsController.GetPropsOfType(PropType.PROP_HAT);
			
			for(int i = 0;i< totalItensTab;i++){
					if(i  < propsTab.Length){
						slotItens[i].SetItem(propsTab[i],i);
						slotItens[i].ShowSlot();
					}else{
						slotItens[i].HideSlot();
					}
				}
		break;
		case TabCategory.RIDERS:
			CloseAllTabs();
			tabs[4].ShowTab();
			nextTab = TabCategory.NONE;
			lastTab = TabCategory.RIDERS;
			slotPlayer.SetRiderDisponible();
			propsTab = PropsController.GetPropsOfType(PropType.PROP_RIDER);
			
			for(int i = 0;i< totalItensTab;i++){
					if(i  < propsTab.Length){
						slotItens[i].SetItem(propsTab[i],i);
						slotItens[i].ShowSlot();
					}else{
						slotItens[i].HideSlot();
					}
				}
		break;
		case TabCategory.DESCRIPTION:
			// The panel opens without closing any tabs, so itemDisplay must be set before
			// DESCRIPTION is requested.
			descriptionContainer.GetComponent<ButtonAnimation>().ShowButton();
			descriptionContainer.SetDescription(itemDisplay);
			nextTab = TabCategory.NONE;
			lastTab = TabCategory.DESCRIPTION;
		break;
		
		case TabCategory.NONE:
			// A pending request is moved to nextTab and cleared so it is handled once. Leaving the
			// description view hides its panel and shows the slot container again.
			if(tabToGo != TabCategory.NONE){
				nextTab = tabToGo;
				tabToGo = TabCategory.NONE;
				
				if(lastTab == TabCategory.DESCRIPTION){
					descriptionContainer.GetComponent<ButtonAnimation>().HideButton();
					slotItensContainer.ShowButton();
				}
			}
		break;
		}
		
	}
	/// <summary>
	/// Clearing currentSlotSelected drops any selection left over from the previous tab.
	/// </summary>
	private void CloseAllTabs(){
		
		for(int i =0; i < tabs.Length; i++){
			tabs[i].HideTab();
		}
		
		currentSlotSelected = null;
	}
}
