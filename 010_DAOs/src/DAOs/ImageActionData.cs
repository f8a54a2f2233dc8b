/*
 * Groups a tenant connection, a user and the image action to apply.
 */
using AzureADXS.Logic;
namespace Net2AzureSyncServer.DAOs
{
	public class ImageActionData
	{
		public AzureXS TennantXS { get; set; }
		public Net2UserInfoExAzure User { get; set; }
		public ImageActionType ImageAction { get; set; }
	}
}
