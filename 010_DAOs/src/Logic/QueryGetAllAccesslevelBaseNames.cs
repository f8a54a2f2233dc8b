/*
 * Property bag carrying one access level base name, null until assigned.
 */
namespace Net2AzureSyncServer.DAOs
{
	public class QueryGetAllAccessLevelBaseNames
	{
		public string AccessLevelName { get; set; } = null;
	}
}
