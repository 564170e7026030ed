// Stand-in for the Google Mobile Ads Unity plugin's BannerView (GoogleMobileAds.Api): loads nothing and shows nothing.

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
		}

		public void Show()
		{
		}

		public void Hide()
		{
		}
	}
}
