using UnityEngine;

/// <summary>
/// Upgrade button of the item description. DescriptionShopBehaviour sets indexItemToUpgrade, the
/// item's index in the open tab, and shows the price: priceUpgrade doubled for each level above 1.
/// </summary>
public class ButtonUpgradeBehaviour : MonoBehaviour {

	public ShopController shopController;
	public int indexItemToUpgrade;

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// On release the item goes up one level when the money allows, paid and saved, and the
	/// description shows the new level.
	/// </summary>
	void OnTouchExit () {

		PropsBehaviour item = PropsController.GetPropsOfType(ShopController.itemDisplay.type)[indexItemToUpgrade];

		float price = item.priceUpgrade;
		for (int i = 1; i < item.GetUpgradeLevel(); i++) {
			price *= 2;
		}

		if (PlayerStatsController.GetMoneyAmount() >= price) {

			item.Upgrade();
			PlayerStatsController.IncreaseMoney(-(int)price);
			item.SaveToDisk();

			ShopController.itemDisplay = item;
			shopController.descriptionContainer.SetDescription(item);

		}
	}
}
