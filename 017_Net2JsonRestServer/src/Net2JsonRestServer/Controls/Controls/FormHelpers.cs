using System.Windows.Forms;

namespace ConfigForms
{
    // An id and the name shown for it (ACUs, script engines)
    public class AcuInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }

        public int GetID() { return ID; }
        public void SetID(int id) { ID = id; }
        public void SetName(string name) { Name = name; }

        public override string ToString() { return Name; }
    }

    public static class LayoutSuspender
    {
        public static void Suspend(Control control) { control.SuspendLayout(); }
        public static void Resume(Control control) { control.ResumeLayout(true); }
    }

    // Base of the manager's bootstrap (ConfigControllerFactory)
    internal abstract class ConfigControllerFactoryBase
    {
    }
}

namespace Resources
{
    // Designer texts of UserListPanel
    internal static class StringTable
    {
        public static string GetString5() { return "Microsoft Sans Serif"; }
        public static string GetString9() { return "scrollPanel"; }
        public static string GetString39() { return "addtionalLabel"; }
        public static string GetString49() { return ""; }
        public static string GetString103() { return "mainPanel"; }
        public static string GetString104() { return "returnButton"; }
        public static string GetString105() { return "Return"; }
        public static string GetString106() { return "addUserButton"; }
        public static string GetString107() { return "Add new user"; }
        public static string GetString108() { return "addedUserGroupBox"; }
        public static string GetString109() { return "Added users"; }
        public static string GetString110() { return "UsersLayoutPanel"; }
        public static string GetString111() { return "Additional users"; }
        public static string GetString112() { return "UserListPanel"; }
    }
}
