namespace Net2ADSyncServer.DAO
{
	/// <summary>
	/// Summary description for QueryGetCount.
	/// </summary>
	public class QueryGetCount
	{
        /// <summary>
        /// Stays null, not zero, when no count has been set.
        /// </summary>
        public int? Cnt {get;set;}
        public QueryGetCount()
        {
        }
    }
}
