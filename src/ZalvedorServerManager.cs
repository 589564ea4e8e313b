using System.Collections.Generic;

/// <summary>
/// Client of the game server: Connect asks it for its data, which holds the gift window's strings and
/// the names of the gifts to show.
/// </summary>
public class ZalvedorServerManager
{
	public static bool isConnected = false;
	public static bool hasData = false;
	
	private static ZalvedorServerData rawData = null;
	private static List<string> gifts = new List<string>();
	
	public static void Connect()
	{
		rawData = ZalvedorServer.Request();
		isConnected = true;
		hasData = rawData != null;
		gifts = hasData ? rawData.gifts : new List<string>();
	}
	
	/// <summary>
	/// Null while the server sent nothing.
	/// </summary>
	public static ZalvedorServerData GetRawData()
	{
		return rawData;
	}
	
	/// <summary>
	/// The gift names, empty while the server sent nothing.
	/// </summary>
	public static List<string> GetData()
	{
		return gifts;
	}
}
