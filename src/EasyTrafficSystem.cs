using UnityEngine;

/// <summary>
/// The traffic system of the ingame scene. It holds the player's last safe pose for respawns;
/// canUse is held back while the level fades in.
/// </summary>
public class EasyTrafficSystem : MonoBehaviour
{
    public static EasyTrafficSystem single;
    public bool canUse = true;
    public Vector3 oldCarPosition;
    public Vector3 oldCarAngle;

    void Awake()
    {
        single = this;
    }

    public void FreashPoint(Vector3 position, Vector3 eulerAngles)
    {
        oldCarPosition = position;
        oldCarAngle = eulerAngles;
    }
}
