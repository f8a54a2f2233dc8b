namespace Strings
{
    // String table of the service: logger names, SQL over the Net2 views, Net2 column and setting names, log texts
    internal static class StringPool
    {
        private const string UserColumns = "SELECT UserID, FirstName, MiddleName, Surname, ExpiryDate, ActivateDate, PIN, AccessLevelName, DepartmentID, DepartmentName, Telephone, Extension, Fax, Active, Field1_100, Field2_100, Field3_50, Field4_50, Field5_50, Field6_50, Field7_50, Field8_50, Field9_50, Field10_50, Field11_50, Field12_50, Field13_Memo, Field14_50, AntiPassbackUser, AlarmUser, LockdownExempt AS LockDownExempt FROM UsersEx";

        public static string GetString1() { return "Net2MultiSyncServer"; }
        public static string GetString2() { return "SyncProgram"; }
        public static string GetString3() { return "Card {0} exists."; }
        public static string GetString4() { return "Card {0} does not exist."; }
        public static string GetString5() { return "CardLoader"; }
        public static string GetString6() { return "Synchronising card {0} failed, trying again."; }
        public static string GetString7() { return "Failed to "; }
        public static string GetString8() { return " card "; }
        public static string GetString9() { return " of user "; }
        public static string GetString10() { return ": "; }
        public static string GetString11() { return "Card synchronised ({0}): {1} of user {2}."; }
        public static string GetString12() { return "CardSynchroniser"; }
        public static string GetString13() { return "Synchronising user {0} failed, trying again."; }
        public static string GetString14() { return " user "; }
        public static string GetString15() { return "User synchronised ({0}): {1}."; }
        public static string GetString16() { return "UserSynchroniser"; }
        public static string GetString17() { return "Card {0} exists."; }
        public static string GetString18() { return "Card {0} does not exist."; }
        public static string GetString19() { return "CardBatchLoader"; }
        public static string GetString20() { return CertificateTools.ConfigSourceBase.DataFolder; }
        public static string GetString21() { return "Event synchronisation started."; }
        public static string GetString22() { return ".exe"; }
        public static string GetString23() { return ""; }
        public static string GetString24() { return ".vshost"; }
        public static string GetString25() { return "SyncWorker"; }
        public static string GetString26() { return "Service starting."; }
        public static string GetString27() { return "Net2MultiSyncServer: synchronisation not started"; }
        public static string GetString28() { return "Requirements met: connected to Net2 and configured."; }
        public static string GetString29() { return "Net2MultiSyncServer: requirements not met"; }
        public static string GetString30() { return "POST"; }
        public static string GetString31() { return "/api/v1/runnow"; }
        public static string GetString32() { return "Run now could not be queued."; }
        public static string GetString33() { return "SyncService"; }
        public static string GetString34() { return "The service is not configured. Please configure it with the Net2MultiSyncServer manager."; }
        public static string GetString35() { return "There is no connection to the Net2 server."; }
        public static string GetString36() { return "none"; }
        public static string GetString37() { return "add"; }
        public static string GetString38() { return "update"; }
        public static string GetString39() { return "delete"; }
        public static string GetString40() { return "unknown"; }
        public static string GetString41() { return "SELECT EventID, EventSubTypeID, EventDetails FROM EventsEx WHERE EventID > {0} AND EventTypeID = {1} ORDER BY EventID"; }
        public static string GetString42() { return "DepartmentName"; }
        public static string GetString43() { return "Department"; }
        public static string GetString44() { return "ActivateDate"; }
        public static string GetString45() { return "Activation date"; }
        public static string GetString46() { return "ExpiryDate"; }
        public static string GetString47() { return "Expiry date"; }
        public static string GetString48() { return "AlarmUser"; }
        public static string GetString49() { return "Alarm user"; }
        public static string GetString50() { return "AntiPassbackUser"; }
        public static string GetString51() { return "Anti-passback user"; }
        public static string GetString52() { return "Extension"; }
        public static string GetString53() { return "Field13_Memo"; }
        public static string GetString54() { return "Notes"; }
        public static string GetString55() { return "PIN"; }
        public static string GetString56() { return "LockDownExempt"; }
        public static string GetString57() { return "Lockdown exempt"; }
        public static string GetString58() { return "The Net2 field names are not loaded."; }
        public static string GetString59() { return "unknown field"; }
        public static string GetString60() { return "The access levels could not be read."; }
        public static string GetString61() { return "An access level has no id."; }
        public static string GetString62() { return "The departments could not be read."; }
        public static string GetString63() { return "A department has no id."; }
        public static string GetString64() { return "The cards could not be read."; }
        public static string GetString65() { return "A row has no user id."; }
        public static string GetString66() { return "A card has no lost flag."; }
        public static string GetString67() { return "A card has no card type."; }
        public static string GetString68() { return "A card has an unknown card type."; }
        public static string GetString69() { return "Net2Server"; }
        public static string GetString70() { return "AllowDuplicatePins"; }
        public static string GetString71() { return "System"; }
        public static string GetString72() { return "ExtendedUserMode"; }
        public static string GetString73() { return "LockdownEnabled"; }
        public static string GetString74() { return "The user images could not be read."; }
        public static string GetString75() { return "SELECT UserID, ImageData, NULL AS ImageDataHash"; }
        public static string GetString76() { return "FROM UserImages"; }
        public static string GetString77() { return "WHERE UserID > 0"; }
        public static string GetString78() { return "ORDER BY UserID"; }
        public static string GetString79() { return " "; }
        public static string GetString80() { return "Loading users from {0}."; }
        public static string GetString81() { return "User {0} is marked as synchronised but has no id in field '{1}'."; }
        public static string GetString82() { return "User {0} has id {1} in field '{2}'"; }
        public static string GetString83() { return ", the same as user {0} (id {1} in field '{2}')"; }
        public static string GetString84() { return ", on Net2 server "; }
        public static string GetString85() { return "Value '{0}' of user {1} in field '{2}' is replaced by the user id."; }
        public static string GetString86() { return "Value '{0}' of user {1} in field '{2}' is replaced by the sync marker."; }
        public static string GetString87() { return UserColumns; }
        public static string GetString88() { return UserColumns + " WHERE "; }
        public static string GetString89() { return " = '"; }
        public static string GetString90() { return "'"; }
        public static string GetString91() { return "The users could not be read."; }
        public static string GetString92() { return "UserID"; }
        public static string GetString93() { return "FirstName"; }
        public static string GetString94() { return "MiddleName"; }
        public static string GetString95() { return "Surname"; }
        public static string GetString96() { return "AccessLevelName"; }
        public static string GetString97() { return "DepartmentID"; }
        public static string GetString98() { return "Active"; }
        public static string GetString99() { return "Telephone"; }
        public static string GetString100() { return "Fax"; }
        public static string GetString101() { return "Field1_100"; }
        public static string GetString102() { return "Field2_100"; }
        public static string GetString103() { return "Field3_50"; }
        public static string GetString104() { return "Field4_50"; }
        public static string GetString105() { return "Field5_50"; }
        public static string GetString106() { return "Field6_50"; }
        public static string GetString107() { return "Field7_50"; }
        public static string GetString108() { return "Field8_50"; }
        public static string GetString109() { return "Field9_50"; }
        public static string GetString110() { return "Field10_50"; }
        public static string GetString111() { return "Field11_50"; }
        public static string GetString112() { return "Field12_50"; }
        public static string GetString113() { return "Field14_50"; }
        public static string GetString114() { return UserColumns + " WHERE UserID = "; }
        public static string GetString115() { return " AND "; }
        public static string GetString116() { return UserColumns + " WHERE "; }
        public static string GetString117() { return "The user ids could not be read."; }
        public static string GetString119() { return UserColumns; }
        public static string GetString120() { return "Reading the users failed."; }
        public static string GetString121() { return "SELECT UserID FROM UsersEx WHERE UserID = "; }
        public static string GetString122() { return UserColumns; }
        public static string GetString123() { return "UserLoader"; }
        public static string GetString160() { return "EventID"; }
        public static string GetString161() { return "''"; }
        public static string GetString162() { return " WHERE UserName = '"; }
        public static string GetString163() { return "'"; }
        public static string GetString164() { return "RemoveUserAsync"; }
        public static string GetString165() { return "User '"; }
        public static string GetString166() { return "' exists more than once on the master server; the event is skipped."; }
        public static string GetString167() { return "Net2MultiSyncServer: duplicate user"; }
        public static string GetString168() { return "User '"; }
        public static string GetString169() { return "' exists more than once on the master server and is not synchronised."; }
        public static string GetString170() { return "UpdateUserAsync "; }
        public static string GetString171() { return "UpdateUserAsync "; }
        public static string GetString172() { return "A deleted event names a user that still exists on the master server; nothing is deleted."; }
        public static string GetString173() { return "Handling a user event failed: "; }
        public static string GetString174() { return "EventDetails"; }
        public static string GetString175() { return "EventSubTypeID"; }
        public static string GetString176() { return "Event {0} for '{1}' is already pending."; }
        public static string GetString177() { return "{0} user event(s) queued."; }
        public static string GetString178() { return "Reading the Net2 events failed: "; }
        public static string GetString179() { return "Event synchronisation stopping."; }
        public static string GetString180() { return "{0} failed: {1}"; }
        public static string GetString181() { return "Service stopping."; }
    }
}
