/*
 * Formats 24-hour time; FFF drops trailing zeros, so .120 seconds prints as 14:05:09.12.
 */
using System;

namespace SyroLio
{
    public static class DateUtils
    {
        public static string ToHHmmssFFF(DateTime dateTime)
        {
            return dateTime.ToString("HH:mm:ss.FFF");
        }
    }
}
