/*
 * Converts one fixed startup time into day and week labels, using StartOfWeek so weeks run Monday
 * through Sunday.
 */
using System;

namespace Analytics.Amplitude.Tools
{
	public class CohortProvider
	{
		private readonly DateTime _applicationStartupDateTime;
		public CohortProvider(DateTime applicationStartupDateTime)
		{
			_applicationStartupDateTime = applicationStartupDateTime;
		}

		public string GetCohortWeek()
		{
			var week = _applicationStartupDateTime.StartOfWeek(DayOfWeek.Monday);
			// The label runs from Monday to six days later, so both ends share the dd.MM.yyyy
			// format.
			return week.ToString("dd.MM.yyyy") + "-" + week.AddDays(6).ToString("dd.MM.yyyy");
		}

		public string GetCohortDay()
		{
			return _applicationStartupDateTime.ToString("dd.MM.yyyy");
		}
	}
}
