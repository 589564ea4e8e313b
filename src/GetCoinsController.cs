/*
 * Drives the coin-pack screen: shows the selected ItemCoinBehaviour's description, icon and
 * currency amounts, and keeps asking the store binding for product data until CowboyGameController
 * reports it loaded. Start selects the first pack and sends the first request; Update re-sends it
 * every timeToRequestShopList seconds while the data is still missing. ButtonGetBehaviour reads
 * selectedItem to make the purchase, and SetDescItem also stores the pack's product id in
 * IABAndroidEventListener.itemSelected.
 */
using UnityEngine;

public class GetCoinsController : MonoBehaviour
{
	public ItemCoinBehaviour[] itensCash;
	public Renderer iconItemSelected;
	
	public TextMesh descriptionItem;
	public TextMesh goldTextSingle;
	public TextMesh moneyTextSingle;
	public TextMesh goldTextCompost;
	public TextMesh moneyTextCompost;
	
	public Renderer iconOnlyGold;
	public Renderer iconOnlyMoney;
	public Renderer iconCompostMoney;
	public Renderer iconCompostGold;
	public ItemCoinBehaviour selectedItem;
	
	/// <summary>
	/// Seconds between repeated product-data requests; currentTimeTTL accumulates frame time toward
	/// this value.
	/// </summary>
	public float timeToRequestShopList = 10.0f;
	private float currentTimeTTL;
	
	// Use this for initialization
	void Start ()
	{
		// Needs at least one entry in itensCash, since the first one is selected on start.
		SetDescItem(itensCash[0]);
		
		//Pede a lista de preços da loja
		StoreKitBindingZalvedor.requestProductData(AppStoreItens.GetAllProducts());
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!CowboyGameController.isProductOkLoaded()) {
			currentTimeTTL += Time.deltaTime;
			if (currentTimeTTL > timeToRequestShopList) {
				//Pede a lista de preços da loja novamente
				StoreKitBindingZalvedor.requestProductData(AppStoreItens.GetAllProducts());
				// The timer restarts only after a request, so with the default 10 seconds a
				// request goes out about every 10 seconds until loading succeeds.
				currentTimeTTL = 0;
			}
		}
	}
	
	
	public void SetDescItem(ItemCoinBehaviour item)
	{
		selectedItem = item;
		IABAndroidEventListener.itemSelected = AppStoreItens.GetProductId(item.idItem);
		
		// All packs are unselected before the new one is selected, so only one shows as selected
		// at a time.
		UnselectAllItens();
		item.Select();
		
		//Description Update
		descriptionItem.text = item.descriptionItem;
		
		//Icon Update
		iconItemSelected.material.mainTexture = item.textureIconItem;
		
		// Four layouts: both amounts non-zero uses the compound texts and icons, only gold or only
		// money uses the single ones, and neither hides every amount label and icon.
		if(item.moneyToGet != 0 && item.goldToGet != 0)
		{
			iconOnlyGold.enabled = false;
			iconOnlyMoney.enabled = false;
			
			goldTextSingle.renderer.enabled = false;
			moneyTextSingle.renderer.enabled = false;
			
			iconCompostMoney.enabled = true;
			iconCompostGold.enabled = true;
			
			goldTextCompost.renderer.enabled = true;
			moneyTextCompost.renderer.enabled = true;
			
			// D4 pads to at least four digits, so 250 shows as 0250.
			goldTextCompost.text = item.goldToGet.ToString("D4");
			moneyTextCompost.text = item.moneyToGet.ToString("D4");
		}
		else if(item.goldToGet != 0)
		{
			iconOnlyGold.enabled = true;
			iconOnlyMoney.enabled = false;
			
			goldTextSingle.renderer.enabled = true;
			moneyTextSingle.renderer.enabled = false;
			
			iconCompostMoney.enabled = false;
			iconCompostGold.enabled = false;
			
			goldTextCompost.renderer.enabled = false;
			moneyTextCompost.renderer.enabled = false;
			
			goldTextSingle.text = item.goldToGet.ToString("D4");
		}
		else if(item.moneyToGet != 0)
		{
			iconOnlyGold.enabled = false;
			iconOnlyMoney.enabled = true;
			
			goldTextSingle.renderer.enabled = false;
			moneyTextSingle.renderer.enabled = true;
			
			iconCompostMoney.enabled = false;
			iconCompostGold.enabled = false;
			
			goldTextCompost.renderer.enabled = false;
			moneyTextCompost.renderer.enabled = false;
			
			moneyTextSingle.text = item.moneyToGet.ToString("D4");
		}
		else
		{
			iconOnlyGold.enabled = false;
			iconOnlyMoney.enabled = false;
			
			goldTextSingle.renderer.enabled = false;
			moneyTextSingle.renderer.enabled = false;
			
			iconCompostMoney.enabled = false;
			iconCompostGold.enabled = false;
			
			goldTextCompost.renderer.enabled = false;
			moneyTextCompost.renderer.enabled = false;
			
			goldTextCompost.text = string.Empty;
			moneyTextCompost.text = string.Empty;
		}
	}
	
	private void UnselectAllItens()
	{
		for(int i = 0; i < itensCash.Length; i++)
		{
			itensCash[i].Unselect();
		}
	}
}
