using System;

namespace Net2ADSyncServer.DAO
{
	public class QueryGetNet2ADTimeZones
	{
		public int? TimezoneID { get; set; }
		public String Name { get; set; }
		public DateTime? StartTime { get; set; }
		public DateTime? EndTime { get; set; }
		public int? Day { get; set; }
	}
}
