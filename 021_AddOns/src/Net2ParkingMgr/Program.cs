using System;
using System.Windows.Forms;
using Net2ParkingMgr.Controller;

namespace Net2ParkingMgr
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainParkingConfigFormCtrl().CreateForm());
        }
    }
}
