using GameDataEditor;

/// <summary>
/// State of the first-purchase pack.
/// </summary>
public class FirstPurchaseSingleton
{
    public static FirstPurchaseSingleton instance = new FirstPurchaseSingleton();

    /// <summary>
    /// True while the first-purchase pack can still be bought.
    /// </summary>
    public bool CheckButtonState()
    {
        GDEUnLockItemData item;
        return GDEUnLockItemDataKeys.removead_FirstPurchase.ToString().TryGetCustom(out item)
            && Main.CheckUnlockItemsAvailable(item);
    }
}
