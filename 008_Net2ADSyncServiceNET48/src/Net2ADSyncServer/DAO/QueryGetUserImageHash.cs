namespace Net2ADSyncServer.DAO
{
	/// <summary>
	/// Summary description for QueryGetUserImageHash.
	/// </summary>
	public class QueryGetUserImageHash
	{
        /// <summary>
        /// The hash is kept as text and stays null until set.
        /// </summary>
        public string ImageDataHash {get;set;}
        public QueryGetUserImageHash()
        {
        }
    }
}
