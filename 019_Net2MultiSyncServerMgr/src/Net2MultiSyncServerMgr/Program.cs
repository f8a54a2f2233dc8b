using System;
using System.Windows.Forms;
using Net2MultiSyncServerMgr.Controller;

namespace Net2MultiSyncServerMgr
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainMultiSyncConfigFormCtrl().CreateForm());
        }
    }
}
