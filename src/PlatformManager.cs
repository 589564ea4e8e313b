/// <summary>
/// Says where the game runs and which kind of build it is, so the wrappers and the debug tools can
/// choose what to do.
/// </summary>
public class PlatformManager
{
	/// <summary>
	/// The build's setting: Release is the build shipped; Debug shows the shop's "UnLock All" and
	/// buys the test product.
	/// </summary>
	public static Category category = Category.Release;
	
	/// <summary>
	/// The scripts run in the editor here; a device build answers IOS or ANDROID.
	/// </summary>
	public static PlatformTarget getPlatformTarget()
	{
		return PlatformTarget.EDITOR;
	}
	
	public static Category getCategory()
	{
		return category;
	}
	
	public static bool isDebug()
	{
		return category == Category.Debug;
	}
}
