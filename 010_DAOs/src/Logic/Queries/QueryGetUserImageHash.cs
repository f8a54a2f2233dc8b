/*
 * Property bag carrying an image data hash, null until assigned.
 */
using AzureADXS.Logic;
using log4net;

namespace Net2AzureSyncServer.DAOs
{
	public class QueryGetUserImageHash
	{
		public string ImageDataHash { get; set; } = null;
	}
}
