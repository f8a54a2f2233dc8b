namespace Config
{
	// Texts of the service: log texts, SQL, the route of each API call, the WebSocket path
	internal static class StringTable
	{
		public static string Text0() { return "\n\n==================== Net2JsonRestServer: program started ====================\n"; }
		public static string Text1() { return "Net2JsonRestServer"; }
		public static string Text2() { return "Subscribing to the events of ACU {0}"; }
		public static string Text3() { return "unknown reason"; }
		public static string Text4() { return "Could not subscribe to the events of ACU {0}: {1}"; }
		public static string Text5() { return "Unsubscribing from the events of ACU {0}"; }
		public static string Text6() { return "Could not unsubscribe from the events of ACU {0}: {1}"; }
		public static string Text7() { return "Connection to the Net2 server lost"; }
		public static string Text8() { return "Subscribing to the ACU events again"; }
		public static string Text9() { return "no attempt made"; }
		public static string Text10() { return "Subscribed to the ACU events again"; }
		public static string Text11() { return "Giving up subscribing to the ACU events: "; }
		public static string Text12() { return "ACU event: time {0}, event id {1}, type {2}, sub type {3}, address {4}, sub address {5}, user {6}, card {7}"; }
		public static string Text13() { return "Handling an ACU event failed: "; }
		public static string Text14() { return "AcuSubscriber"; }
		public static string Text15() { return "SELECT ImageData FROM UserImages WHERE UserID={0}"; }
		public static string Text16() { return "Reading the user picture failed"; }
		public static string Text17() { return " "; }
		public static string Text18() { return "Starting the script engine: '"; }
		public static string Text19() { return "'"; }
		public static string Text20() { return "Script engine exited"; }
		public static string Text21() { return "Stopping the script engine"; }
		public static string Text22() { return "--version"; }
		public static string Text23() { return "node"; }
		public static string Text24() { return "python"; }
		public static string Text25() { return "Unknown script engine {0}"; }
		public static string Text26() { return "ExternalProcess"; }
		public static string Text27() { return "Session {0} created"; }
		public static string Text28() { return "Sending to session {0} failed: {1}"; }
		public static string Text29() { return "Session {0} opened"; }
		public static string Text30() { return "Session {0} closed"; }
		public static string Text31() { return "ClientSession"; }
		public static string Text32() { return "Custom start begin"; }
		public static string Text33() { return "This application is not yet configured!\nPlease use the Manager application to configure this application first.\nThe application couldn't start due to this problem."; }
		public static string Text34() { return "Application is not yet configured!"; }
		public static string Text35() { return "Setup Net2JsonRestServer"; }
		public static string Text36() { return "=================================== Settings ==================================="; }
		public static string Text37() { return "Licence as stated by user: '{0}'."; }
		public static string Text38() { return "all interfaces"; }
		public static string Text39() { return "local interface only"; }
		public static string Text40() { return "Web server: {0} on {1}, port {2}"; }
		public static string Text41() { return "  main user: {0}"; }
		public static string Text42() { return "  additional users:"; }
		public static string Text43() { return "  - {0}"; }
		public static string Text44() { return "  certificate: {0}"; }
		public static string Text45() { return "Monitored ACUs: "; }
		public static string Text46() { return ", "; }
		public static string Text47() { return "Script engine: "; }
		public static string Text48() { return "  custom engine: "; }
		public static string Text49() { return "  engine arguments: "; }
		public static string Text50() { return "  script file: "; }
		public static string Text51() { return "  script arguments: "; }
		public static string Text52() { return "  working directory: (default)"; }
		public static string Text53() { return "Script working directory '"; }
		public static string Text54() { return "' not found"; }
		public static string Text55() { return "  working directory: "; }
		public static string Text56() { return "Script file '"; }
		public static string Text57() { return "Script engine: none"; }
		public static string Text58() { return "Blocked calls: {0}"; }
		public static string Text59() { return "Blocked calls: none"; }
		public static string Text60() { return "================================================================================"; }
		public static string Text61() { return "Could not connect to the Net2 server!\nThe application couldn't start due to this error."; }
		public static string Text62() { return "Failed to connect to the Net2 server!"; }
		public static string Text63() { return "Net2JsonRestServer Fatal error"; }
		public static string Text64() { return "A FATAL exception occurred on application startup!\nMessage: "; }
		public static string Text65() { return "Custom start end"; }
		public static string Text66() { return "Custom stop begin"; }
		public static string Text67() { return "Stopping the web server"; }
		public static string Text68() { return "Error in custom stop: "; }
		public static string Text69() { return "Custom stop end"; }
		public static string Text70() { return "Event thread started"; }
		public static string Text71() { return "Handling an event failed: {0}"; }
		public static string Text72() { return "Net2JsonRestServer event error"; }
		public static string Text73() { return "Handling an ACU event failed: "; }
		public static string Text74() { return "Event thread failed: "; }
		public static string Text75() { return "Net2JsonRestServer event thread error"; }
		public static string Text76() { return "Event thread exited"; }
		public static string Text77() { return "MainLogic"; }
		public static string Text78() { return "Net2JsonRestServer"; }
		public static string Text79() { return "HttpHost should be instantiated only once!!"; }
		public static string Text80() { return "0.0.0.0"; }
		public static string Text81() { return "Logon to "; }
		public static string Text82() { return "/events"; }
		public static string Text83() { return "Adding session {0}"; }
		public static string Text84() { return "Removing session {0}"; }
		public static string Text85() { return "--"; }
		public static string Text86() { return "application/json; charset=UTF-8"; }
		public static string Text87() { return "GET"; }
		public static string Text88() { return "Error processing request: "; }
		public static string Text89() { return "--DONE (response code {0})"; }
		public static string Text90() { return "/"; }
		public static string Text91() { return "index.html"; }
		public static string Text92() { return "Not Found"; }
		public static string Text93() { return "Blocked call: {0}"; }
		public static string Text94() { return "/activateIOBoardRelay"; }
		public static string Text95() { return "/addAccessLevel"; }
		public static string Text96() { return "/addEventRecord"; }
		public static string Text97() { return "/deleteUser"; }
		public static string Text98() { return "/updateTimezone"; }
		public static string Text99() { return "/addCard"; }
		public static string Text100() { return "/queryDb"; }
		public static string Text101() { return "/addDepartment"; }
		public static string Text102() { return "/controlDoorEx"; }
		public static string Text103() { return "/addNewUser"; }
		public static string Text104() { return "/deleteCard"; }
		public static string Text105() { return "/updateCard"; }
		public static string Text106() { return "/addTimezone"; }
		public static string Text107() { return "/getAdvancedPermissions"; }
		public static string Text108() { return "/deleteAccessLevel"; }
		public static string Text109() { return "/updateAccessLevel"; }
		public static string Text110() { return "/getUserRecord"; }
		public static string Text111() { return "/deleteApplicationSetting"; }
		public static string Text112() { return "/deleteDepartment"; }
		public static string Text113() { return "/getVersion"; }
		public static string Text114() { return "/isLoggedIn"; }
		public static string Text115() { return "/lastError"; }
		public static string Text116() { return "/updateDepartment"; }
		public static string Text117() { return "/updateUserRecord"; }
		public static string Text118() { return "/validateOperator"; }
		public static string Text119() { return "/getApplicationSetting"; }
		public static string Text120() { return "/setApplicationSetting"; }
		public static string Text121() { return "/getDoorNames"; }
		public static string Text122() { return "/getUserCards"; }
		public static string Text123() { return "/getUserPicture"; }
		public static string Text124() { return "/purgeUser"; }
		public static string Text125() { return "/sendEmail"; }
		public static string Text126() { return "/revokeTemporaryAccess"; }
		public static string Text127() { return "/setUserTemporaryAccess"; }
		public static string Text128() { return "/userExists"; }
		public static string Text129() { return "/getUsers"; }
		public static string Text130() { return "HttpHost"; }
		public static string Text131() { return "Credentials asked for user '{0}'"; }
		public static string Text132() { return "Static files ZIP '{0}' not found"; }
		public static string Text133() { return "Reading the static files ZIP failed: {0}"; }
		public static string Text134() { return "{0} static file(s) in the ZIP"; }
		public static string Text135() { return "Reading from '{0}' failed"; }
		public static string Text136() { return "*"; }
		public static string Text137() { return "  {0}"; }
		public static string Text138() { return "ZipResourceStore"; }
	}
}
