using System;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers the ways to unlock one item, as its unlockType names them: coins, dollars, a rewarded
/// ad, or two of these. Coins go through Main's money calls, dollars through billing and the ad
/// through the ad service. After a success it calls the success callback, then the enter action.
/// </summary>
public class UnlockTypePanel : SDKComponent
{
    /// <summary>
    /// The item offered when no caller sets one, e.g. the price of a vehicle upgrade.
    /// </summary>
    public GDEUnLockItemDataKeys presetItem;
    public GameObject coinButton;
    public GameObject dollarButton;
    public GameObject watchAdButton;
    public Text coinText;
    public Text dollarText;

    GDEUnLockItemData unlockItem;
    Action successCallback;
    Action enterAction;
    string analyticsAction;

    void Awake()
    {
        if (unlockItem == null && presetItem != GDEUnLockItemDataKeys.None)
        {
            SetUnlockType(presetItem.ToString().TryGetCustom<GDEUnLockItemData>(), successCallback, false, null);
        }
    }

    public static string GetUsdPriceString(string usd)
    {
        return "$" + usd;
    }

    public static void ToggleOjectActive(List<GameObject> list, bool flag)
    {
        ModeSelectUISetter.ToggleOjectActive(list, flag);
    }

    public static void ToggleOjectActive(GameObject obj, bool flag)
    {
        ModeSelectUISetter.ToggleOjectActive(obj, flag);
    }

    /// <summary>
    /// An unlocked item hides the panel; a locked one is offered with its unlock item.
    /// </summary>
    public void SetUnlockData<T>(T data, Action onSuccess) where T : IGDEData, IGDEPropertyIsunlock, IGDEPropertyUnLockItem
    {
        if (data.isunlock)
        {
            ToggleOjectActive(gameObject, false);
        }
        else
        {
            SetUnlockType(data.unLockItem, onSuccess, true, null);
        }
    }

    public void SetUnlockSuccessCallback(Action onSuccess)
    {
        successCallback = onSuccess;
    }

    /// <summary>
    /// Shows the buttons the item's unlock type names, with its prices; showPanel also switches
    /// the panel on.
    /// </summary>
    public void SetUnlockType(GDEUnLockItemData item, Action onSuccess, bool showPanel, Action enterAction)
    {
        unlockItem = item;
        successCallback = onSuccess;
        this.enterAction = enterAction;
        string type = item.unlockType.Key;
        ToggleOjectActive(coinButton, type.Contains("Coin"));
        ToggleOjectActive(dollarButton, type.Contains("Dollar"));
        ToggleOjectActive(watchAdButton, type.Contains("WatchAd"));
        coinText.text = item.coin.ToString();
        dollarText.text = GetUsdPriceString(item.usd);
        if (showPanel)
        {
            ToggleOjectActive(gameObject, true);
        }
    }

    public void SetUnlockAnalyticsAction(string action)
    {
        analyticsAction = action;
    }

    /// <summary>
    /// A sold-out item can't be bought; with too few coins the player is told so.
    /// </summary>
    public void OnCoinBuy()
    {
        if (!Main.CheckUnlockItemsAvailable(unlockItem))
        {
            return;
        }
        if (Main.CheckEnoughtMoney(unlockItem))
        {
            Main.PayMoeny(unlockItem);
            UnlockSuccess();
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!", string.Empty, true, string.Empty);
        }
    }

    public void OnDollarBuy()
    {
        SDKManager.Instance().BillItem(this, unlockItem.purchaseId);
    }

    public void OnWatchAd()
    {
        if (SDKManager.Instance().IsRewardAdReady())
        {
            SDKManager.Instance().WatchRewardAd(this);
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, WatchAdToUnlockItem.noAdsAvailable, string.Empty, true, string.Empty);
        }
    }

    public override void BuySucceeded()
    {
        Main.SellUnlockItems(unlockItem);
        UnlockSuccess();
    }

    public override void OnRewardAdCompleted()
    {
        Main.SellUnlockItems(unlockItem);
        UnlockSuccess();
    }

    void UnlockSuccess()
    {
        if (!string.IsNullOrEmpty(analyticsAction))
        {
            AnalyticsEvent.LogEvent(analyticsAction + " Unlocked");
        }
        if (successCallback != null)
        {
            successCallback();
        }
        if (enterAction != null)
        {
            enterAction();
        }
    }
}
