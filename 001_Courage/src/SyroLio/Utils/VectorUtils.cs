/*
 * Small vector helpers: copies with one component replaced, and conversions that drop z or add it.
 */
using UnityEngine;

public static class VectorUtils
{
    /// <summary>
    /// The factor k for which (vector * k).x equals xOffset.
    /// </summary>
    public static float ProjectXOffsetOnVector(float xOffset, Vector3 vector)
    {
        // For example, xOffset 2 and vector.x 4 give 0.5; a zero vector.x gives infinity or NaN
        // under float division.
        return xOffset / vector.x;
    }

    public static Vector3 SetXInVector3(this Vector3 v, float x)
    {
        return new Vector3(x, v.y, v.z);
    }

    public static Vector3 SetYInVector3(this Vector3 v, float y)
    {
        return new Vector3(v.x, y, v.z);
    }

    public static Vector3 SetZInVector3(this Vector3 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }

    public static Vector2 ToVector2(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }

    public static Vector3 ToVector3(this Vector2 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }
}
