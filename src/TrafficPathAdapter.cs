/*
 * Builds linear Curvy splines for roads from the TrafficInfoPoint graph in the scene.
 * CreateRoadsFromInfoPoint takes every point whose isIn is false and collects the points they
 * connect to as starts. From each start it grows paths forward through nextTrafficPoint or
 * connnetPoints, splitting at forks, until a path ends at a point that is neither isIn nor
 * followed by nextTrafficPoint. Each finished path becomes a spline under roadParent through
 * CreateRoads, which drops close-together interior points. ClearRoads destroys the splines
 * recorded in roads.
 */
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

public class TrafficPathAdapter : MonoBehaviour {
    public Transform roadParent;
    public List<CurvySpline> roads = new List<CurvySpline>();
    public float minPointOffset = 1.0f;
    void Reset()
    {
        // Renames the object to the class name when the component is added or reset in the editor.
        gameObject.name = typeof(TrafficPathAdapter).ToString();
    }

    void Start()
    {
     
    }


    void Update()
    {

    }

    [ContextMenu("ClearRoads")]
    public void ClearRoads()
    {
        for (int i = 0; i < roads.Count; i++)
        {
            if (roads[i] != null)
            {
                // Entries already destroyed are skipped, and the list is emptied either way.
                TrafficNavigation.DestroyObject(roads[i].gameObject);
            }
        }
        roads.Clear();
    }
    [ContextMenu("CreateRoadsFromInfoPoint")]
    public void CreateRoadsFromInfoPoint()
    {
        if (roadParent == null)
        {
            roadParent = transform;
        }

        // Only active points are found.
        TrafficInfoPoint[] allPonits = FindObjectsOfType<TrafficInfoPoint>();
        List<TrafficInfoPoint> normalPoints = new List<TrafficInfoPoint>();
        List<TrafficInfoPoint> startPoints = new List<TrafficInfoPoint>();

        for (int i = 0; i < allPonits.Length; i++)
        {
            if (allPonits[i].isIn)
                continue;

            normalPoints.Add(allPonits[i]);
        }

        for (int i = 0; i < normalPoints.Count; i++)
        {
            for (int j = 0; j < normalPoints[i].connnetPoints.Length; j++)
            {
                // Starts are de-duplicated, so a point linked from several normal points is traced
                // only once.
                if (!startPoints.Contains(normalPoints[i].connnetPoints[j]))
                    startPoints.Add(normalPoints[i].connnetPoints[j]);
            }
        }

        List<List<TrafficInfoPoint>> roadComplete = new List<List<TrafficInfoPoint>>();

        Debug.Log(" In points Length:" + startPoints.Count);
        for(int j = 0;j < startPoints.Count;j ++)
        {
            List<List<TrafficInfoPoint>> newLists = new List<List<TrafficInfoPoint>>();
            List<List<TrafficInfoPoint>> nextPaths = new List<List<TrafficInfoPoint>>();
            List<List<TrafficInfoPoint>> pathListIn = new List<List<TrafficInfoPoint>>();
    
            List<TrafficInfoPoint> newPath = new List<TrafficInfoPoint>();
            newPath.Add(startPoints[j]);
            pathListIn.Add(newPath);

            // Each round extends every open path by one point, so this also caps a path at about
            // 200 points.
            int trytime = 200;//防止路口相交形成的死循环

            bool nodeAdd = true;
            while (nodeAdd && trytime > 0 && pathListIn.Count > 0)
            {
                trytime--;
                nodeAdd = false;

                for (int i = 0; i < pathListIn.Count; i++)
                {
                    List<TrafficInfoPoint> path = pathListIn[i];

                    // Finished paths move to roadComplete and are not carried into the next round;
                    // a start that is itself an end point yields a one-point path.
                    if (IsRoadEndPoint(path[path.Count - 1]))
                    {
                        //reach end point
                        roadComplete.Add(path);
                        continue;
                    }

                    newLists.Clear();
                    newLists.Add(path);

                    // A path that is still growing keeps the loop running for another round.
                    nodeAdd = true;

                    GetNextPaths(ref newLists);
                    // start add nodes until reach start or reach a dace
                    nextPaths.AddRange(newLists);
                }

                // The next round works only on the extended and forked paths.
                pathListIn.Clear();
                pathListIn.AddRange(nextPaths);
                nextPaths.Clear();
            }
        }

        // Create Road
        for (int i = 0; i < roadComplete.Count; i++)
        {
            CreateRoads(roadComplete[i], minPointOffset);
        }
    }
    public void CreateRoads(List<TrafficInfoPoint> pointList,float minPointOffset = 1f)
    {
        // Interior points within minPointOffset of the last kept point are dropped. With an offset
        // of 1 and points at x = 0, 0.5, 1.2 and 1.5, the kept points are 0, 1.2 and 1.5.
        List<Vector3> posisList = new List<Vector3>();
        for (int i = 0; i < pointList.Count; i++)
        {
            // The first and the last point are always kept.
            if (i != 0 && i != pointList.Count - 1 && Vector3.Distance(pointList[i].transform.position, posisList[posisList.Count - 1]) < minPointOffset)
            {
                continue;
            }

            posisList.Add(pointList[i].transform.position);
        }

        // The spline is named by its index in roads at creation, and linear interpolation makes it
        // run straight between the kept points.
        CurvySpline newSpline = new GameObject().AddComponent<CurvySpline>();
        newSpline.name = "Road" + roads.Count;
        newSpline.transform.parent = roadParent;
        roads.Add(newSpline);

        newSpline.Interpolation = CurvyInterpolation.Linear;
        newSpline.Add(posisList.ToArray());
        newSpline.Refresh();
        newSpline.SetPivot(0, 0, 0);
    }
    /// <summary>
    /// Extends each path in the list by one point: the last point's nextTrafficPoint if it is set,
    /// otherwise its single connection, otherwise one copy for each branch at a fork.
    /// </summary>
    public static void GetNextPaths(ref List<List<TrafficInfoPoint>> pathList)
    {
        int count = pathList.Count;
        for (int i = 0; i < count; i++)
        {
            List<TrafficInfoPoint> path = pathList[i];

            TrafficInfoPoint lastOne = path[path.Count - 1];
            if (IsRoadEndPoint(lastOne))
            {
                continue;
            }

            if (lastOne.nextTrafficPoint != null)
            {
                path.Add(lastOne.nextTrafficPoint);
            }
            else
            {
                TrafficInfoPoint[] connects = path[path.Count - 1].connnetPoints;

                if (connects.Length == 1)
                {
                    path.Add(connects[0]);
                }
                else //to fork
                {
                    // At a fork, the path is replaced by one copy per branch. The copies are
                    // appended after the entries this call visits, so they advance in the next
                    // round; i-- and count-- keep the index on the next entry. With no connections,
                    // the path is left unchanged.
                    if (connects.Length > 0)
                    {
                        pathList.RemoveAt(i);
                        i--;
                        count--;
                    }

                    for (int j = 0; j < connects.Length; j++)
                    {
                        List<TrafficInfoPoint> copyPath = new List<TrafficInfoPoint>();
                        copyPath.AddRange(path);
                        copyPath.Add(connects[j]);

                        pathList.Add(copyPath);
                    }
                }
            }
        }
    }

    public static bool IsRoadEndPoint(TrafficInfoPoint lastOne)
    {
        // isIn points never end a road, so a path keeps going through them even when they have no
        // nextTrafficPoint.
        return !lastOne.isIn && lastOne.nextTrafficPoint == null;
    }
}
