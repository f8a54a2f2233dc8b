namespace Net2ADSyncServer.DAO
{
	/// <summary>
	/// Summary description for QueryGetUserImageHashes.
	/// </summary>
	public class QueryGetUserImageHashes
	{
        /// <summary>
        /// Pairs an image hash with a sAMAccountName, and either may be null.
        /// </summary>
        public string ImageDataHash { get; set; }
        public string SamAccountName { get; set; }
        public QueryGetUserImageHashes()
        {
        }
    }
}
