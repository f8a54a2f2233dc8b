/*
 * Describes when a query runs: a schedule type, a time of day, and an optional weekday or month
 * day, with a readable summary.
 */
using System;

namespace Net2Reporter.DAOs
{
	public class Schedule
	{
		public ScheduleType Type { get; set; }
		public TimeSpan Time { get; set; }        // Time for the query to run
		public DayOfWeek? DayOfWeek { get; set; } // For Weekly
		public int? DayOfMonth { get; set; }      // For Monthly

		public override string ToString()
		{
			string type = Type.ToString();
			// The colon must be escaped in TimeSpan custom formats; 9.5 hours prints as 09:30.
			string time = Time.ToString("hh\\:mm");
			string dayOfWeek = DayOfWeek.HasValue ? DayOfWeek.Value.ToString() : "N/A";
			string dayOfMonth = DayOfMonth.HasValue ? DayOfMonth.Value.ToString() : "N/A";
			return $"Type: {type}, Time: {time}, DayOfWeek: {dayOfWeek}, DayOfMonth: {dayOfMonth}";
		}
	}
}
