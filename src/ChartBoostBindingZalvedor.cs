using UnityEngine;

/// <summary>
/// Each call switches on the platform target; the device cases are empty and the editor only logs,
/// so no interstitial is cached or shown. isCached is kept by the caller.
/// </summary>
public class ChartBoostBindingZalvedor : MonoBehaviour
{
	public static bool isCached = false;
	
	
	public static void cacheInterstitial( string location )
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "ChartBoost: caching interstitial " + location );
				break;
		}
	}
	
	
	public static void showInterstitial( string location )
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "ChartBoost: showing interstitial " + location );
				break;
		}
	}
	
}
