using UnityEngine;

/// <summary>
/// Beside SmoothFollow: tilts the back views ("CarBack", "CarBack2") down by angle when
/// useAngel is set.
/// </summary>
public class CarBackCameraDeal : MonoBehaviour
{
    public bool useAngel;
    public float angle = 45;

    void Update()
    {
        foreach (FollowData data in GetComponent<SmoothFollow>().cameraList)
        {
            if (data.name.StartsWith("CarBack"))
            {
                data.angle = useAngel ? angle : 0;
            }
        }
    }
}
