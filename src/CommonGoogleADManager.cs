/*
 * Wraps Google Mobile Ads to serve a bottom banner, an interstitial and a rewarded video. Init
 * runs only once. It starts the SDK, creates the banner, hooks the rewarded-video events, builds
 * one shared AdRequest (adding test devices in debug mode) and starts loading all three ad kinds.
 * When an interstitial closes it is destroyed and a fresh one is loaded, and when a rewarded video
 * closes it is reloaded. ShowRewardVideoAd stores the caller's callback, and the reward event runs
 * it at most once.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

[AddComponentMenu("Project/Global/Managers/GoogleAD/CommonGoogleADManager")]
public class CommonGoogleADManager : MonoBehaviour, IGoogleADManager
{
	AdRequest m_AdRequest = null;
	BannerView m_BannerViewBottom = null;
	InterstitialAd m_InterstitialAd = null;
	RewardBasedVideoAd m_RewardBasedVideoAd = null;

	ConfigData m_ConfigData = null;

	Action m_RewardCallBack = null;

	bool m_IsLoad = false;

	public CommonGoogleADManager()
	{
		m_AdRequest = null;
		m_BannerViewBottom = null;
		m_InterstitialAd = null;
		m_RewardCallBack = null;

		m_IsLoad = false;

		m_ConfigData = DM.Inst.ConfigData;
	}

	/// <summary>
	/// 초기화
	/// </summary>
	public void Init()
	{
		// Repeat calls return here, so the rewarded-video event handlers are never subscribed
		// twice.
		if (m_IsLoad)
		{
			return;
		}
		m_IsLoad = true;

		MobileAds.Initialize("YOUR_ADMOB_APP_ID");

		m_BannerViewBottom = new BannerView("YOUR_ADMOB_BANNER_UNIT_ID", AdSize.Banner, AdPosition.Bottom);

		m_RewardBasedVideoAd = RewardBasedVideoAd.Instance;
		m_RewardBasedVideoAd.OnAdRewarded += new EventHandler<Reward>(HandleRewardBasedVideoRewarded);
		m_RewardBasedVideoAd.OnAdClosed += new EventHandler<EventArgs>(HandleRewardBasedVideoClosed);

		if(GL.Inst.IsDebugMode)
		{
			// Test Device IDs
			m_AdRequest = new AdRequest.Builder()
				.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("YOUR_TEST_DEVICE_ID_1")
				.AddTestDevice("YOUR_TEST_DEVICE_ID_2")
				.AddExtra("max_ad_content_rating", "T")
				.Build();
		}
		else
		{
			m_AdRequest = new AdRequest.Builder().AddExtra("max_ad_content_rating", "T").Build();
		}

		// This same request object is reused for every later load, including reloads after an ad
		// closes.
		m_BannerViewBottom.LoadAd(m_AdRequest);
		RequestInterstitial();

		RequestRewardBasedVideo();
	}

	void HandleInterstitialClosed(object sender, EventArgs args)
	{
		// An interstitial is used once, so a new one is created and loaded for the next call.
		m_InterstitialAd.Destroy();
		RequestInterstitial();
	}

	void RequestInterstitial()
	{
		m_InterstitialAd = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		m_InterstitialAd.OnAdClosed += new EventHandler<EventArgs>(HandleInterstitialClosed);
		m_InterstitialAd.LoadAd(m_AdRequest);
	}

	void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		RequestRewardBasedVideo();
	}

	void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		// Clearing after the call means one Show yields at most one callback, and a reward event
		// with no pending callback does nothing.
		if (m_RewardCallBack != null)
		{
			m_RewardCallBack();
			m_RewardCallBack = null;
		}
	}

	void RequestRewardBasedVideo()
	{
		m_RewardBasedVideoAd.LoadAd(m_AdRequest, "YOUR_ADMOB_REWARDED_UNIT_ID");
	}

	/// <summary>
	/// 하단 배너 광고 보여주기
	/// </summary>
	public void ShowBottomBanner()
	{
		// Show and hide calls made before Init are ignored.
		if (!m_IsLoad)
		{
			return;
		}
		m_BannerViewBottom.Show();
	}

	/// <summary>
	/// 하단 배너 광고 숨기기
	/// </summary>
	public void HideBottomBanner()
	{
		if (!m_IsLoad)
		{
			return;
		}
		m_BannerViewBottom.Hide();
	}

	/// <summary>
	/// 전면 광고 보여주기
	/// </summary>
	public void ShowInterstitialAd()
	{
		if (m_InterstitialAd.IsLoaded())
		{
			m_InterstitialAd.Show();
		}
	}

	/// <summary>
	/// 리워드 비디오 광고 보여주기
	/// </summary>
	public void ShowRewardVideoAd(Action callBack)
	{
		if (m_RewardBasedVideoAd.IsLoaded())
		{
			m_RewardCallBack = callBack;

			// Volume is 1 only when both BGM and effect sound are on, so the ad plays muted if
			// either is off.
			int volume = (m_ConfigData.BGMOn && m_ConfigData.EFMOn) ? 1 : 0;
			MobileAds.SetApplicationVolume(volume);

			m_RewardBasedVideoAd.Show();
		}
		else
		{
			// With no video loaded, the callback runs at once, the same call the reward event
			// would make.
			callBack();
		}
	}
}
