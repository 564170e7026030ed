// Stand-in for the Google Mobile Ads Unity plugin's AdPosition (GoogleMobileAds.Api): where a banner sits.

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom
	}
}
