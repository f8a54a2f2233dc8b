namespace Net2Reporter.Resources
{
	internal static class StringTable
	{
		public static string GetString0() { return "\n\n========================================****       Program started.         ****========================================\n\n"; }
		public static string GetString1() { return "Net2Reporter"; }
		public static string GetString2() { return "Net2Reporter.Host.ReportProgram"; }
		public static string GetString3() { return ","; }
		public static string GetString4() { return ""; }
		public static string GetString5() { return "\""; }
		public static string GetString6() { return "\r"; }
		public static string GetString7() { return "\n"; }
		public static string GetString8() { return "\"\""; }
		public static string GetString9() { return "Custom start begin"; }
		public static string GetString10() { return "This application is not yet configured!\nPlease use the Manager application to configure this application first.\nThe application couldn't start due to this problem."; }
		public static string GetString11() { return "Application is not yet configured!"; }
		public static string GetString12() { return "Connected to the Net2 server"; }
		public static string GetString13() { return "Could not connect to the Net2 server!"; }
		public static string GetString14() { return "=================================== Settings ==================================="; }
		public static string GetString15() { return "Reporting:"; }
		public static string GetString16() { return "  queries:"; }
		public static string GetString17() { return "Mail:"; }
		public static string GetString18() { return "  enabled: {0}"; }
		public static string GetString19() { return "================================================================================"; }
		public static string GetString20() { return "Custom start end"; }
		public static string GetString21() { return "Custom stop begin"; }
		public static string GetString22() { return "Custom stop end"; }
		public static string GetString23() { return "Running the test query"; }
		public static string GetString24() { return "select"; }
		public static string GetString25() { return " into "; }
		public static string GetString26() { return "The test query must be a plain SELECT query"; }
		public static string GetString27() { return "Test query succeeded"; }
		public static string GetString28() { return "Test query failed"; }
		public static string GetString29() { return "Net2 server reconnected"; }
		public static string GetString30() { return "Net2 server disconnected"; }
		public static string GetString31() { return "Net2Reporter.Host.ReportLogic"; }
		public static string GetString32() { return "appName"; }
		public static string GetString33() { return "mail_receivers"; }
		public static string GetString34() { return "testQuery"; }
		public static string GetString35() { return "SELECT top(1) * FROM UsersEx;"; }
		public static string GetString36() { return "query_config_path"; }
		public static string GetString37() { return "query_runtime_state_path"; }
		public static string GetString38() { return "queries.json"; }
		public static string GetString39() { return "queries_state.json"; }
	}
}
