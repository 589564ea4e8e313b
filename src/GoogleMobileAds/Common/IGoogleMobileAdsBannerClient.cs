/*
 * Banner ad client contract: create a view for an ad unit id, size and position, then load it with
 * a request, show, hide or destroy it.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    #pragma warning disable 0169
    internal interface IGoogleMobileAdsBannerClient
    {

        #region Banner callback methods

        void CreateBannerView(string adUnitId, AdSize adSize,
                              AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();

        #endregion
    }
}
