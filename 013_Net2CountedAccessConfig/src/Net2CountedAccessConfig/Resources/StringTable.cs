namespace Resources
{
    internal static class StringTable
    {
        public static string GetString5() { return ""; }
        public static string GetString25() { return "radioButton{0}"; }
        public static string GetString26() { return "Net2CountedAccessMgr.Resources.ImageResources"; }
        public static string GetString27() { return "AppIcon"; }
        public static string GetString28() { return "select AccessLevelName, AccessLevelID from AccessLevels order by AccessLevelName"; }
        public static string GetString29() { return "(no name)"; }
        public static string GetString30() { return "select SerialNumber, PeripheralName, SubAddress from PeripheralNames order by SerialNumber, SubAddress"; }
    }
}
