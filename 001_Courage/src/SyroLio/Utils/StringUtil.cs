/*
 * Splits on a whole-string separator and keeps empty entries: "a,,b" split on "," gives three
 * parts.
 */
using System;

namespace SyroLio
{
    public static class StringUtil
    {
        public static string[] Split(string s, string separator)
        {
            return s.Split(new[] { separator }, StringSplitOptions.None);
        }
    }
}
