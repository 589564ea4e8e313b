using UnityEngine;

/// <summary>
/// A simple static class that handles Fade transitions from a level to another.
/// </summary>

public class FadeManager
{
	/// <summary>
	/// Set when an interstitial is shown; actualLevel holds the level to load after it.
	/// </summary>
	public static bool loadLevel;
	public static string actualLevel = string.Empty;
		
	
	/// <summary>
	/// This method is called to FadeOut the screen before loading
	/// the target level. After the fade, the level loads.
	/// </summary>
	/// <param name="name">Name of the level to load.</param>

	public static void FadeToLevel(string name)
	{
		// Ignored while a load is running so the fade and load do not start twice.
		if(Application.isLoadingLevel) return;
		Debug.Log("Fading to level " + name);
		
		// The fade prefab must be in Resources at Fade/FadeOut.
		Object.Instantiate(Resources.Load("Fade/FadeOut"));
		
		Application.LoadLevelAsync(name);
	}


	/// <summary>
	/// Shows an interstitial ad if one is available and remembers the
	/// target level to load afterwards; otherwise fades to the level directly.
	/// </summary>
	/// <param name="name">Name of the level to load.</param>

	public static void FadeToLevelWithAds(string name)
	{
		// When an ad shows, loading is left to whoever reads loadLevel and actualLevel afterwards.
		if(AdMobStarter.instance.ShowInterstitialWithCheck())
		{
			actualLevel = name;
			loadLevel = true;
		}
		else
		{
			FadeToLevel(name);
		}
	}
}
