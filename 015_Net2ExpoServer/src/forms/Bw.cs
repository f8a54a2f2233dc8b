using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace B
{
    /// <summary>
    /// Launcher of the manager: runs the main form of the controller that the host's CreateController() makes.
    /// </summary>
    internal abstract class Bw
    {
        [STAThread]
        private static void Main()
        {
            Type host = typeof(Bw).Assembly.GetTypes().First(t => t.IsSubclassOf(typeof(Bw)));
            object controller = host.GetMethod("CreateController", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Application.Run((Form)controller.GetType().GetMethod("CreateForm").Invoke(controller, null));
        }
    }
}
