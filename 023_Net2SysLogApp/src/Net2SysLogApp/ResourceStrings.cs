namespace at
{
    internal static class ResourceStrings
    {
        public static string A() { return "Net2SysLog main"; }
        public static string a() { return "Net2SysLog"; }
        public static string B() { return "SELECT EventID, EventTime, UserID, FirstName, MiddleName, Surname, SerialNumber, SubAddress, PeripheralName, EventTypeID, EventTypeDescription, EventSubTypeID, EventSubTypeDescription, EventDetails, CardNumber, DeviceDeleted FROM EventsEx WHERE EventTime >= '{0:yyyy-MM-dd HH:mm:ss}' ORDER BY EventID"; }
        public static string b() { return "SELECT EventID, EventTime, UserID, FirstName, MiddleName, Surname, SerialNumber, SubAddress, PeripheralName, EventTypeID, EventTypeDescription, EventSubTypeID, EventSubTypeDescription, EventDetails, CardNumber, DeviceDeleted FROM EventsEx WHERE EventID > {0} ORDER BY EventID"; }
        public static string C() { return "The Net2 events query returned no single table"; }
        public static string c() { return "1753-01-01"; }
        public static string D() { return "yyyy-MM-dd"; }
        public static string d() { return "Custom start begin"; }
        public static string E() { return "The Net2SysLog settings are not valid"; }
        public static string e() { return "Invalid settings"; }
        public static string F() { return "Net2SysLog started"; }
        public static string f() { return "Settings:"; }
        public static string G() { return "  Syslog host: {0}"; }
        public static string g() { return "  Syslog port: {0}"; }
        public static string H() { return "  Protocol: {0}"; }
        public static string I() { return "UDP"; }
        public static string h() { return "TCP"; }
        public static string i() { return "  Application name: {0}"; }
        public static string J() { return "  Structured data: {0}"; }
        public static string K() { return "yes"; }
        public static string j() { return "no"; }
        public static string k() { return "  SD-ID: {0}@{1}"; }
        public static string L() { return "  Cycle time: {0} ms"; }
        public static string l() { return "Forwarding Net2 events"; }
        public static string M() { return "{0}: start failed"; }
        public static string m() { return "The service could not start: "; }
        public static string N() { return "Custom start failed"; }
        public static string n() { return "Custom start end"; }
        public static string O() { return "Custom stop begin"; }
        public static string o() { return "Closing the syslog sender failed: "; }
        public static string P() { return "Custom stop end"; }
        public static string p() { return "Forwarding cycle failed: {0}"; }
        public static string Q() { return "Forwarding Net2 events failed: {0}"; }
        public static string q() { return "sync"; }
        public static string R() { return "{0}: error"; }
        public static string r() { return "{0}@{1}"; }
        public static string S() { return "Syslog forwarder initialised"; }
        public static string s() { return "Net2SysLog.Logic"; }
        public static string T() { return "LastEventID.txt"; }
        public static string t() { return "LastEventID"; }
        public static string U() { return "Last event id read: {0}"; }
        public static string u() { return "Invalid last event id in {0}: {1}"; }
        public static string V() { return "No last event id in {0}"; }
        public static string v() { return "Could not read the last event id from {0}: {1}"; }
        public static string W() { return "events"; }
        public static string w() { return "LastEventID={0}"; }
        public static string X() { return "Saved {0} to {1}"; }
        public static string x() { return "Could not save the last event id"; }
        public static string Y() { return "{0} new Net2 events"; }
        public static string y() { return "Reading the Net2 events failed: {0}"; }
        public static string Z() { return "No new Net2 events"; }
        public static string z() { return "First message of the event: {0}"; }
        public static string aA() { return "Not connected to the Net2 server"; }
        public static string aa() { return "Syslog sender closed"; }
        public static string aB() { return "yyyy-MM-ddTHH:mm:ss.ffffffK"; }
        public static string ab() { return "<"; }
        public static string aC() { return ">"; }
        public static string ac() { return " "; }
        public static string aD() { return "-"; }
        public static string ad() { return " ["; }
        public static string aE() { return "="; }
        public static string ae() { return "\""; }
        public static string aF() { return "\\"; }
        public static string af() { return "\\\\"; }
        public static string aG() { return "\\\""; }
        public static string ag() { return "]"; }
        public static string aH() { return "\\]"; }
        public static string ah() { return "Event not classified, not sent: {0}"; }
        public static string aI() { return "Structured data message for event {0}"; }
        public static string ai() { return "Text message for event {0}"; }
        public static string aJ() { return "=\""; }
        public static string aj() { return "Net2SysLog.Forwarder"; }
        public static string aK() { return "msgSepChar"; }
        public static string ak() { return "syncCycleTime"; }
        public static string aL() { return "syslogUseUDP"; }
        public static string al() { return "useSD"; }
        public static string aM() { return "syslogHost"; }
        public static string am() { return "sdName"; }
        public static string aN() { return "enterpriseNumber"; }
        public static string an() { return "syslogPort"; }
        public static string aO() { return "nonClassEvts"; }
        public static string ao() { return "appName"; }
        public static string aP() { return " "; }
        public static string ap() { return "127.0.0.1"; }
        public static string aQ() { return "net2Event"; }
        public static string aq() { return "Net2SysLog.txt"; }
        public static string aR() { return "File"; }
        public static string ar() { return "Default"; }
    }
}
