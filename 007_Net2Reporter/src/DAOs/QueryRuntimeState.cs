/*
 * Pairs a query id with its last run time, null if none.
 */
using System;

namespace Net2Reporter.DAOs
{
	public class QueryRuntimeState
	{
		public string QueryId { get; set; }
		public DateTime? LastRun { get; set; }
	}
}
