/// <summary>
/// Star rules for unlocking the free mode.
/// </summary>
public static class GameConfiguration
{
    /// <summary>
    /// The star count that unlocks the free mode, from the user record.
    /// </summary>
    public static int NeedUnlockStar
    {
        get
        {
            return Main.Sington().GetUserData().unlockStarsNumber;
        }
    }

    public static int GetNowUnLockStar()
    {
        return ModeInfo.GetSington().NowStarNumber();
    }

    public static bool GetModeUnlockState()
    {
        return ModeInfo.GetSington().FreeModeIsUnlock;
    }
}
