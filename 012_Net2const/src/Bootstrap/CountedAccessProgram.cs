/*
 * Entry point: registers the service for this assembly, installs a CounterLogic instance, then
 * passes the command-line arguments to HandleMain.
 */
using Net2SrvBase;
using CounterAccess;

namespace Bootstrap
{
    class CountedAccessProgram : BaseProgram<CounterSettings>
    {
        private static void Main(string[] args)
        {
            m_logger.Debug(ae.ah.A());
            SetService(System.Reflection.Assembly.GetExecutingAssembly(), ae.ah.a(), ae.ah.B());
            SetLogic(new CounterLogic());
            HandleMain(args);
        }
    }
}
