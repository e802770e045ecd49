namespace GoogleMobileAds.Api
{
    /// <summary>
    /// IInAppPurchaseResult defines the in-app purchase result to respond back to Google Mobile Ads.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Call this method after you have verified that the purchaser has paid the price they
        /// set for your item. Calling this method on an item that has already been purchased
        /// has no effect.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the product identifier.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }
    }
}
