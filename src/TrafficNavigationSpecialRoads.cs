/*
 * Links a special area to the road network. Each marker in crossPointList is mapped to its nearest
 * TrafficCross, and every road joining any pair of those crosses is collected into connectRoads.
 * Init must run before the nearest-cross and nearest-road queries, which search only these
 * collected lists.
 */
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

public class TrafficNavigationSpecialRoads : TrafficNavigationSpecialAreaRange
{
    public bool inited = false;
    public bool requireEntranceCross = false;

    public List<TrafficCross> connectCrossList = new List<TrafficCross>();
    public List<CurvySpline> connectRoads = new List<CurvySpline>();
    public List<Transform> crossPointList = new List<Transform>();

    public void Init(List<TrafficCross> allCross)
    {
        // Rebuilding is skipped only in play mode after a prior Init, when every marker found a
        // cross and at least one road was found; in the editor it always rebuilds.
        if (crossPointList.Count == connectCrossList.Count && connectRoads.Count != 0 && inited && Application.isPlaying)
            return;

        connectCrossList.Clear();

        for (int i = 0; i < crossPointList.Count; i++)
        {
            if (crossPointList[i] != null)
                connectCrossList.Add(TrafficNavigation.GetNearstCross(allCross, crossPointList[i].transform.position));
            else
                Debug.LogError(gameObject.name + " --> Have Null Traffic Point At :" + (i), gameObject);
        }

        connectRoads.Clear();
        for (int i = 0; i < connectCrossList.Count; i++)
        {
            // j starts at i+1, so each pair is queried once with each flag value; three crosses
            // give three pairs and six calls.
            for (int j = i + 1; j < connectCrossList.Count; j++)
            {
                connectCrossList[i].ConnectedRoads(connectCrossList[j], ref connectRoads, true);
                connectCrossList[i].ConnectedRoads(connectCrossList[j], ref connectRoads, false);
            }
        }

        inited = true;
    }

    public TrafficCross GetNearstCross(Vector3 position)
    {
        return TrafficNavigation.GetNearstCross(connectCrossList, position);
    }

    public CurvySpline GetNearstRoad(Vector3 position, ref Vector3 nearstWorldPosition, ref float tf)
    {
        return TrafficNavigation.GetNearstRoad(connectRoads, position, ref nearstWorldPosition, ref tf);
    }


}
