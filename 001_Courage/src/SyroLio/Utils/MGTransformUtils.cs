/*
 * Vector3 is a struct returned by value, so each setter copies position, changes one axis and
 * assigns the whole vector back; writing t.position.x = x would not compile.
 */
using UnityEngine;

/// <summary>
/// Sets one coordinate of a transform's world position.
/// </summary>
public static class MGTransformUtils
{
    public static void SetPosX(this Transform t, float x)
    {
        var position = t.position;
        position.x = x;
        t.position = position;
    }

    public static void SetPosY(this Transform t, float y)
    {
        var position = t.position;
        position.y = y;
        t.position = position;
    }

    public static void SetPosZ(this Transform t, float z)
    {
        var position = t.position;
        position.z = z;
        t.position = position;
    }
}
