// Stand-in for the Google Mobile Ads Unity plugin's MobileAds (GoogleMobileAds.Api): no ads are served here.

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
		}

		public static void SetApplicationVolume(float volume)
		{
		}
	}
}
