/*
 * A plain data holder linking a nullable user ID to a vehicle index string; both stay null until
 * set.
 */
using System;

namespace Net2ADSyncServer.DAO
{
	/// <summary>
	/// Summary description for QueryProvideUserLicensePlates.
	/// </summary>
	public class QueryProvideUserLicensePlates
	{
        
        public int? UserID {get;set;}
        public String VehicleIndex { get; set; }
        
        public QueryProvideUserLicensePlates()
        {
        }
    }
}
