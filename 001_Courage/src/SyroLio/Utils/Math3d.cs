using UnityEngine;

public static class Math3d
{
    /// <summary>
    /// Where two lines (point and direction) cross. False, with a zero point, when they are
    /// parallel or do not lie in one plane.
    /// </summary>
    public static bool LineLineIntersection(out Vector3 intersection, Vector3 linePoint1, Vector3 lineVec1, Vector3 linePoint2, Vector3 lineVec2)
    {
        Vector3 lineVec3 = linePoint2 - linePoint1;
        Vector3 cross12 = Vector3.Cross(lineVec1, lineVec2);
        Vector3 cross32 = Vector3.Cross(lineVec3, lineVec2);
        float planarFactor = Vector3.Dot(lineVec3, cross12);

        if (Mathf.Abs(planarFactor) < 0.0001f && cross12.sqrMagnitude > 0.0001f)
        {
            float s = Vector3.Dot(cross32, cross12) / cross12.sqrMagnitude;
            intersection = linePoint1 + lineVec1 * s;
            return true;
        }

        intersection = Vector3.zero;
        return false;
    }
}
