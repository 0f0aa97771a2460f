using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

/// <summary>
/// Route guidance over the traffic roads. Each navigation places its start and target on the
/// nearest road (inside a special area, on that area's roads) and keeps the chain of roads from
/// the cross nearest the start to the cross nearest the target.
/// </summary>
public class TrafficNavigation : MonoBehaviour
{
    [System.Serializable]
    public class NavigationPoint
    {
        public Transform point;
        public CurvySpline road;
        public float tf;
        public Vector3 roadPosition;
        public TrafficCross cross;
    }

    [System.Serializable]
    public class NavigationInfo
    {
        public NavigationPoint startPoint = new NavigationPoint();
        public NavigationPoint targetPoint = new NavigationPoint();
        public NavigationOption option = NavigationOption.Both;
        /// <summary>
        /// The roads to drive, in order; empty when the crosses are not joined.
        /// </summary>
        public List<CurvySpline> route = new List<CurvySpline>();
    }

    public List<TrafficCross> allCross = new List<TrafficCross>();
    public List<TrafficNavigationSpecialRoads> specialRoads = new List<TrafficNavigationSpecialRoads>();
    public List<NavigationInfo> targetNavigationList = new List<NavigationInfo>();
    private List<CurvySpline> allRoads = new List<CurvySpline>();

    void Start()
    {
        // Empty lists take every cross and special road of the scene.
        if (allCross.Count == 0)
            allCross.AddRange(FindObjectsOfType<TrafficCross>());
        if (specialRoads.Count == 0)
            specialRoads.AddRange(FindObjectsOfType<TrafficNavigationSpecialRoads>());

        for (int i = 0; i < specialRoads.Count; i++)
        {
            specialRoads[i].Init(allCross);
        }
        for (int i = 0; i < allCross.Count; i++)
        {
            for (int j = 0; j < allCross[i].roads.Count; j++)
            {
                if (!allRoads.Contains(allCross[i].roads[j]))
                    allRoads.Add(allCross[i].roads[j]);
            }
        }
    }

    void Update()
    {
        for (int i = 0; i < targetNavigationList.Count; i++)
        {
            Refresh(targetNavigationList[i]);
        }
    }

    public void AddNavigation(Transform from, Transform to, NavigationOption option)
    {
        NavigationInfo info = new NavigationInfo();
        info.option = option;
        targetNavigationList.Add(info);
        ChangeNavigationPoint(info, from, to);
    }

    /// <summary>
    /// A null point keeps the one the navigation has.
    /// </summary>
    public void ChangeNavigationPoint(NavigationInfo info, Transform from, Transform to)
    {
        if (from != null)
            info.startPoint.point = from;
        if (to != null)
            info.targetPoint.point = to;
        Refresh(info);
    }

    public void ToggleNavigation()
    {
        enabled = !enabled;
    }

    void Refresh(NavigationInfo info)
    {
        TrafficCross oldStart = info.startPoint.cross;
        TrafficCross oldTarget = info.targetPoint.cross;
        Place(info.startPoint);
        Place(info.targetPoint);
        // The route is searched again only when an end has come nearer another cross.
        if (oldStart != info.startPoint.cross || oldTarget != info.targetPoint.cross)
            info.route = FindRoute(info.startPoint.cross, info.targetPoint.cross);
    }

    void Place(NavigationPoint navPoint)
    {
        if (navPoint.point == null)
            return;

        Vector3 position = navPoint.point.position;
        TrafficNavigationSpecialRoads area = specialRoads.Find(s => s != null && s.CheckInArea(position, true));
        if (area != null)
        {
            navPoint.road = area.GetNearstRoad(position, ref navPoint.roadPosition, ref navPoint.tf);
            navPoint.cross = area.GetNearstCross(position);
        }
        else
        {
            navPoint.road = GetNearstRoad(allRoads, position, ref navPoint.roadPosition, ref navPoint.tf);
            navPoint.cross = GetNearstCross(allCross, position);
        }
    }

    /// <summary>
    /// Breadth-first over the crosses, so the route with the fewest roads wins.
    /// </summary>
    List<CurvySpline> FindRoute(TrafficCross from, TrafficCross to)
    {
        List<CurvySpline> route = new List<CurvySpline>();
        if (from == null || to == null)
            return route;

        Dictionary<TrafficCross, TrafficCross> cameFrom = new Dictionary<TrafficCross, TrafficCross>();
        Dictionary<TrafficCross, CurvySpline> cameBy = new Dictionary<TrafficCross, CurvySpline>();
        Queue<TrafficCross> open = new Queue<TrafficCross>();
        cameFrom[from] = from;
        open.Enqueue(from);
        while (open.Count > 0 && !cameFrom.ContainsKey(to))
        {
            TrafficCross cross = open.Dequeue();
            for (int i = 0; i < allCross.Count; i++)
            {
                List<CurvySpline> roads = new List<CurvySpline>();
                if (allCross[i] == null || cameFrom.ContainsKey(allCross[i]))
                    continue;
                cross.ConnectedRoads(allCross[i], ref roads, true);
                if (roads.Count == 0)
                    continue;
                cameFrom[allCross[i]] = cross;
                cameBy[allCross[i]] = roads[0];
                open.Enqueue(allCross[i]);
            }
        }

        for (TrafficCross cross = to; cameBy.ContainsKey(cross); cross = cameFrom[cross])
        {
            route.Insert(0, cameBy[cross]);
        }
        return route;
    }

    /// <summary>
    /// Is the position inside the box, in the box's own axes; ignoreUp leaves the height out.
    /// </summary>
    public static bool CheckInRange(BoxCollider box, Vector3 position, bool ignoreUp)
    {
        Vector3 local = box.transform.InverseTransformPoint(position) - box.center;
        Vector3 half = box.size * 0.5f;
        return Mathf.Abs(local.x) <= half.x && Mathf.Abs(local.z) <= half.z && (ignoreUp || Mathf.Abs(local.y) <= half.y);
    }

    /// <summary>
    /// The cross nearest the position, or null for an empty list.
    /// </summary>
    public static TrafficCross GetNearstCross(List<TrafficCross> crosses, Vector3 position)
    {
        TrafficCross nearest = null;
        float best = float.MaxValue;
        for (int i = 0; i < crosses.Count; i++)
        {
            if (crosses[i] == null)
                continue;
            float distance = Vector3.Distance(crosses[i].transform.position, position);
            if (distance < best)
            {
                best = distance;
                nearest = crosses[i];
            }
        }
        return nearest;
    }

    /// <summary>
    /// The road nearest the position, with the nearest point on it and its TF; the refs are left
    /// as they were when the list has no road.
    /// </summary>
    public static CurvySpline GetNearstRoad(List<CurvySpline> roads, Vector3 position, ref Vector3 nearestWorldPos, ref float tf)
    {
        CurvySpline nearest = null;
        float best = float.MaxValue;
        for (int i = 0; i < roads.Count; i++)
        {
            if (roads[i] == null)
                continue;
            Vector3 point;
            float pointTF = roads[i].GetNearestPointTF(position, out point);
            float distance = Vector3.Distance(point, position);
            if (distance < best)
            {
                best = distance;
                nearest = roads[i];
                nearestWorldPos = point;
                tf = pointTF;
            }
        }
        return nearest;
    }
}
