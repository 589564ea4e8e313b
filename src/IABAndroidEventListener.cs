/*
 * Handles Google Play billing callbacks from GoogleIABManager and turns consumed purchases into
 * in-game currency. Handlers are attached in OnEnable and detached in OnDisable, and the object
 * survives scene loads. Inventory results register each SKU with CowboyGameController. A
 * successful purchase is stored and consumed about 1.5 seconds later in Update. The
 * consume-success callback then grants money or gold by product ID, logs it, shows an alert and
 * sets no-ads.
 */
using UnityEngine;
using System.Collections.Generic;


public class IABAndroidEventListener : MonoBehaviour
{
	public static string itemSelected;
	/// <summary>
	/// Set only by purchaseSucceededEvent; Update reads its productId once the delay expires.
	/// </summary>
	private GooglePurchase itemToConsume;
	
	/// <summary>
	/// Static flag and timer; the flag arms the delayed consume and the timer counts seconds since
	/// arming.
	/// </summary>
	private static bool consumeItem =false;
	private static float currentTimeToConsume;

	void Start()
	{
		DontDestroyOnLoad( gameObject );
	}

	void Update() {
		if (consumeItem) {
			currentTimeToConsume += Time.deltaTime; 
			// The timer advances only while armed. Past 1.5 s it resets and disarms before
			// consuming, so the call fires once per armed purchase.
			if (currentTimeToConsume>1.5f){
				currentTimeToConsume = 0;
				consumeItem = false;
				// The result comes back through consumePurchaseSucceededEvent or
				// consumePurchaseFailedEvent.
				GoogleIAB.consumeProduct(itemToConsume.productId);
			}
		}
	}

	/// <summary>
	/// Attaching here and detaching in OnDisable keeps a disabled object from receiving callbacks
	/// or being subscribed twice.
	/// </summary>
	void OnEnable()
	{
		// Listen to all events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
	}
	
	
	void billingNotSupportedEvent( string error)
	{
		Debug.Log ("billingNotSupportedEvent: " + error);
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Debug.Log ("queryInventorySucceededEvent");		
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		// Each SKU is registered with CowboyGameController under its productId.
		if (skus.Count>0) {
			foreach(GoogleSkuInfo sku in skus) {
				CowboyGameController.addProductOkToBuy(sku.productId,sku);
				Debug.Log(sku + "\n");
			}
		}
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log ("queryInventoryFailedEvent: " + error);
	}
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log ("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// A second success before the delay ends replaces this, so only the latest purchase is
		// consumed.
		itemToConsume = purchase;
		consumeItem = true;
		Debug.Log ("purchaseSucceededEvent: " + purchase);
	}
	void purchaseFailedEvent( string error,int index )
	{
		Debug.Log ("purchaseFailedEvent: " + error);
	}
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		string productId = purchase.productId;
		// In Debug builds the real ID is replaced, so the branches below compare
		// AppStoreItens.debugRequestItemAndroid instead.
		if (PlatformManager.getCategory() == Category.Debug) {
			productId = AppStoreItens.debugRequestItemAndroid;
		}
		// Packages 1 and 2 add money, 3 and 4 add gold, and 5 and 6 add both. An unknown ID grants
		// nothing but still reaches the steps below.
		if (productId == AppStoreItens.GetProductId(StoreItens.INAPP_COINPKG1))
		{
			PlayerStatsController.IncreaseMoney(AppStoreItens.valueItem1);
		}
		else if (productId == AppStoreItens.GetProductId(StoreItens.INAPP_COINPKG2))
		{
			PlayerStatsController.IncreaseMoney(AppStoreItens.valueItem2);
		}
		else if (productId == AppStoreItens.GetProductId(StoreItens.INAPP_COINPKG3))
		{
			PlayerStatsController.IncreaseGold(AppStoreItens.valueItem3);
		}
		else if (productId == AppStoreItens.GetProductId(StoreItens.INAPP_COINPKG4))
		{
			PlayerStatsController.IncreaseGold(AppStoreItens.valueItem4);
		}
		else if (productId == AppStoreItens.GetProductId(StoreItens.INAPP_COINPKG5))
		{
			PlayerStatsController.IncreaseMoney(AppStoreItens.valueItem5_1);
			PlayerStatsController.IncreaseGold(AppStoreItens.valueItem5_2);
		}
		else if (productId == AppStoreItens.GetProductId(StoreItens.INAPP_COINPKG6))
		{
			PlayerStatsController.IncreaseMoney(AppStoreItens.valueItem6_1);
			PlayerStatsController.IncreaseGold(AppStoreItens.valueItem6_2);
		}
		else
		{
			Debug.Log("No Product Avaliable: " + productId);
			
		}
		
		// These run for every consumed purchase, matched or not, so any consumed purchase turns
		// ads off and shows the product ID in the alert.
		LogEvents.logCashOk(productId);
		EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Purchase Successful",productId, "Ok", string.Empty );
		PlayerStatsController.SetNoAds();
		Debug.Log ("consumePurchaseSucceededEvent: " + purchase);
		
	}
	/// <summary>
	/// Only logs and alerts; nothing is granted.
	/// </summary>
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log ("consumePurchaseFailedEvent: " + error);
		EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Alert","The shop is not avaible at time", "Ok", string.Empty );
	}
}
