namespace ae
{
    internal static class ah
    {
        public static string A() { return "Net2 Counted Access starting"; }
        public static string a() { return "Net2 Counted Access"; }
        public static string B() { return "Net2CountedAccess"; }
        public static string b() { return "Stop"; }
        public static string C() { return "Start"; }
        public static string c() { return "Idle"; }
        public static string D() { return "Exit"; }
        public static string d() { return "Entry"; }
        public static string E() { return "Monitoring ACU {0}"; }
        public static string e() { return "unknown error"; }
        public static string F() { return "Could not monitor ACU {0}: {1}"; }
        public static string f() { return "select UserID, FirstName, MiddleName, Surname, ExpiryDate, ActivateDate, PIN, AccessLevelName, DepartmentID, DepartmentName, Telephone, Extension, Fax, Active, Field1_100, Field2_100, Field3_50, Field4_50, Field5_50, Field6_50, Field7_50, Field8_50, Field9_50, Field10_50, Field11_50, Field12_50, Field13_Memo, Field14_50, AntiPassbackUser, AlarmUser, AccessLevelID from UsersEx where UserID="; }
        public static string G() { return "Could not read the user from Net2: "; }
        public static string g() { return "Could not save user {0}: {1}"; }
        public static string H() { return "select AccessLevelName from AccessLevels where AccessLevelID="; }
        public static string h() { return "Could not read the access level from Net2: "; }
        public static string I() { return "UserDirectory"; }
        public static string i() { return "CustomStart"; }
        public static string J() { return "This application is not yet configured!<br>Please run the Net2 Counted Access manager and save its settings."; }
        public static string j() { return "Application is not yet configured!"; }
        public static string K() { return "Could not connect to the Net2 server!<br>Please check the Net2 connection settings in the Net2 Counted Access manager."; }
        public static string k() { return "Failed to connect to the Net2 server!"; }
        public static string L() { return "Settings:"; }
        public static string l() { return "  Count on exit: {0}"; }
        public static string M() { return "  Counter field: {0}"; }
        public static string m() { return "  Zero access level: {0}"; }
        public static string N() { return "Monitoring the counted door controllers"; }
        public static string n() { return "Counted door controllers monitored"; }
        public static string O() { return "The zero access level does not exist in Net2"; }
        public static string o() { return "CustomStop"; }
        public static string P() { return "Net2 reconnected"; }
        public static string r() { return "Worker started"; }
        public static string S() { return "Work item: {0}"; }
        public static string s() { return "Stop requested"; }
        public static string T() { return "Error {0} while counting: {1}"; }
        public static string t() { return "Worker aborted: {0}"; }
        public static string U() { return "Net2CountedAccess Fatal error"; }
        public static string u() { return "A FATAL exception occurred while counting accesses!\nMessage: "; }
        public static string V() { return "Worker stopped"; }
        public static string v() { return "Timer"; }
        public static string W() { return "Access event without a user"; }
        public static string w() { return "User {0} not found"; }
        public static string X() { return "{0} {1} has no counter: not counted"; }
        public static string x() { return "{0} {1} reached zero: access level set to {2}"; }
        public static string Y() { return "{0} {1}: counter now {2}"; }
        public static string y() { return "(no such field)"; }
        public static string Z() { return "Counter field {0} holds '{1}' for {2}: not a counter"; }
        public static string z() { return "ACU event {0}: type {1}/{2} at ACU {3} reader {4}, user {5}, card {6}"; }
        public static string aA() { return "Not counted: reader {0}, user {1}, count on exit {2}"; }
        public static string aa() { return "CounterLogic"; }
        public static string aB() { return "CounterFieldName"; }
        public static string ab() { return "Field14_50"; }
        public static string aC() { return "ZeroCounterAccessLevelId"; }
        public static string ac() { return "CountOnExit"; }
        public static string aD() { return "CounterDoorController_{0}"; }
        public static string ad() { return ""; }
    }
}
