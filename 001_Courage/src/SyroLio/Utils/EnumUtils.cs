using System;

namespace SyroLio.Utils
{
    public static class EnumUtils
    {
        /// <summary>
        /// Any value of T with equal chance (UnityEngine.Random).
        /// </summary>
        public static T Random<T>() where T : struct, Enum
        {
            var values = Enum.GetValues(typeof(T));
            return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
        }

        /// <summary>
        /// The value declared after this one; the last wraps round to the first.
        /// </summary>
        public static T Next<T>(this T value) where T : struct, Enum
        {
            var values = (T[])Enum.GetValues(typeof(T));
            var index = Array.IndexOf(values, value) + 1;
            return values[index % values.Length];
        }
    }
}
