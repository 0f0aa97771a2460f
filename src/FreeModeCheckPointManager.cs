using UnityEngine;

/// <summary>
/// Free mode: counts the checkpoints passed this run; they are paid at the end. Each checkpoint
/// passed becomes the pose the bus is reset to and respawns at.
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
        if (EasyTrafficSystem.single != null)
        {
            EasyTrafficSystem.single.FreashPoint(note.sender.transform.position, note.sender.transform.eulerAngles);
            CarParkGameRule.single.StorePosition();
        }
    }
}
