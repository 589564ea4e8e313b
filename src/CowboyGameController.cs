using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static game state shared by the scenes: the current state and the one before it, and the store
/// products that the store confirmed.
/// </summary>
public class CowboyGameController
{
	private static GameStates currentState = GameStates.NULL;
	/// <summary>
	/// The state before the current one, so the shop knows whether it was opened from the menu.
	/// </summary>
	public static GameStates laststate = GameStates.NULL;
	
	private static Dictionary<string, GoogleSkuInfo> productsOkToBuy = new Dictionary<string, GoogleSkuInfo>();
	
	public static void ChangeState(GameStates newState)
	{
		laststate = currentState;
		currentState = newState;
	}
	
	public static void addProductOkToBuy(string productId, GoogleSkuInfo sku)
	{
		productsOkToBuy[productId] = sku;
	}
	
	/// <summary>
	/// True once the store has confirmed at least one product.
	/// </summary>
	public static bool isProductOkLoaded()
	{
		return productsOkToBuy.Count > 0;
	}
}
