namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad positions for banners.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The values follow their order, so Top is 0 and BottomRight is 5.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
