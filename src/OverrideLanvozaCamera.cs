using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On a bus: its own values for named views of the follow camera, such as the driver's seat of
/// the first-person view.
/// </summary>
public class OverrideLanvozaCamera : MonoBehaviour
{
    public List<FollowData> overrideData = new List<FollowData>();

    /// <summary>
    /// Replaces the camera's view of the same name, or adds it.
    /// </summary>
    public void OverrideTargetData(SmoothFollow cam)
    {
        for (int i = 0; i < overrideData.Count; i++)
        {
            cam.cameraList.RemoveAll(d => d.name == overrideData[i].name);
            cam.cameraList.Add(overrideData[i]);
        }
    }
}
