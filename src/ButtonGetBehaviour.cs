/*
 * On touch release, requests purchase of the pack selected in the linked GetCoinsController
 * through the store binding, or shows an alert when payments or the product list are unavailable.
 */
using UnityEngine;

public class ButtonGetBehaviour : MonoBehaviour
{
	public GetCoinsController getCoins;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTouchExit()
	{
		// Both must hold: the device allows payments and product data is already loaded; otherwise
		// no purchase request is sent.
		if (StoreKitBindingZalvedor.canMakePayments() && CowboyGameController.isProductOkLoaded()) {
			string productId = AppStoreItens.GetProductId(getCoins.selectedItem.idItem);
			LogEvents.logRequestCash(productId);
			StoreKitBindingZalvedor.purchaseProduct(productId, 1);
			
			// Collector unlocks as soon as the INAPP_COINPKG6 purchase is requested, without
			// waiting for its result, and only once.
			if (!AchievementManager.isAchievementUnlocked(AchievementList.Collector) && getCoins.selectedItem.idItem == StoreItens.INAPP_COINPKG6) {
				AchievementManager.UnlockSingleAchievement(AchievementList.Collector);
			}
			
		} else {
			EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Notification", "Shop not available at this time! Try Later", "Continue", "");
		}
	}
}
