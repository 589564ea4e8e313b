/*
 * Persistent component that attaches handlers to the interstitial owned by AdMobStarter. When that
 * ad closes, it triggers a pending FadeManager level load.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdMobListener : MonoBehaviour {
	
    private InterstitialAd interstitial;
	
	public static AdMobListener instance;
	
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	void Start () {
		// AdMobStarter.instance must already be set by this point, or this line throws a
		// NullReferenceException.
		interstitial = AdMobStarter.instance.interstitial;
		// Unity calls OnEnable before Start, while interstitial is still null, so the handlers are
		// attached here once the ad has been fetched.
		OnEnable();
		DontDestroyOnLoad(gameObject);
	}
	
	void OnEnable () {

			// This check skips the first enable, and also the case where AdMobStarter holds no
			// interstitial.
			if (interstitial != null) {
				interstitial.AdFailedToLoad += AdFailedToLoad;
				interstitial.AdLoaded += AdLoaded;
				interstitial.AdOpened += AdOpened;
				interstitial.AdClosing += AdClosing;
				interstitial.AdClosed += AdClosed;
				interstitial.AdLeftApplication += AdLeftApplication;
			}
	}
	
	void OnDisable () {
		if (interstitial == null) {
			return;
		}
		interstitial.AdFailedToLoad -= AdFailedToLoad;
		interstitial.AdLoaded -= AdLoaded;
		interstitial.AdOpened -= AdOpened;
		interstitial.AdClosing -= AdClosing;
		interstitial.AdClosed -= AdClosed;
		interstitial.AdLeftApplication -= AdLeftApplication;
	}
	
	public void AdFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
	}
	
	public void AdLoaded (object sender, System.EventArgs args) {
	}	

	public void AdOpened (object sender, System.EventArgs args) {
	}
	public void AdClosing (object sender, System.EventArgs args) {
	}
	public void AdClosed (object sender, System.EventArgs args) {
		// Loads FadeManager.actualLevel only when the loadLevel flag is set; otherwise closing the
		// ad has no effect.
		if(FadeManager.loadLevel){FadeManager.FadeToLevel(FadeManager.actualLevel);}
	}
	public void AdLeftApplication (object sender, System.EventArgs args) {
	}
}
