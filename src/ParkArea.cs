using UnityEngine;

/// <summary>
/// A stop's parking place. It succeeds once the bus has stayed in its center for parkTime
/// seconds, the time the stop takes to ease the bus into place.
/// </summary>
public class ParkArea : MonoBehaviour
{
    public ParkAreaCenter center;
    public bool succeed;
    public float parkTime = 1;
    float stayTime;

    void Update()
    {
        if (center.hitCount > 0)
        {
            stayTime += Time.deltaTime;
            if (stayTime >= parkTime)
            {
                succeed = true;
            }
        }
        else
        {
            stayTime = 0;
        }
    }
}
