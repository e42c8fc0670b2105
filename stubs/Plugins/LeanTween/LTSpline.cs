// Stands in for LeanTween: a Catmull-Rom spline whose first and last points are control points.
using UnityEngine;

public class LTSpline
{
    readonly Vector3[] pts;

    public LTSpline(params Vector3[] pts)
    {
        this.pts = (Vector3[])pts.Clone();
    }

    // The point at ratio 0..1 along the sections between pts[1] and pts[pts.Length - 2].
    public Vector3 point(float ratio)
    {
        int sections = pts.Length - 3;
        float t = Mathf.Clamp01(ratio);
        int current = Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1);
        float u = t * sections - current;
        Vector3 a = pts[current];
        Vector3 b = pts[current + 1];
        Vector3 c = pts[current + 2];
        Vector3 d = pts[current + 3];
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
            + (2f * a - 5f * b + 4f * c - d) * (u * u)
            + (-a + c) * u
            + 2f * b);
    }
}
