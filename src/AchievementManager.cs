/*
 * Stores achievement state in PlayerStatsController.achievementsArray, where 1 means unlocked and
 * other values hold progress. Changes are saved and forwarded to AchievementManagerGameCenter.
 * UnlockSingleAchievement reports at once, while AddToList holds the ID until
 * UnlockAchievementsFromList runs.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AchievementManager : MonoBehaviour
{	
	public static void UnlockSingleAchievement(short ID)
	{
		if(isAchievementUnlocked(ID)) return;
		
		PlayerStatsController.achievementsArray[ID] = 1;
		
		PlayerStatsController.SaveAchievements();
		
		AchievementManagerGameCenter.UnlockSingleAchievement(ID);
		
		// IDs up to 9 get a leading zero, so ID 7 logs as "Achievement #07".
		LogEvents.logAchievementUnlocked("Achievement #" + ((ID <= 9)?"0":string.Empty) + ID);
	}
	
	public static void AddToList(short ID)
	{
		if(isAchievementUnlocked(ID)) return;
		
		PlayerStatsController.achievementsArray[ID] = 1;
		
		PlayerStatsController.SaveAchievements();
		
		AchievementManagerGameCenter.AddToList(ID);

		LogEvents.logAchievementUnlocked("Achievement #" + ((ID <= 9)?"0":string.Empty) + ID);
	}
	
	public static void UnlockAchievementsFromList()
	{
		AchievementManagerGameCenter.UnlockAchievementsFromList();
	}
	
	public static bool isAchievementUnlocked(short ID)
	{
		return PlayerStatsController.achievementsArray[ID] == 1;
	}
	
	public static void UpdateAchievementProgress(short ID, float progress)
	{
		if(isAchievementUnlocked(ID)) return;
		if(progress == PlayerStatsController.achievementsArray[ID]) return;

		// Once progress is exactly 1, isAchievementUnlocked reports true and later updates are
		// ignored.
		PlayerStatsController.achievementsArray[ID] = progress;
		
		AchievementManagerGameCenter.UpdateAchievementProgress(ID);
	}
	
}
