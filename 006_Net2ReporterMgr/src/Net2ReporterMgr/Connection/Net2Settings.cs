namespace Net2ReporterMgr.Dialogs {
    using B;
    public class Net2Settings : BV {

        public Net2Settings() : base() {
        }
    }
}
