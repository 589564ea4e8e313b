/// <summary>
/// The store's product ids and what each coin pack gives. Ids are in the order of StoreItens.
/// </summary>
public class AppStoreItens
{
	private static string[] productIds = {
		"com.example.gpn.cowboy.coinpkg1",
		"com.example.gpn.cowboy.coinpkg2",
		"com.example.gpn.cowboy.coinpkg3",
		"com.example.gpn.cowboy.coinpkg4",
		"com.example.gpn.cowboy.coinpkg5",
		"com.example.gpn.cowboy.coinpkg6",
		"com.example.gpn.cowboy.adsfree"
	};
	
	// The pack a debug build credits on Android, whatever was bought.
	public static string debugRequestItemAndroid = "com.example.gpn.cowboy.coinpkg1";
	
	// Packs 1 and 2 give money, 3 and 4 gold, 5 and 6 both (_1 money, _2 gold).
	public static int valueItem1 = 1500;
	public static int valueItem2 = 4000;
	public static int valueItem3 = 50;
	public static int valueItem4 = 150;
	public static int valueItem5_1 = 5000;
	public static int valueItem5_2 = 100;
	public static int valueItem6_1 = 9000;
	public static int valueItem6_2 = 300;
	
	public static string GetProductId(StoreItens item)
	{
		return productIds[(int)item];
	}
	
	public static string[] GetAllProducts()
	{
		return productIds;
	}
}
