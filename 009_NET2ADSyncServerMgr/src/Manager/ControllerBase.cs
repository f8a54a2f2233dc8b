using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace B
{
    /// <summary>
    /// Launcher of the manager: runs the main form of the controller that the launcher's CreateController() makes.
    /// </summary>
    public abstract class ControllerBase
    {
        [STAThread]
        private static void Main()
        {
            Type launcher = typeof(ControllerBase).Assembly.GetTypes().First(t => t.IsSubclassOf(typeof(ControllerBase)));
            object controller = launcher.GetMethod("CreateController", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Application.Run((Form)controller.GetType().GetMethod("CreateForm").Invoke(controller, null));
        }
    }
}
