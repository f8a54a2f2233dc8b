/*
 * Pairs an application ID with its name; Clone returns a new instance holding the same two string
 * values.
 */
namespace Net2AzureSyncServerMgr.DAOs
{
    public class _ApplicationNameAndId 
    {
        public string ApplicationId { get; set; }
        public string ApplicationName { get; set; }

        public _ApplicationNameAndId Clone()
        {
            return new _ApplicationNameAndId { ApplicationId = ApplicationId, ApplicationName = ApplicationName };
        }
    }
}
