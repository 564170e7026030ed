// Stand-in for the Google Mobile Ads Unity plugin's AdSize (GoogleMobileAds.Api): a banner's size.

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}
}
