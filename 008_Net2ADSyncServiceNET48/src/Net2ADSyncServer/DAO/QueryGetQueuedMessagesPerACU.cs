namespace Net2ADSyncServer.DAO
{
	/// <summary>
	/// Summary description for QueryGetQueuedMessagesPerACU.
	/// </summary>
	public class QueryGetQueuedMessagesPerACU
	{
		/// <summary>
		/// Both are nullable, so a missing address or count reads as null.
		/// </summary>
		public int? Address {get;set;}
        public int? NumMessages { get; set; }
        public QueryGetQueuedMessagesPerACU()
        {
        }
	}
}
