namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender to be used for demographic targetting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Listed first so that default(Gender) is Unknown.
        /// </summary>
        Unknown,    // Gender unknown: default.
        Male,
        Female
    }
}
