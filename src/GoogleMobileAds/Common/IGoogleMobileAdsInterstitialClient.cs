/*
 * Interstitial ad client contract: create for an ad unit id, load with a request, check IsLoaded,
 * then show or destroy.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    #pragma warning disable 0169
    internal interface IGoogleMobileAdsInterstitialClient
    {
        #region Interstitial callback methods

        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();

        #endregion

    }
}
