/*
 * Immutable pairing of a directory group with an access level name and the index of its tenant.
 */
using AzureADXS.AzureDAOs;

namespace Net2AzureSyncServer.DAOs
{
	internal class AzureGroupNet2AL
	{
		public AzureGroup MatchingAzureGroup { get; }
		public string MatchingAccessLevelName { get; }
		public int TenantIndex { get; }

		public AzureGroupNet2AL(AzureGroup az, string alName, int tenantId)
		{
			MatchingAccessLevelName = alName;
			MatchingAzureGroup = az;
			TenantIndex = tenantId;
		}
	}
}
