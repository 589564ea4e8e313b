using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Holds the AdMob interstitial. Kept across scenes; AdMobListener, CharacterLivingBehaviour and
/// FadeManager reach it through instance.
/// </summary>
public class AdMobStarter : MonoBehaviour {
	
	public static AdMobStarter instance;
	
	public string adUnitId;
	public InterstitialAd interstitial;
	
	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);
		interstitial = new InterstitialAd(adUnitId);
	}
	
	public void LoadInterstitial () {
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}
	
	/// <summary>
	/// Shows the interstitial only when one is loaded and the player has not removed ads; answers
	/// whether it was shown.
	/// </summary>
	public bool ShowInterstitialWithCheck () {
		if(!PlayerStatsController.HaveNoAds() && interstitial.IsLoaded()) {
			interstitial.Show();
			return true;
		}
		return false;
	}
}
