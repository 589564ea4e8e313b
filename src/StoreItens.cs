/// <summary>
/// Store itens.
/// </summary>
public enum StoreItens {
	// Coins in-app itens.
	INAPP_COINPKG1 = 0,
	/// <summary>
	/// Values are fixed explicitly and go from 0 to 6.
	/// </summary>
	INAPP_COINPKG2 = 1,
	INAPP_COINPKG3 = 2,
	INAPP_COINPKG4 = 3,
	INAPP_COINPKG5 = 4,
	INAPP_COINPKG6 = 5,
	
	// Ads-free in-app item
	INAPP_ADS_FREE = 6
}
