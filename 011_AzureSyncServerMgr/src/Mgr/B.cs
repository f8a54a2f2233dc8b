using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Net2AzureSyncServerMgr.Controller;

namespace B
{
    // Base of the manager's main-form host (MainConfigFormProvider): Main runs the main form of the controller the host creates
    public abstract class BX
    {
        [STAThread]
        private static void Main()
        {
            Type host = typeof(BX).Assembly.GetTypes().First(t => t.IsSubclassOf(typeof(BX)));
            MainAzureSyncConfigFormCtrl controller = (MainAzureSyncConfigFormCtrl)host.GetMethod("CreateController", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Application.Run(controller.CreateForm());
        }
    }

    // Third type argument of the main controller
    public class ConfigContext
    {
    }

    // Shown while the tenant pages are built
    public class ProgressDialog : Form
    {
        public ProgressDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 60);
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(20, 20), Size = new Size(260, 20) });
        }
    }
}
