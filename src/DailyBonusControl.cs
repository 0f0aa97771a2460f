using System;
using UnityEngine;

/// <summary>
/// The daily bonus (WidgetName.DailyPanel), offered on the first garage visit of each day.
/// </summary>
public static class DailyBonusControl
{
    /// <summary>
    /// True once a day: the first call of a day stores the date, later calls that day are false.
    /// </summary>
    public static bool TodayIsFirstEnterGame()
    {
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("DailyBonusDay", string.Empty) == today)
        {
            return false;
        }
        PlayerPrefs.SetString("DailyBonusDay", today);
        return true;
    }
}
