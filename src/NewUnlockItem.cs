/*
 * Keeps the two callbacks that SetMoneyButton gives and shows itself: the coin button runs the buy
 * callback at once, and the ad button runs the ad callback only when the SDK reports a completed
 * reward ad.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The older buy panel of an ItemBuyButton: a coin-buy button with the price and a watch-ad
/// button.
/// </summary>
public class NewUnlockItem : SDKComponent
{
    public Text priceText;
    Action onBuy;
    Action onWatchAd;

    public void HideButton()
    {
        gameObject.SetActive(false);
    }

    public void SetMoneyButton(string price, Action onBuy, Action onWatchAd)
    {
        priceText.text = price;
        this.onBuy = onBuy;
        this.onWatchAd = onWatchAd;
        gameObject.SetActive(true);
    }

    public void OnBuy()
    {
        onBuy();
    }

    public void OnWatchAd()
    {
        if (SDKManager.Instance().IsRewardAdReady())
        {
            SDKManager.Instance().WatchRewardAd(this);
        }
        else
        {
            // With no ad ready, a notice-only dialog with no callbacks opens, so nothing is
            // unlocked.
            InfoWindowsCtrl.AddInfo(gameObject, WatchAdToUnlockItem.noAdsAvailable, string.Empty, true, string.Empty);
        }
    }

    public override void OnRewardAdCompleted()
    {
        onWatchAd();
    }
}
