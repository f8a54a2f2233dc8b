/*
 * Service entry point: logs, registers the service from this assembly, installs SyslogLogic and
 * only then lets HandleMain act on the command-line arguments.
 */
namespace Net2SyslogBridge
{
    using at;
    using Net2SrvBase;
    using System.Reflection;

    internal class SyslogProgram : BaseProgram<SyslogSettings>
    {
        private static void Main(string[] args)
        {
            m_logger.Debug(ResourceStrings.A());
            SetService(Assembly.GetExecutingAssembly(), ResourceStrings.a(), ResourceStrings.a());
            SetLogic(new SyslogLogic());
            HandleMain(args);
        }
    }
}
