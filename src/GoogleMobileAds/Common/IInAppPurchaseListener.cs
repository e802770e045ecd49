using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This is an interface that forwards ad life cycle events triggered by the native
    /// ad clients to the appropriate listener methods in the ad object.
    /// </summary>
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Fires OnInAppPurchaseFinished event to the listener.
        /// </summary>
        /// <param name="result">An instance of IInAppPurchaseResult.</param>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Fires IsValidPurchase to the listener.
        /// </summary>
        /// <param name="sku">Product ID.</param>
        bool FireIsValidPurchase(string sku);
    }
}
