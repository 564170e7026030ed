/// <summary>
/// Google ads contract: show or hide a bottom banner, show interstitials, and show rewarded video
/// with a callback.
/// </summary>
public interface IGoogleADManager
{
	void Init();

	void ShowBottomBanner();
	void HideBottomBanner();
	void ShowInterstitialAd();
	void ShowRewardVideoAd(System.Action callBack);
}
