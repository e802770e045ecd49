namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This is an interface that forwards ad life cycle events triggered by the native
    /// ad clients to the appropriate listener methods in the ad object.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Forwards OnAdLoaded event to the listener.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Forwards AdFailedToLoad event to the listener.
        /// </summary>
        /// <param name="message">The error message.</param>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Forwards AdOpened event to the listener.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Forwards AdClosing event to the listener.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Forwards AdClosed event to the listener.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Forwards AdLeftApplication event to the listener.
        /// </summary>
        void FireAdLeftApplication();
    }
}
