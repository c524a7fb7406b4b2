public static class MathUtil
{
    /// <summary>
    /// True or false with equal chance (UnityEngine.Random).
    /// </summary>
    public static bool randomBool
    {
        get { return UnityEngine.Random.Range(0, 2) == 0; }
    }
}
