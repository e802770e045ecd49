namespace GoogleMobileAds.Api
{
    /// <summary>
    /// IInAppPurchaseHandler defines the in-app purchase handler required to process IAP results.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Specifies the handler to call when an in-app purchase is finished.
        /// </summary>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Check if product purchased is valid.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Provide your own Google Play license key.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey { get; }
    }
}
