using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

/// <summary>
/// A cross of the road graph: the roads that start or end within range of its position.
/// </summary>
public class TrafficCross : MonoBehaviour
{
    public float range = 10f;
    public List<CurvySpline> roads = new List<CurvySpline>();

    /// <summary>
    /// Appends, once each, the roads of this cross that run from this cross to other (flag true)
    /// or from other to this cross (flag false).
    /// </summary>
    public void ConnectedRoads(TrafficCross other, ref List<CurvySpline> connectRoads, bool flag)
    {
        TrafficCross from = flag ? this : other;
        TrafficCross to = flag ? other : this;
        for (int i = 0; i < roads.Count; i++)
        {
            if (roads[i] == null || connectRoads.Contains(roads[i]))
                continue;

            List<CurvySplineSegment> points = roads[i].ControlPoints;
            if (points.Count > 1 && from.IsNear(points[0]) && to.IsNear(points[points.Count - 1]))
                connectRoads.Add(roads[i]);
        }
    }

    bool IsNear(CurvySplineSegment point)
    {
        return Vector3.Distance(point.transform.position, transform.position) <= range;
    }
}
