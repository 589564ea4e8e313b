/*
 * Shows two status signs for a one-time Facebook post reward and, on touch release, opens the post
 * dialog once logged in; Success pays 1000 cash only while freeMoneyDidFacebookPost is false and
 * then sets it, so repeat calls pay nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonFacebookPostBehaviour : MonoBehaviour
{	
	public Renderer OKSign;
	public Renderer MoneySign;
	
	private static int freeMoneyToEarn = 1000;
	
	// Update is called once per frame
	void Update ()
	{	
		// Exactly one sign shows each frame: OK after the reward, money before it.
		OKSign.enabled = PlayerStatsController.freeMoneyDidFacebookPost;
		MoneySign.enabled = !PlayerStatsController.freeMoneyDidFacebookPost;
	}
	
	void OnTouchExit()
	{
		// The action is recorded before the login check, so it stays set even when the check fails
		// and Post is skipped.
		SocialNetworkingZalvedorUtils.fbAction = "post";
		if(!SocialNetworkingZalvedorUtils.FacebookCheckLoggedIn())
		{	
			return;
		}
		
		Post();
	}
	
	public static void Success()
	{		
		if(!PlayerStatsController.freeMoneyDidFacebookPost)
		{
			PlayerStatsController.IncreaseMoney(freeMoneyToEarn);
			
			EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Congratulations Cowboy!", "You have earned " + freeMoneyToEarn + " cash.", "OK", string.Empty);
			
			PlayerStatsController.freeMoneyDidFacebookPost = true;
			
			if(!AchievementManager.isAchievementUnlocked(44))
			{
				AchievementManager.UnlockSingleAchievement(44);
			}
		}
		
		LogEvents.logFreeMoneyPost();
	}
	
	public static void Post()
	{		
		Dictionary<string, string> parameters = new Dictionary<string, string>
		{
			{ "link", "http://www.studio.example/?portfolio=cowboy-vs-aliens-vs-ninjas" },
			{ "name", "Cowboy vs. Ninjas vs. Aliens" },
			{ "picture", "http://www.games.example/images/Icon_cowboy1_512.png" }
		};
		
		SocialNetworkingBindingZalvedor.FacebookShowDialog("stream.publish", parameters);
	}
}
