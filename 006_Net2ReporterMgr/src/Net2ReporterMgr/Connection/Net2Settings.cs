namespace Net2ReporterMgr.Dialogs {
    using BV = AcuClient.AcuManager;
    public class Net2Settings : BV {

        public Net2Settings() : base() {
        }
    }
}
