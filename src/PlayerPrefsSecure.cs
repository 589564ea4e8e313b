using UnityEngine;

/// <summary>
/// The game's door to its saved values. It keeps them in PlayerPrefs as they are; SaveToDisk writes
/// them out at once instead of waiting for the application to quit.
/// </summary>
public class PlayerPrefsSecure
{
	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}
	
	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
	
	/// <summary>
	/// A key never set reads as string.Empty.
	/// </summary>
	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key);
	}
	
	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
	
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}
	
	public static void SaveToDisk()
	{
		PlayerPrefs.Save();
	}
}
