/*
 * Sets up one store slot for a coin or gold package. Start applies the icon texture and works out
 * how much money and gold the chosen store item grants. Select and Unselect swap the slot's own
 * texture between the selected and unselected states. When a touch ends on the slot, it passes
 * itself to getCoinsController.SetDescItem.
 */
using UnityEngine;

public class ItemCoinBehaviour : MonoBehaviour {
	
	public Renderer iconItem;
	public Texture textureIconItem;
	public Texture slotSelected;
	public Texture slotNotSelected;
	public string descriptionItem;
	public StoreItens idItem;
	public GetCoinsController getCoinsController;
	public int moneyToGet { get; private set; }
	public int goldToGet { get; private set; }
	
	
	void Start () 
	{
	iconItem.material.mainTexture = textureIconItem;
	
	// Packages 1 and 2 grant only money, 3 and 4 only gold, and 5 and 6 both. The ad-removal item
	// grants neither and is deactivated if the player already has no ads.
	switch(idItem){
		case StoreItens.INAPP_COINPKG1:
		moneyToGet = AppStoreItens.valueItem1;
		goldToGet = 0;
		break;
		
		case StoreItens.INAPP_COINPKG2:
		moneyToGet = AppStoreItens.valueItem2;
		goldToGet = 0;
		break;
		
		case StoreItens.INAPP_COINPKG3:
		moneyToGet = 0;
		goldToGet = AppStoreItens.valueItem3;
		break;
		
		case StoreItens.INAPP_COINPKG4:
		moneyToGet = 0;
		goldToGet = AppStoreItens.valueItem4;
		break;
		
		case StoreItens.INAPP_COINPKG5:
		moneyToGet = AppStoreItens.valueItem5_1;
		goldToGet = AppStoreItens.valueItem5_2;
		break;
		
		case StoreItens.INAPP_COINPKG6:
		moneyToGet = AppStoreItens.valueItem6_1;
		goldToGet = AppStoreItens.valueItem6_2;
		break;
		
		case StoreItens.INAPP_ADS_FREE:
		moneyToGet = 0;
		goldToGet = 0;
		
		if(PlayerStatsController.HaveNoAds()) {
			gameObject.SetActive(false);
		}
		break;
		
		}
	}
	
	void Update () {
	
	}
	
	public void Select(){
	renderer.material.mainTexture = slotSelected;	
	}
	public void Unselect(){
	renderer.material.mainTexture = slotNotSelected;
	}
	
	
	void OnTouchExit(){
		getCoinsController.SetDescItem(this);
	}
	
}
