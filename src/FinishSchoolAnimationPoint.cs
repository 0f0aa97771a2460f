using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A school's cutscene place: its camera and camera tween, where the students stand, and the
/// object the LOD system uses as its source while the cutscene camera is on.
/// </summary>
public class FinishSchoolAnimationPoint : MonoBehaviour
{
    public Camera targetCamera;
    public LPCameraTween cameraTween;
    public List<Transform> studentPosition = new List<Transform>();
    public GameObject lodSourceObject;

    public void ToggleLodSouceObject(bool on)
    {
        lodSourceObject.SetActive(on);
    }
}
