using UnityEngine;

/// <summary>
/// Settings of the ChartBoost interstitials. Kept across scenes; ShopController asks it whether to show
/// an interstitial when a menu other than the main one opens.
/// </summary>
public class ChartBoostStarter : MonoBehaviour {
	
	public static ChartBoostStarter instance;
	
	public bool showAtOtherMenu = false;
	
	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// False when no starter is in the scene.
	/// </summary>
	public static bool ShouldShowAtOtherMenu () {
		return instance != null && instance.showAtOtherMenu;
	}
}
