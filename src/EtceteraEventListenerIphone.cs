using UnityEngine;

/// <summary>
/// Hears the Etcetera plugin's results. The flags are set by the free money buttons before they open
/// the review prompt or the mail composer; a result clears that button's flag and pays its reward,
/// the invite's only for a sent mail.
/// </summary>
public class EtceteraEventListenerIphone : MonoBehaviour
{
	public static bool freeMoneyAskForReview = false;
	public static bool freeMoneyInviteFriend = false;
	
	void Start()
	{
		DontDestroyOnLoad( gameObject );
	}
	
	void OnEnable()
	{
		EtceteraManager.reviewPromptAnsweredEvent += reviewPromptAnsweredEvent;
		EtceteraManager.mailComposerFinishedEvent += mailComposerFinishedEvent;
	}
	
	void OnDisable()
	{
		EtceteraManager.reviewPromptAnsweredEvent -= reviewPromptAnsweredEvent;
		EtceteraManager.mailComposerFinishedEvent -= mailComposerFinishedEvent;
	}
	
	void reviewPromptAnsweredEvent( string buttonTitle )
	{
		Debug.Log( "reviewPromptAnsweredEvent: " + buttonTitle );
		if( freeMoneyAskForReview )
		{
			freeMoneyAskForReview = false;
			ButtonRateOnStoreBehaviour.Success();
		}
	}
	
	void mailComposerFinishedEvent( string result )
	{
		Debug.Log( "mailComposerFinishedEvent: " + result );
		if( freeMoneyInviteFriend )
		{
			freeMoneyInviteFriend = false;
			// Only a sent mail pays; a cancelled or failed one pays nothing.
			if( result == "Sent" )
				ButtonInviteFriendsBehaviour.Success();
		}
	}
}
