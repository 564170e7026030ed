// Stand-in for the Google Mobile Ads Unity plugin's RewardBasedVideoAd (GoogleMobileAds.Api): loads nothing, so it is never loaded, never shown and raises no event.

using System;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		private static readonly RewardBasedVideoAd s_Instance = new RewardBasedVideoAd();

		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		private RewardBasedVideoAd()
		{
		}

		public static RewardBasedVideoAd Instance
		{
			get { return s_Instance; }
		}

		public void LoadAd(AdRequest request, string adUnitId)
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
