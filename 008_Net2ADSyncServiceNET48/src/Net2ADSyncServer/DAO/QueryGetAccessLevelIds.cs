/*
 * A plain data holder pairing a nullable access level ID with its name; both stay null until set.
 */
using System;

namespace Net2ADSyncServer.DAO
{
	/// <summary>
	/// Summary description for QueryGetAccessLevelIds.
	/// </summary>
	public class QueryGetAccessLevelIds
	{
        public int? AccessLevelID {get;set;}
        public String AccessLevelName { get; set; }
        public QueryGetAccessLevelIds()
        {
        }
    }
}
