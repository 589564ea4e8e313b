using UnityEngine;

/// <summary>
/// Each call switches on the platform target; the device cases are empty and the editor logs, so
/// alerts, the review prompt and the mail composer only appear in the log, and no mail is available.
/// </summary>
public class EtceteraBindingZalvedor : MonoBehaviour
{
	
	public static void showAlertWithTitleMessageAndButton( string title, string message, string buttonTitle, string secondButtonTitle )
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "Etcetera: showing alert " + title + ": " + message );
				break;
		}
	}
	
	
	public static void askForReview( string title, string message, string url )
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "Etcetera: asking for review " + title + ": " + message );
				break;
		}
	}
	
	
	public static bool isEmailAvailable()
	{
		bool isAvailable = false;
		
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "Etcetera: checking email available" );
				break;
		}
		
		return isAvailable;
	}
	
	
	public static void showMailComposer( string toAddress, string subject, string body, bool isHTML )
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "Etcetera: showing mail composer " + subject );
				break;
		}
	}
	
}
