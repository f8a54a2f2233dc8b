namespace Net2ReporterMgr {
    using System;
    using System.Windows.Forms;
    using Net2ReporterMgr.Controller;

    static class Program {
        [STAThread]
        static void Main() {
            Application.Run(new MainNet2ReporterSettingsController().CreateForm());
        }
    }
}
