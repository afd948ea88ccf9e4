// Stand-in for the Google Mobile Ads plug-in: the types that the ad interfaces name. No ad is shown.
namespace GoogleMobileAds.Api
{
	public class AdSize { }
	public class AdRequest { }
}
