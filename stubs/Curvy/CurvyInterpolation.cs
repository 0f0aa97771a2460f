// Stand-in for Curvy's CurvyInterpolation: how a spline runs between its control points.
namespace FluffyUnderware.Curvy
{
    public enum CurvyInterpolation { Linear }
}
