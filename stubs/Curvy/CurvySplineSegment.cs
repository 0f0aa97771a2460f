// Stand-in for Curvy's CurvySplineSegment: a control point, a child of its spline, in sibling order.
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySplineSegment : MonoBehaviour
    {
        public CurvySpline Spline { get { return transform.parent == null ? null : transform.parent.GetComponent<CurvySpline>(); } }

        int Index { get { return Spline.ControlPoints.IndexOf(this); } }

        public bool IsFirstControlPoint { get { return Index == 0; } }

        public bool IsLastControlPoint { get { return Index == Spline.ControlPoints.Count - 1; } }

        public CurvySplineSegment NextControlPoint { get { return IsLastControlPoint ? null : Spline.ControlPoints[Index + 1]; } }

        public CurvySplineSegment PreviousControlPoint { get { return IsFirstControlPoint ? null : Spline.ControlPoints[Index - 1]; } }
    }
}
