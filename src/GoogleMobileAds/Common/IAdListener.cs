namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This interface listens for ad lifecycle events
    /// from an Interstitial ad and fires AdListener callbacks
    /// based on those events.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an interstitial ad is received.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an interstitial ad request failed.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when ad display begins
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called when closing ads
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when just before a full screen view is dismissed
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when the user will leave the application
        /// </summary>
        void FireAdLeftApplication();
    }
}
