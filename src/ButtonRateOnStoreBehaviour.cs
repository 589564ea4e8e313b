/*
 * Shows the status signs for a one-time rating reward and, on touch release, asks for a store
 * review; Success pays 1000 cash once, guarded by freeMoneyDidRateGame.
 */
using UnityEngine;

public class ButtonRateOnStoreBehaviour : MonoBehaviour
{	
	public Renderer OKSign;
	public Renderer MoneySign;
	
	private string url;
	
	private static int freeMoneyToEarn = 1000;
	
	// Update is called once per frame
	void Update ()
	{
		OKSign.enabled = PlayerStatsController.freeMoneyDidRateGame;
		MoneySign.enabled = !PlayerStatsController.freeMoneyDidRateGame;
	}
	
	void OnTouchExit()
	{		
		// Only the Android case assigns url, as empty; on iOS or any other target it keeps its
		// last value, which is null until first set.
		switch(PlatformManager.getPlatformTarget())
		{
		case PlatformTarget.IOS:
			break;
		
		case PlatformTarget.ANDROID:
			url = string.Empty;
			break;
		}	
		
		// The flag is raised before the prompt opens; payment happens only in Success.
		EtceteraEventListenerIphone.freeMoneyAskForReview = true;
		
		EtceteraBindingZalvedor.askForReview("Please Rate ;)", "Give us a review on the App Store.", url);
	}
	
	public static void Success()
	{		
		if(!PlayerStatsController.freeMoneyDidRateGame)
		{
			PlayerStatsController.IncreaseMoney(freeMoneyToEarn);
			
			EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Congratulations Cowboy!", "You have earned " + freeMoneyToEarn + " cash.", "OK", string.Empty);
			
			PlayerStatsController.freeMoneyDidRateGame = true;
		}
		
		LogEvents.logFreeMoneyRate();
	}
}
