/*
 * Turns a QueryDefinition into final SQL and runs it through a QueryGateway. Execute fills the
 * {BeginDate} and {EndDate} placeholders from the query's Period, cleans the text with
 * StringUtils.CleanQuery, and rejects anything that does not start with select or that
 * HasFurtherStatement flags, before running it. PrepareValidationQuery applies the same cleaning
 * and checks to raw text with a fixed seven-day range, without running it.
 */
using log4net;
using Net2Reporter.Host;
using Net2Reporter.DAOs;
using System;
using System.Data;

namespace Net2Reporter.Logic
{
	public class QueryExecutor
	{
		private readonly QueryGateway _net2Rep;
		private readonly ILog _logger;

		public QueryExecutor(QueryGateway net2Rep, ILog logger = null)
		{
			_net2Rep = net2Rep;
			_logger = logger;
		}

		// Execute a SELECT query and return the result as DataSet
		public DataSet Execute(QueryDefinition query)
		{
			if (query == null) { throw new ArgumentNullException("query"); }

			// Placeholders are filled before cleaning, so the checks see the exact text that will
			// be sent.
			string finalQuery = FillPlaceholders(query);
			finalQuery = StringUtils.CleanQuery(finalQuery);
			// CleanQuery has already removed comments, so a query opening with a comment still
			// passes when a select follows it.
			if (!finalQuery.TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase)) { throw new Exception("Query must start with SELECT"); }
			if (StringUtils.HasFurtherStatement(finalQuery)) { throw new Exception("Query must be a plain SELECT query"); }

			DataSet ds = _net2Rep.RunQuery(finalQuery);
			// The logged row count comes from the first result table only.
			_logger?.Info($"Query {query.Id} executed, {ds.Tables[0].Rows.Count} rows returned");
			return ds;
		}

		private string FillPlaceholders(QueryDefinition query)
		{
			string sql = query.QueryText;

			// Check quicker if no placeholders
			if (!sql.Contains("{BeginDate}") && !sql.Contains("{EndDate}"))
				return sql;

			DateTime beginDate;
			DateTime endDate;

			// With no Period, the text is returned with its placeholders left in place.
			if (query.Period != null)
			{
				switch (query.Period)
				{
					case DAOs.Period.Yesterday:
						beginDate = DateTime.Today.AddDays(-1);
						// If today is Wednesday, begin is Tuesday 00:00:00 and end is the last
						// tick of Tuesday, which formats as 23:59:59.
						endDate = DateTime.Today.AddTicks(-1);
						break;

					case DAOs.Period.LastWeek:
						var lastWeek = GetLastWeekRange(); 
						beginDate = lastWeek.Start;
						endDate = lastWeek.End;
						break;
					
					case DAOs.Period.LastMonth:
						// The first day of the current month; during March, begin becomes 1
						// February 00:00:00 and end the last tick of February.
						DateTime lastMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
						beginDate = lastMonth.AddMonths(-1);
						endDate = lastMonth.AddTicks(-1);
						break;

					case DAOs.Period.MatchingSchedule:
						var scheduleRange = GetScheduleRange(query);
						beginDate = scheduleRange.Start;
						endDate = scheduleRange.End;
						break;

					default:
						// Any other Period value returns the text with placeholders untouched.
						return sql;
				}

				// Format for SQL (you can adjust formatting for your SQL Server)
				string beginStr = $"'{beginDate:yyyy-MM-dd HH:mm:ss}'";
				// Both values are wrapped in single quotes and lose their fractional seconds, so
				// an end set one tick before midnight prints as 23:59:59.
				string endStr = $"'{endDate:yyyy-MM-dd HH:mm:ss}'";

				// Replace placeholders
				sql = sql.Replace("{BeginDate}", beginStr)
						 .Replace("{EndDate}", endStr);
			}

			return sql;
		}

		//Helper for LastWeek
		private (DateTime Start, DateTime End) GetLastWeekRange()
		{
			DateTime today = DateTime.Today;

			// Maps the day to days since Monday: Sunday (0) gives 6, Monday (1) gives 0, Wednesday
			// (3) gives 2.
			int daysSinceMonday = ((int)today.DayOfWeek + 6) % 7;

			DateTime startOfThisWeek = today.AddDays(-daysSinceMonday);
			DateTime lastWeekEnd = startOfThisWeek.AddTicks(-1);
			// On a Wednesday this yields Monday 00:00:00 to Sunday 23:59:59 of the week before.
			DateTime lastWeekStart = startOfThisWeek.AddDays(-7);

			return (lastWeekStart, lastWeekEnd);
		}

		//Helper for MatchingSchedule
		private (DateTime Start, DateTime End) GetScheduleRange(QueryDefinition query)
		{
			// Unlike the other periods, these are rolling windows ending at the current moment,
			// not calendar-aligned ranges; query.Schedule must be set.
			DateTime now = DateTime.Now;

			switch (query.Schedule.Type)
			{
				case DAOs.ScheduleType.Daily:
					return (now.AddHours(-24), now);

				case DAOs.ScheduleType.Weekly:
					return (now.AddDays(-7), now);

				case DAOs.ScheduleType.Monthly:
					return (now.AddMonths(-1), now);

				default:
					throw new InvalidOperationException(
						$"Unsupported ScheduleType: {query.Schedule.Type}");
			}
		}

		/// <summary>
		/// Placeholders are replaced only when both are present; text with just one keeps it and is
		/// checked as is.
		/// </summary>
		public static string PrepareValidationQuery(string query)
		{
			if (query == null)
				throw new ArgumentNullException("query");

			string queryText = query;

			// Replace placeholders minimal (validation only)
			if (query.Contains("{BeginDate}") && query.Contains("{EndDate}"))
			{
				DateTime beginDate = DateTime.Now.AddDays(-7);
				DateTime endDate = DateTime.Now;

				string beginStr = $"'{beginDate:yyyy-MM-dd HH:mm:ss}'";
				string endStr = $"'{endDate:yyyy-MM-dd HH:mm:ss}'";
				queryText = query.Replace("{BeginDate}", beginStr)
						 .Replace("{EndDate}", endStr);
			}
			string finalQuery = StringUtils.CleanQuery(queryText);
			if (!finalQuery.TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase))
				throw new Exception("Query must start with SELECT");
			if (StringUtils.HasFurtherStatement(finalQuery))
				throw new Exception("Query must be a plain SELECT query");

			return finalQuery;
		}
	}
}
