using milaTor.Widget;

/// <summary>
/// The older window API, now served by WidgetManager.
/// </summary>
public static class GameWindowInterface
{
    /// <summary>
    /// GameWindow.Shop pushes the shop panel, as the other shop buttons do.
    /// </summary>
    public static void OpenWindow(GameWindow window)
    {
        WidgetManager.Instance.Push(WidgetName.ShopPanle, true, false, false, false, true);
    }
}
