namespace App.Localization
{
    // Texts of the Net2 Parking manager's controls: names, captions, formats
    internal static class StringTable
    {
        public static string GetString18() { return "Arial"; }
        public static string GetString19() { return "mainPanel"; }
        public static string GetString20() { return "gbControllers"; }
        public static string GetString49() { return "lblHdr"; }
        public static string GetString65() { return ""; }
        public static string GetString66() { return "pnlMain"; }
        public static string GetString73() { return "pnl_DisplayControllers"; }
        public static string GetString78() { return "Reader"; }
        public static string GetString79() { return "chkUseNet2Entry"; }
        public static string GetString80() { return "Use Net2 Entry"; }
        public static string GetString81() { return "grpNet2Entry"; }
        public static string GetString82() { return "Net2 Entry settings"; }
        public static string GetString83() { return "lblMapping"; }
        public static string GetString84() { return "Mapping"; }
        public static string GetString85() { return "dgvMapping"; }
        public static string GetString86() { return "Address"; }
        public static string GetString87() { return "0"; }
        public static string GetString88() { return "nudSimulatedController"; }
        public static string GetString89() { return "lblSimulatedController"; }
        public static string GetString90() { return "Simulated controller"; }
        public static string GetString91() { return "Net2 Entry"; }
        public static string GetString92() { return "cmsRow"; }
        public static string GetString93() { return "tsmiDeleteRow"; }
        public static string GetString94() { return "Delete row"; }
        public static string GetString95() { return "EntryMappingPanel"; }
        public static string GetString96() { return "ctl{0}"; }
        public static string GetString97() { return ": "; }
        public static string GetString98() { return "lblNoIoModules"; }
        public static string GetString99() { return "No IO modules"; }
        public static string GetString100() { return "Departments and IO boards"; }
        public static string GetString101() { return "ControllerPanel"; }
        public static string GetString102() { return "No IO modules"; }
        public static string GetString103() { return "Detection loops"; }
        public static string GetString104() { return "DoorPanel"; }
    }
}
