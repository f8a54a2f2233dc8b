/*
 * Entry point that reads two extension values from the command line, registers the service under
 * names built from them, installs the sync logic and passes the remaining arguments to the base
 * handling.
 */
using System.Reflection;
using log4net;
using Net2SrvBase;
using Strings;

namespace AccessService
{
    public class ServiceProgram : BaseProgram<SyncSettings>
    {
        private static readonly ILog log = LogManager.GetLogger(StringTable.GetString3());

        public static void Main(string[] args)
        {
            string azure = GetExtensionArgument(StringTable.GetString0(), args);
            string exp = GetExtensionArgument(StringTable.GetString1(), args);
            // Both lookups must run before this line, because args is replaced with the result of
            // this call.
            args = RemoveHandledArguments(args);
            ServiceConfig.AzureLicenceNumber = azure;
            SetService(Assembly.GetExecutingAssembly(), StringTable.GetString2() + azure, StringTable.GetString2() + exp);
            SetLogic(new AzureSyncLogic());
            HandleMain(args);
            return;
        }
    }
}
