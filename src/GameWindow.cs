/// <summary>
/// The windows of the older window API (GameWindowInterface).
/// </summary>
public enum GameWindow
{
    Shop,
}
