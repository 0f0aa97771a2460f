/*
 * Holds the spline segments an NPC can move on to from this point, picks one of them at random,
 * and draws a translucent green line to each in the editor.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrafficPointInfo : MonoBehaviour
{
    public List<FluffyUnderware.Curvy.CurvySplineSegment> nextSegments = new List<FluffyUnderware.Curvy.CurvySplineSegment>();
    public FluffyUnderware.Curvy.CurvySplineSegment GetNextTarget()
    {
        // Each entry is equally likely, and an empty list throws.
        return nextSegments[UnityEngine.Random.Range(0, nextSegments.Count)];
    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(0, 1, 0, 0.5f);
        for (int i = 0; i < nextSegments.Count; i++)
        {
            if (nextSegments[i] != null)
                Gizmos.DrawLine(transform.position, nextSegments[i].transform.position);
        }
    }
}
