/*
 * Persistent component that subscribes to AdColony callbacks and logs each one. After a video that
 * was shown, it adds goldAmountGift gold and shows an alert.
 */
using UnityEngine;

public class AdColonyListener : MonoBehaviour {
	public static event AdColony.VideoStartedDelegate VideoStartedEvent;
	public static event AdColony.VideoFinishedDelegate VideoFinishedEvent;
	public static event AdColony.V4VCResultDelegate V4VCResultEvent;
	public static event AdColony.AdAvailabilityChangeDelegate AdAvailabilityChangeEvent;
	
	/// <summary>
	/// Set in Awake to the most recently woken copy, so a second copy in a scene would overwrite
	/// it.
	/// </summary>
	public static AdColonyListener instance;
	
	public int goldAmountGift;
	
	// Use this for initialization
	void Awake () {
		instance = this;
		// Keeps the object, and with it the subscriptions, alive across scene loads.
		DontDestroyOnLoad(gameObject);
	}
	
	
	/// <summary>
	/// Paired with the removals in OnDisable, so repeated enable and disable cycles do not stack
	/// duplicate handlers.
	/// </summary>
	public void OnEnable () {
		AdColony.OnVideoStarted += VideoStarted;
		AdColony.OnVideoFinished += VideoFinished;
		AdColony.OnV4VCResult += V4VCResult;
		AdColony.OnAdAvailabilityChange += AdAvailabilityChange;

	}
	
	public void OnDisable () {
		AdColony.OnVideoStarted -= VideoStarted;
		AdColony.OnVideoFinished -= VideoFinished;
		AdColony.OnV4VCResult -= V4VCResult;
		AdColony.OnAdAvailabilityChange -= AdAvailabilityChange;

	}
	
	private void AdAvailabilityChange (bool avaible, string zoneId) {
		Debug.Log("AdAvailabilityChange");
	}
	
	/// <summary>
	/// The success, name and amount arguments are ignored; the gold reward is granted in
	/// VideoFinished instead.
	/// </summary>
	private void V4VCResult (bool sucess, string name, int amount) {
		Debug.Log("V4VCResult");
	}
	
	/// <summary>
	/// Gold is granted only when adShown is true, and goldAmountGift must be set in the inspector,
	/// since it defaults to 0.
	/// </summary>
	private void VideoFinished (bool adShown) {
		Debug.Log("VideoFinished");
		if (!adShown) return;
		PlayerStatsController.IncreaseGold(goldAmountGift);
        // Example: with goldAmountGift at 50, the alert reads "You Won 50 Gold."
        EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Howdy Partner!", "You Won " + goldAmountGift.ToString() + " Gold.", "Ok", string.Empty);
	}
	
	private void VideoStarted() {
		Debug.Log("VideoStarted");
	}
}
