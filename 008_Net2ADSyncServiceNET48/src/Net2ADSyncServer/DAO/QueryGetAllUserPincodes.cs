using System;

namespace Net2ADSyncServer.DAO
{
	/// <summary>
	/// Summary description for QueryGetAllUserPincodes.
	/// </summary>
	public class QueryGetAllUserPincodes
	{
		/// <summary>
		/// The PIN is kept as text, so leading zeros are preserved.
		/// </summary>
		public int? UserId {get;set;}
        public String PIN { get; set; }
        public QueryGetAllUserPincodes()
        {
        }
    }
}
