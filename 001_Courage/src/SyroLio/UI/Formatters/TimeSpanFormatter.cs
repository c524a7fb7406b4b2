/*
 * Text helpers for dates and durations.
 */
using System;

namespace SyroLio.UI.Formatters
{
    public static class TimeSpanFormatter
    {
        /// <summary>
        /// Counts calendar months and ignores days; the order of the arguments doesn't matter: Jan
        /// 31 2020 and Feb 1 2021 give |(1 - 2) + 12 * (2020 - 2021)| = 13.
        /// </summary>
        public static int MonthDifference(this DateTime lValue, DateTime rValue)
        {
            return Math.Abs((lValue.Month - rValue.Month) + 12 * (lValue.Year - rValue.Year));
        }

        /// <summary>
        /// Two days and 3:04:05 give "2 DAYS 03:04:05", one day drops the S, and spans under a day
        /// give "03:04:05".
        /// </summary>
        public static string Format(TimeSpan timeSpan)
        {
            if (timeSpan.Days > 0)
            {
                return string.Format("{0:D1} DAY{4} {1:D2}:{2:D2}:{3:D2}", timeSpan.Days, timeSpan.Hours,
                    timeSpan.Minutes, timeSpan.Seconds, timeSpan.Days <= 1 ? string.Empty : "S");
            }

            return string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }
    }
}
