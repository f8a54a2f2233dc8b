using System;
using Net2Base.DAO;
using Net2Base;

namespace Net2ADSyncServer.DAO
{
	/// <summary>
	/// Summary description for QueryGetAccessLevels.
	/// </summary>
	public class QueryGetAccessLevels
	{
        /// <summary>
        /// Holds one column, and an unset name stays null.
        /// </summary>
        public String AccessLevelName {get;set;}
        public QueryGetAccessLevels()
        {
        }

    }
}
