/// <summary>
/// Facebook helpers over SocialNetworkingBindingZalvedor. fbAction holds what to do once the player
/// is logged in.
/// </summary>
public class SocialNetworkingZalvedorUtils
{
	public static string fbAction = string.Empty;
	
	/// <summary>
	/// True with a valid session; otherwise asks to log in and answers false.
	/// </summary>
	public static bool FacebookCheckLoggedIn()
	{
		if( SocialNetworkingBindingZalvedor.FacebookIsSessionValid() )
		{
			return true;
		}
		
		SocialNetworkingBindingZalvedor.FacebookLoginWithReadPermissions( new string[] { "email" } );
		return false;
	}
}
