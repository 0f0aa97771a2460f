/// <summary>
/// The game mode kept by ModeInfo. Level mode is 0, the value an unset key reads as.
/// </summary>
public enum ModeTypes
{
    Level = 0,
    Free = 1,
}
