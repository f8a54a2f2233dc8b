/*
 * Net2Settings adds nothing to AcuClient.AcuManager and only calls its base constructor.
 */
namespace Net2ReporterMgr.Dialogs {
    public class Net2Settings : AcuClient.AcuManager {

        public Net2Settings() : base() {
        }
    }
}
