// Stand-in for the Google Mobile Ads Unity plugin's RewardBasedVideoAd (GoogleMobileAds.Api): a
// load gives a blank video at once; showing it reports it watched (OnAdRewarded) and then closed
// (OnAdClosed), on the main thread in the next frame.

using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		private static readonly RewardBasedVideoAd s_Instance = new RewardBasedVideoAd();

		private bool m_IsLoaded;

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
			m_IsLoaded = true;
		}

		public bool IsLoaded()
		{
			return m_IsLoaded;
		}

		public void Show()
		{
			m_IsLoaded = false;
			Engine.Post(() =>
			{
				if (OnAdRewarded != null)
				{
					OnAdRewarded(this, new Reward());
				}
				if (OnAdClosed != null)
				{
					OnAdClosed(this, EventArgs.Empty);
				}
			});
		}
	}
}
