/*
 * Shows the status signs for a one-time invite reward and, on touch release, opens an HTML invite
 * mail or, if no mail account is available, an alert explaining how to set one up. Success pays
 * 1000 cash only while freeMoneyDidInviteFriends is false and then sets it, so later calls only
 * log the event.
 */
using UnityEngine;

public class ButtonInviteFriendsBehaviour : MonoBehaviour
{	
	public Renderer OKSign;
	public Renderer MoneySign;
	
	
	private static int freeMoneyToEarn = 1000;
	
	// Update is called once per frame
	void Update ()
	{
		// The two signs are always opposite: OK once rewarded, money until then.
		OKSign.enabled = PlayerStatsController.freeMoneyDidInviteFriends;
		MoneySign.enabled = !PlayerStatsController.freeMoneyDidInviteFriends;
	}
	
	void OnTouchExit()
	{		
		// The listener flag is raised before mail availability is checked, so it is set even when
		// only the alert appears.
		EtceteraEventListenerIphone.freeMoneyInviteFriend = true;

		string mailTitle = "Let's play some Cowboy vs Ninjas vs Aliens";
		string mailBody = "<html> <body>"+"I'm playing Cowboy vs Ninjas vs Aliens. </br>Join Chuck West in the mission to defeat ninjas and aliens in the old wild west! </br></br>Download now! It's free! </br></br><a href=\"http://itunes.apple.com/us/app/cowboy-vs.-ninjas-vs.-aliens/id563920880\" target=\"_blank\"><img title=\"download for free!\" src=\"http://www.games.example/images/app_store.png\" alt=\"\" width=\"140\" height=\"47\" /></a> <a href=\"https://play.google.com/store/apps/details?id=com.example.gpn.cowboy\" target=\"_blank\"><img style=\"margin-left: 8px; margin-right: 8px;\" title=\"Download for free!\" src=\"http://www.games.example/images/google_play_black_1.png\" alt=\"\" width=\"140\" height=\"47\" /></a></br></br>More info in the official <a href=\"http://www.studio.example/?portfolio=cowboy-vs-aliens-vs-ninjas\">Cowboy vs Ninjas vs Aliens</a> page. </br></br>-----------------------"
			             +"</body> </html>";
		
		if(EtceteraBindingZalvedor.isEmailAvailable() )
 		{
			// No recipient is given; the body string is HTML markup.
			EtceteraBindingZalvedor.showMailComposer(string.Empty, mailTitle, mailBody, true);
			Debug.Log("composing invite mail");
		}
		else
		{
			EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Mail not available", "Configure your email account to send the message:\n\nSettings > Mail, Contacts, Calendars > Accounts", "OK", string.Empty);
			Debug.Log("mail not available");
		}
	}
	
	public static void Success()
	{
		// The guard makes the payout one-time, while the log call below runs on every call.
		if(!PlayerStatsController.freeMoneyDidInviteFriends)
		{
			PlayerStatsController.IncreaseMoney(freeMoneyToEarn);
			
			EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Congratulations Cowboy!", "You have earned " + freeMoneyToEarn + " cash.", "OK", string.Empty);
			
			PlayerStatsController.freeMoneyDidInviteFriends = true;
		}
		
		LogEvents.logFreeMoneyInvite();
	}
}
