/*
 * Derives from ConfigControllerBase and holds a private static method that builds a
 * MainCAConfigFormCtrl.
 */
using C;
using Net2CountedAccessMgr.Controller;

namespace CounterAccess
{
    internal class MainControllerFactory : ConfigControllerBase
    {
        private static MainCAConfigFormCtrl CreateMainController()
        {
            return new MainCAConfigFormCtrl();
        }

        public MainControllerFactory()
        {
        }
    }
}
