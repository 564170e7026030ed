// Stand-in for the Google Mobile Ads Unity plugin's InterstitialAd (GoogleMobileAds.Api): loads nothing, so it is never loaded.

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
		}

		public bool IsLoaded()
		{
			return false;
		}

		public void Show()
		{
		}
	}
}
