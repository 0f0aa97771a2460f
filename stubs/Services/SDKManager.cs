// Stand-in for the ads/billing SDK: billing answers unpaid, no rewarded ad unless a test makes one ready, no interstitials.
using System.Collections.Generic;
using UnityEngine;

public class SDKManager : MonoBehaviour
{
    public enum InterstitialAdsType { InterstitialAd }

    static SDKManager instance;

    // Set only by a test that wants a rewarded ad to be available.
    public bool rewardAdReady;
    public List<string> billRequests = new List<string>();

    public static SDKManager Instance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("SDKManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<SDKManager>();
        }
        return instance;
    }

    // The purchase is only recorded: the stand-in never calls target.BuySucceeded().
    public void BillItem(SDKComponent target, string productId)
    {
        billRequests.Add(productId);
    }

    public bool CheckRestoreItem(string productId, SDKComponent target)
    {
        return false;
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
    }

    public bool IsRewardAdReady()
    {
        return rewardAdReady;
    }

    public void WatchRewardAd(SDKComponent target)
    {
        if (rewardAdReady) target.OnRewardAdCompleted();
    }

    // There are no ads to close.
    public void CloseAdMobeBannerAllTheTime()
    {
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
    }
}
