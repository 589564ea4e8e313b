using UnityEngine;

/// <summary>
/// The game's analytics events. No analytics service is here, so each event goes to the log as
/// "LogEvents: " and its name, with its value where it has one.
/// </summary>
public class LogEvents
{
	static void logEvent(string eventName)
	{
		Debug.Log("LogEvents: " + eventName);
	}
	
	static void logEvent(string eventName, string value)
	{
		Debug.Log("LogEvents: " + eventName + " (" + value + ")");
	}
	
	public static void logAchievementUnlocked(string achievement)
	{
		logEvent("Achievement Unlocked", achievement);
	}
	
	public static void logClickFreeMoney()
	{
		logEvent("Click Free Money");
	}
	
	public static void logClickFreeGold()
	{
		logEvent("Click Free Gold");
	}
	
	public static void logFreeMoneyPost()
	{
		logEvent("Free Money Post");
	}
	
	public static void logFreeMoneyInvite()
	{
		logEvent("Free Money Invite");
	}
	
	public static void logFreeMoneyRate()
	{
		logEvent("Free Money Rate");
	}
	
	public static void logClickGetCash()
	{
		logEvent("Click Get Cash");
	}
	
	/// <summary>
	/// The get-cash button was tapped on a copy that is not genuine.
	/// </summary>
	public static void logClickGetCashNotOri()
	{
		logEvent("Click Get Cash Not Original");
	}
	
	public static void logRequestCash(string productId)
	{
		logEvent("Request Cash", productId);
	}
	
	public static void logCashOk(string productId)
	{
		logEvent("Cash Ok", productId);
	}
	
	public static void logClickGift()
	{
		logEvent("Click Gift");
	}
	
	public static void logGiftGet()
	{
		logEvent("Gift Get");
	}
	
	public static void logFindWeapon(string weapon)
	{
		logEvent("Find Weapon", weapon);
	}
}
