using UnityEngine;

/// <summary>
/// Game speed: 0 pauses, 0.5 is slow motion, 1 is normal.
/// </summary>
public static class TimeManager
{
    public static float scale
    {
        get
        {
            return Time.timeScale;
        }
        set
        {
            Time.timeScale = value;
        }
    }
}
