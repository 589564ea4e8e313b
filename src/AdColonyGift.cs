/*
 * Disables its own object at wake when the ad starter reports no video, and on touch exit once
 * showing an interstitial returns true.
 */
using UnityEngine;

public class AdColonyGift : MonoBehaviour {

    // Use this for initialization
    void Awake () {
        if(AdColonyStarter.instance.IsVideoAvaible() == false)
        {
            this.gameObject.SetActive(false);
        }
	}

    private void OnTouchExit()
    {
        if(AdColonyStarter.instance.ShowInterstitialWithCheck())
        {
            this.gameObject.SetActive(false);
        }
    }
}
