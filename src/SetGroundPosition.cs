using UnityEngine;

/// <summary>
/// Ground placement for walkers and spawned people.
/// </summary>
public static class SetGroundPosition
{
    /// <summary>
    /// The ground below source, found by a ray cast down from upOffset above it against
    /// layerMask; source itself when nothing is hit.
    /// </summary>
    public static Vector3 GetGroundPosition(Vector3 source, int upOffset, int layerMask)
    {
        RaycastHit hit;
        if (Physics.Raycast(source + Vector3.up * upOffset, Vector3.down, out hit, Mathf.Infinity, layerMask))
        {
            return hit.point;
        }
        return source;
    }
}
