using UnityEngine;

/// <summary>
/// Free mode: counts the checkpoints passed this run; they are paid at the end.
/// </summary>
public class FreeModeCheckPointManager : MonoBehaviour
{
    public static FreeModeCheckPointManager single;
    public int triggerInCount;

    void Awake()
    {
        single = this;
        NotificationCenter.DefaultCenter.AddObserver(this, "TriggerCheckPoint");
    }

    void TriggerCheckPoint(NotificationCenter.Notification note)
    {
        triggerInCount++;
    }
}
