using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// IGoogleMobileAdsInterstitialClient is an interface for classes that represent the
    /// interstitial ad client.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Creates the interstitial ad.
        /// </summary>
        /// <param name="adUnitId">The ad unit id.</param>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads the ad.
        /// </summary>
        /// <param name="request">The ad request to be loaded.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Returns if the ad is loaded.
        /// </summary>
        /// <returns><c>true</c>, if the ad is loaded, <c>false</c> otherwise.</returns>
        bool IsLoaded();

        /// <summary>
        /// Shows the interstitial ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial ad.
        /// </summary>
        void DestroyInterstitial();

        /// <summary>
        /// Sets the in app purchase parameters.
        /// </summary>
        /// <param name="listener">An instance of IInAppPurchaseListener.</param>
        /// <param name="androidPublicKey">The in-app billing base64-encoded public key.</param>
        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
}
