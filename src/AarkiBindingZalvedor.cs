/*
 * Static entry points for offer-wall and balance calls that branch on the platform reported by
 * PlatformManager. Only the EDITOR case acts, writing a log line; the IOS and ANDROID cases do
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;


public class AarkiBindingZalvedor : MonoBehaviour
{


	//lightweight static methods 
	public static void showOfferWall()
	{
		
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "Aarki: showing offer wall" );
				break;
		}
		
	}
	
	
	/// <summary>
	/// The options dictionary is never read, so null is accepted; the editor log differs from the
	/// parameterless overload only in wording.
	/// </summary>
	public static void showOfferWall( Dictionary<string,string> options )
	{

		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "Aarki: showing offer wall with options" );
				break;
		}	}
	
	
	public static void checkBalance()
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "Aarki: checking balance" );
				break;
		}
	}
	
	
	public static void addToBalance( int amount )
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				
				break;

			case PlatformTarget.ANDROID:

				break;
			
			case PlatformTarget.EDITOR:
				// The amount is only logged and no balance changes here, so zero or negative
				// values pass through unchecked.
				Debug.Log( "Aarki: adding " + amount + " to balance" );
				break;
		}
	}
	
}
