using UnityEngine;

/// <summary>
/// A hand-placed point of the road graph. A road runs from a connection target along the next
/// points to an end point, which is not isIn and has no next point.
/// </summary>
public class TrafficInfoPoint : MonoBehaviour
{
    /// <summary>
    /// The point lies inside a cross: it is never the source of a road.
    /// </summary>
    public bool isIn = false;
    /// <summary>
    /// The points where the roads leaving this one start; more than one makes a fork.
    /// </summary>
    public TrafficInfoPoint[] connnetPoints = new TrafficInfoPoint[0];
    public TrafficInfoPoint nextTrafficPoint;
}
