using System;
using System.Windows.Forms;
using Net2JsonRestServerMgr.Controller;

namespace Net2JsonRestServerMgr
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainJsonRestConfigFormCtrl().CreateForm());
        }
    }
}
