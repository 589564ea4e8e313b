/*
 * Static Facebook wrappers that branch on the PlatformManager target. In every method only the
 * EDITOR case acts, logging a line, while the IOS and ANDROID cases leave the return values at
 * their defaults.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialNetworkingBindingZalvedor : MonoBehaviour
{
	
	/* Basic functionalites */
	
	public static void FacebookInit()
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "Facebook: initializing" );
				break;
		}
	}
	
	/// <summary>
	/// The permissions array is not read, so a null or empty array has no effect.
	/// </summary>
	public static void FacebookLoginWithReadPermissions( string[] permissions )
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "Facebook: loging in" );
				break;
		}
	}
	
	public static bool FacebookIsSessionValid()
	{
		// Starts as false and no branch assigns it, so callers always get false.
		bool isSessionValid = false;
		
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "Facebook: checking session valid" );
				break;
		}
		
		return isSessionValid;
	}
	
	public static List<object> FacebookGetSessionPermissions()
	{
		// No branch assigns a list, so callers always get null and must check for it before
		// iterating.
		List<object> permissionArray = null;
		
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "Facebook: getting session permissions" );
				break;
		}
		
		return permissionArray;
	}
	
	/// <summary>
	/// Neither dialogType nor options is read, and the editor log is the same for every dialog
	/// type.
	/// </summary>
	public static void FacebookShowDialog( string dialogType, Dictionary<string, string> options )
	{
		PlatformTarget platform = PlatformManager.getPlatformTarget();
		
		switch( platform )
		{
			case PlatformTarget.IOS:
				break;

			case PlatformTarget.ANDROID:
				break;
			
			case PlatformTarget.EDITOR:
				Debug.Log( "Facebook: showing dialog" );
				break;
		}
	}
}
