using System;
using System.Windows.Forms;
using Net2CountedAccessMgr.Controller;

namespace Net2CountedAccessMgr
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainCAConfigFormCtrl().CreateForm());
        }
    }
}
