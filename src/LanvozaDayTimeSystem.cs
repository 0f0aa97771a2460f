using UnityEngine;

/// <summary>
/// The clock of the town: nowTime is the hour of day, from 0 up to 24, and wraps at midnight.
/// Day and night items and the building lightmaps follow it.
/// </summary>
public class LanvozaDayTimeSystem : MonoBehaviour
{
    private static LanvozaDayTimeSystem _instance;

    public float nowTime = 12f;
    /// <summary>
    /// Hours of the game day that pass in one second; 0 stops the clock.
    /// </summary>
    public float hoursPerSecond = 0.01f;

    /// <summary>
    /// The running instance, or null; it never creates one, since it is asked every editor frame.
    /// </summary>
    public static LanvozaDayTimeSystem GetSington()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        nowTime = Mathf.Repeat(nowTime + hoursPerSecond * Time.deltaTime, 24f);
    }
}
