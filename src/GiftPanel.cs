using milaTor.Widget;

/// <summary>
/// The claim-gift dialog the garage shows at most once per session: watching its ad claims the
/// gift coins. Closing it gives the garage back its camera and UI.
/// </summary>
public class GiftPanel : WidgetPanel
{
    /// <summary>
    /// True until the dialog has been shown in this session.
    /// </summary>
    public static bool FirstEnter = true;
    public int giftCoins = 200;

    /// <summary>
    /// The reward of the dialog's watch-ad button.
    /// </summary>
    public void Claim()
    {
        Main.EarnMoney(giftCoins);
        OnClose();
    }

    public void OnClose()
    {
        WidgetManager.Instance.Pop(WidgetName.GiftPanel, true);
        Garage._instance.CloseClaimDiaglog();
    }
}
