/*
 * Defines a launcher deriving from B.ControllerBase, with a factory for the main configuration
 * form controller.
 */
namespace ADSync.Config
{
    public class ConfigFormLauncher : B.ControllerBase
    {
        /// <summary>
        /// Each call returns a new controller; none is cached or shared.
        /// </summary>
        private static Net2ADSyncServerMgr.Controller.MainADSyncConfigFormCtrl CreateController()
        {
            return new Net2ADSyncServerMgr.Controller.MainADSyncConfigFormCtrl();
        }

        public ConfigFormLauncher()
        {
        }
    }
}
