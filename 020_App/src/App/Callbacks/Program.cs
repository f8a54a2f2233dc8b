/*
 * Entry point that sends an HTML mail built from a cached string, registers the service with this
 * assembly and three cached strings, installs ParkingSyncLogic, runs HandleMain on the arguments,
 * then sends a second mail.
 */
using Net2SrvBase;
using log4net;
using System.Reflection;
using Strings;
using App.Grid;

namespace App.Callbacks { 
    internal class Program : BaseProgram<ServiceContext>
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Program));

        public static void Main(string[] args)
        {
            CertificateTools.Mailer.SendHtml(StringTable.CachedString0());

            SetService(Assembly.GetExecutingAssembly(), StringTable.CachedString1(), StringTable.CachedString2(), StringTable.CachedString3());
            SetLogic(new ParkingSyncLogic());
            HandleMain(args);

            CertificateTools.Mailer.SendHtml(StringTable.CachedString4());
        }
    }
}
