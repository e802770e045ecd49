using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// IGoogleMobileAdsBannerClient is an interface for classes that represent the banner ad
    /// client.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates the ad view.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID.</param>
        /// <param name="adSize">The ad size. Only pre-defined ad sizes are supported.</param>
        /// <param name="position">The position at which the banner will be placed in the
        /// container.</param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads the ad.
        /// </summary>
        /// <param name="request">The ad request to be loaded.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the ad. This removes the ad from the hierarchy and shows it. This is the default
        /// state for a new banner view.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the ad. This removes the ad from the view hierarchy and animates it off the
        /// screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the ad view. This removes the ad from the view hierarchy and releases
        /// all its resources. This is equivalent to calling <code>destroy()</code>
        /// on an <code>AdView</code>.
        /// </summary>
        void DestroyBannerView();
    }
}
