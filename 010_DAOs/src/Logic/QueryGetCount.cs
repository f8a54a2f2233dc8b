/*
 * Property bag holding a nullable count, null until assigned.
 */
namespace Net2AzureSyncServer.DAOs
{
	public class QueryGetCount
	{
		public int? Cnt { get; set; } = null;
	}
}
