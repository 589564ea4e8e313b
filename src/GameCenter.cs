using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// The game's wrapper of the sign-in service that holds the achievements. The device cases are
/// empty; the editor is never signed in, so it has no achievements and no descriptions.
/// </summary>
public class GameCenter : MonoBehaviour
{
	public static IAchievement[] GetAchievementsArray()
	{
		IAchievement[] achievements = new IAchievement[0];
		
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "GameCenter: getting achievements" );
				break;
		}
		
		return achievements;
	}
	
	public static IAchievementDescription[] GetAchievementsDescriptionArray()
	{
		IAchievementDescription[] descriptions = new IAchievementDescription[0];
		
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "GameCenter: getting achievement descriptions" );
				break;
		}
		
		return descriptions;
	}
}
