using Net2AzureSyncServerMgr.Resources;

namespace AzureSyncGui
{
    public class MainConfigFormProvider : B.BX
    {
        private static Net2AzureSyncServerMgr.Controller.MainAzureSyncConfigFormCtrl CreateController()
        {
            return new Net2AzureSyncServerMgr.Controller.MainAzureSyncConfigFormCtrl();
        }
    }
}
