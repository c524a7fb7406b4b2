/*
 * Week-boundary helpers for a chosen first day of the week.
 */
using System;

namespace SyroLio.Extentions
{
public static class DateTimeExtensions
{
	public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek) {
		// For example, a Wednesday with a Monday start gives 3 - 1 = 2, so it goes back two days;
		// a Sunday gives 0 - 1 = -1, plus 7 = 6.
		int diff = dt.DayOfWeek - startOfWeek;
		if (diff < 0)
			diff += 7;

		return dt.AddDays(-1 * diff).Date;
	}

	public static DateTime EndOfWeek(this DateTime dt, DayOfWeek startOfWeek) {
		// The result is the next week's start at midnight, one moment past this week.
		return dt.StartOfWeek(startOfWeek).AddDays(7);
	}
}
}
