/*
 * Finds the latest given weekday on or before a date, at midnight.
 */
using System;

namespace Analytics.Amplitude.Tools
{
	public static class DateTimeExtensions
	{
		public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)
		{
			int diff = dt.DayOfWeek - startOfWeek;
			if (diff < 0)
			{
				// Sunday (0) minus Monday (1) is -1, which becomes 6, so Sunday steps back six
				// days.
				diff += 7;
			}

			return dt.AddDays(-1 * diff).Date;
		}
	}
}
