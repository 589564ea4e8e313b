using UnityEngine;

/// <summary>
/// Starts AdColony and shows its videos. Kept across scenes; AdColonyGift reaches it through instance.
/// </summary>
public class AdColonyStarter : MonoBehaviour {
	
	public static AdColonyStarter instance;
	
	public string appId;
	public string zoneId;
	
	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);
		AdColony.Configure(appId, zoneId);
	}
	
	public bool IsVideoAvaible () {
		return AdColony.IsVideoAvailable(zoneId);
	}
	
	/// <summary>
	/// Shows a video only when one is available; answers whether it started.
	/// </summary>
	public bool ShowInterstitialWithCheck () {
		if(IsVideoAvaible()) {
			return AdColony.ShowVideoAd(zoneId);
		}
		return false;
	}
}
