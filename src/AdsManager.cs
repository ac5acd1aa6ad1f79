using UnityEngine;
using Ads;

/// <summary>
/// Banner, interstitial and rewarded video through the ad network. Watch is true once a rewarded
/// video has been watched to its end on this game over.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance { get; private set; }

    public bool Watch;

    void Awake()
    {
        Instance = this;
    }

    public void ShowBannerAD()
    {
        AdNetwork.ShowBanner();
    }

    public void HideBanner()
    {
        AdNetwork.HideBanner();
    }

    public void CallInterstitial()
    {
        AdNetwork.ShowInterstitial();
    }

    public void ShowRewardVideo()
    {
        AdNetwork.ShowRewardedVideo(RewardVideoEnd);
    }

    void RewardVideoEnd(bool finished_)
    {
        if (!finished_) return;
        Watch = true;
        UIManager.GetInstance.m_GameOver.AdCallBack();
    }
}
