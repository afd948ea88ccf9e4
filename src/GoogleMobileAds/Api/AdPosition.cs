namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Position where the AdView is displayed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top is the zero value, so default(AdPosition) is Top, not Bottom.
        /// </summary>
        Top,    // Displays at top of screen.
        Bottom  // Displays at bottom of screen. Default.
    }
}
