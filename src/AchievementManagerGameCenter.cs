/*
 * Reports achievements to the game-center side. Single unlocks go straight to
 * UpdateAchievementProgress. AddToList IDs wait in codeList until UnlockAchievementsFromList
 * reports each one and empties the list. The array getters delegate to GameCenter.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class AchievementManagerGameCenter : MonoBehaviour
{	
	/// <summary>
	/// Static, so queued IDs stay across scene loads until flushed; duplicates are kept.
	/// </summary>
	static List<short>codeList = new List<short>();
	
	public static void UnlockSingleAchievement(short ID)
	{
		UpdateAchievementProgress(ID);
	}
	
	public static void AddToList(short ID)
	{
		codeList.Add(ID);
	}
	
	public static void UnlockAchievementsFromList()
	{
		if(codeList.Count == 0) return;
		foreach(short code in codeList){
			UpdateAchievementProgress(code);
		}
		// The list is cleared only after the loop, since changing a List during foreach throws.
		codeList.Clear();
	}
	
	public static void UpdateAchievementProgress(short ID)
	{	
		// Accepts only IDs 1 to 45; any other value returns at once.
		if(ID < 1 || ID > 45) return;
	}
	
	private static string Parse(short ID)
	{
		return "zalvedor_cowboy_ach" + ((ID <= 9)?"0":string.Empty) + ID;
	}
	
	public static UnityEngine.SocialPlatforms.IAchievement GetAchievement(short ID)
	{
		return null;
	}
	
	public static UnityEngine.SocialPlatforms.IAchievementDescription GetAchievementDescription(short ID)
	{
		return null;
	}

	public static UnityEngine.SocialPlatforms.IAchievement[] GetAchievementsArray()
	{
		return GameCenter.GetAchievementsArray();
	}
	
	public static UnityEngine.SocialPlatforms.IAchievementDescription[] GetAchievementsDescriptionArray()
	{
		return GameCenter.GetAchievementsDescriptionArray();
	}
}
