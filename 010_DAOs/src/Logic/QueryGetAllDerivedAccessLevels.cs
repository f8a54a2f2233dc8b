/*
 * Property bag pairing a nullable access level ID with its name.
 */
namespace Net2AzureSyncServer.DAOs
{
	public class QueryGetAllDerivedAccessLevels
	{
		public int? AccessLevelID { get; set; } = null;
		public string AccessLevelName { get; set; } = null;
	}
}
