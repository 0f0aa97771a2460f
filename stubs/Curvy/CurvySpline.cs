// Stand-in for Curvy's CurvySpline: a path through its child control points (straight lines between them), in world space.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : MonoBehaviour
    {
        public CurvyInterpolation Interpolation = CurvyInterpolation.Linear;

        // The control points are the child segments, in sibling order.
        public List<CurvySplineSegment> ControlPoints
        {
            get
            {
                var list = new List<CurvySplineSegment>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    var cp = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                    if (cp != null) list.Add(cp);
                }
                return list;
            }
        }

        public CurvySplineSegment FirstVisibleControlPoint { get { var cps = ControlPoints; return cps.Count == 0 ? null : cps[0]; } }

        // Adds one control point per world position at the end.
        public void Add(params Vector3[] positions)
        {
            for (int i = 0; i < positions.Length; i++)
            {
                var go = new GameObject("CP" + (transform.childCount).ToString("0000"));
                go.transform.SetParent(transform, false);
                go.transform.position = positions[i];
                go.AddComponent<CurvySplineSegment>();
            }
        }

        // The control points are read from the children on every use, so nothing is cached.
        public void Refresh()
        {
        }

        // Moves the spline's origin to a point of its bounds (-1..1 per axis, 0 = centre) without moving the control points.
        public void SetPivot(float xRel, float yRel, float zRel)
        {
            var p = Points();
            if (p.Count == 0) return;
            Vector3 min = p[0], max = p[0];
            foreach (var v in p)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            Vector3 rel = new Vector3(xRel, yRel, zRel);
            Vector3 pivot = (min + max) * 0.5f + Vector3.Scale((max - min) * 0.5f, rel);
            var cps = ControlPoints;
            transform.position = pivot;
            for (int i = 0; i < cps.Count; i++) cps[i].transform.position = p[i];
        }

        // The tf of the point on the spline nearest to a world position, and that point.
        public float GetNearestPointTF(Vector3 position, out Vector3 nearestPoint)
        {
            var p = Points();
            nearestPoint = p.Count > 0 ? p[0] : transform.position;
            if (p.Count < 2) return 0;
            float bestTF = 0, best = float.MaxValue;
            for (int i = 0; i < p.Count - 1; i++)
            {
                Vector3 d = p[i + 1] - p[i];
                float k = d.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(position - p[i], d) / d.sqrMagnitude) : 0;
                Vector3 q = p[i] + d * k;
                float dist = (q - position).sqrMagnitude;
                if (dist < best)
                {
                    best = dist;
                    nearestPoint = q;
                    bestTF = (i + k) / (p.Count - 1);
                }
            }
            return bestTF;
        }

        List<Vector3> Points()
        {
            return ControlPoints.ConvertAll(cp => cp.transform.position);
        }
    }
}
