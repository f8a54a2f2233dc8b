/*
 * Service entry point: logs startup, registers the executing assembly under a service name,
 * installs an AccessCodeService as the logic, then passes args to HandleMain.
 */
using System.Reflection;

using Net2SrvBase;

namespace App.Visitors
{

    class MainProgram : BaseProgram<VisitorSettings>
    {
        #region MAIN

        static void Main(string[] args)
        {
            m_logger.Debug(Caching.StringTable.Text000());
            SetService(Assembly.GetExecutingAssembly(), Caching.StringTable.Text001(), Caching.StringTable.Text001());
            SetLogic(new AccessCodeService());
            HandleMain(args);
        }

        #endregion
    }


}
