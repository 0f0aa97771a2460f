using UnityEngine;

/// <summary>
/// Keeps this transform on the position of target, e.g. the LOD source on the camera.
/// </summary>
public class TransformTrack : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        if (target != null)
        {
            transform.position = target.position;
        }
    }
}
