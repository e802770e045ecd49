namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumeration for sending gender to Google Mobile Ads
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so it is the default when no gender is set.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
