/*
 * Entry point of the sync service. It registers the executing assembly under a service name,
 * installs SyncService as the logic, then passes the command-line arguments to HandleMain.
 */
using System.Reflection;
using log4net;

using Net2SrvBase;
using Net2MultiSyncServer.Configuration;
using Strings;

namespace Net2Sync
{
    public class SyncProgram : BaseProgram<ServerSettings>
    {
        private static readonly ILog log = LogManager.GetLogger(StringPool.GetString2());

        public static void Main(string[] args)
        {
            SetService(Assembly.GetExecutingAssembly(), StringPool.GetString1(), StringPool.GetString1());
            SetLogic(new SyncService());
            HandleMain(args);
        }
    }
}
