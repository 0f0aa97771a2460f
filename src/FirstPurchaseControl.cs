using GameDataEditor;
using UnityEngine;

/// <summary>
/// Hands reward items to the player.
/// </summary>
public static class FirstPurchaseControl
{
    /// <summary>
    /// The item's coins go to the player's money and one is taken from its stock. The caller is
    /// the component handing it out, named in the analytics event.
    /// </summary>
    public static void RewardItem(Component caller, GDEUnLockItemData item)
    {
        Main.EarnMoney(item.coin, false);
        Main.SellUnlockItems(item);
        AnalyticsEvent.LogEvent(caller.name + " reward " + item.Key);
    }
}
