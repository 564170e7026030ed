using UnityEngine;
using System;
using GoogleMobileAds.Api;

[AddComponentMenu("Project/Global/Managers/GoogleAD/DummyGoogleADManager")]
public class DummyGoogleADManager : MonoBehaviour, IGoogleADManager
{
	/// <summary>
	/// 초기화
	/// </summary>
	public void Init()
	{
		GL.Inst.DebugLog("DummyGoogleADManager::Init()");
	}

	/// <summary>
	/// 하단 배너 광고 보여주기
	/// </summary>
	public void ShowBottomBanner()
	{
		GL.Inst.DebugLog("DummyGoogleADManager::ShowBottomBanner()");
	}

	/// <summary>
	/// 하단 배너 광고 숨기기
	/// </summary>
	public void HideBottomBanner()
	{
		GL.Inst.DebugLog("DummyGoogleADManager::HideBottomBanner()");
	}

	/// <summary>
	/// 전면 광고 보여주기
	/// </summary>
	public void ShowInterstitialAd()
	{
		GL.Inst.DebugLog("DummyGoogleADManager::ShowInterstitialAd()");
	}

	/// <summary>
	/// 리워드 비디오 광고 보여주기
	/// </summary>
	public void ShowRewardVideoAd(Action callBack)
	{
		GL.Inst.DebugLog("DummyGoogleADManager::ShowRewardVideoAd()");
	}
}
