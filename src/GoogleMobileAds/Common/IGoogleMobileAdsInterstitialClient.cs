namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// IGoogleMobileAdsInterstitialClient implementations are
    /// responsible for forwarding http://developer.android.com/reference/com/google/android/gms/ads/InterstitialAd.html
    /// API calls from the C# API to the underlying C++ API or actual
    /// mobile SDK. The Google Mobile Ads Unity plugin uses the Interstitial
    /// C++ API http://goo.gl/mwg2N. When the underlying mobile SDK is available,
    /// GoogleMobileAdsClient can be swapped out in place of
    /// GoogleMobileAdsClient without changing the C# API. Such an
    /// implementation is not publically included at this time.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Create an interstitial ad. You can have multiple interstitial ads at the same
        /// time. It is the caller's responsibility to maintain a strong reference to the
        /// created object as long as the ad is in use.
        /// </summary>
        /// <param name="adUnitId">Your AdMob ad unit ID.</param>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Request an interstitial ad.
        /// </summary>
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        // Returns true if the ad has been loaded and is ready to be displayed.
        bool IsLoaded();

        /// <summary>
        /// Show the ad to the user.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// De-allocates memory for the DestroyInterstitialAd.
        /// </summary>
        void DestroyInterstitial();
    }
}
