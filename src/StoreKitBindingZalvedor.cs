using UnityEngine;

/// <summary>
/// Each call switches on the platform target; the device cases are empty and the editor only logs,
/// so no payment is ever possible from here.
/// </summary>
public class StoreKitBindingZalvedor : MonoBehaviour
{
	
	public static bool canMakePayments()
	{
		bool canMake = false;
		
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "StoreKit: checking can make payments" );
				break;
		}
		
		return canMake;
	}
	
	
	public static void purchaseProduct( string productIdentifier, int quantity )
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "StoreKit: purchasing " + quantity + " of " + productIdentifier );
				break;
		}
	}
	
	
	public static void requestProductData( string[] productIdentifiers )
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "StoreKit: requesting product data for " + productIdentifiers.Length + " products" );
				break;
		}
	}
	
}
