namespace Strings
{
    // Texts, SQL and names of the Azure sync service
    internal static class StringTable
    {
        public static string GetString0() { return "mutex"; }
        public static string GetString1() { return "oppositeMutex"; }
        public static string GetString2() { return "Net2AzureSyncServer"; }
        public static string GetString3() { return "AccessService.ServiceProgram"; }
        public static string GetString4() { return "Could not revoke the temporary access of user {0}: '{1}'."; }
        public static string GetString5() { return ""; }
        public static string GetString6() { return " "; }
        public static string GetString7() { return "-"; }
        public static string GetString8() { return "SELECT UserID, FirstName, MiddleName, Surname, PIN FROM UsersEx WHERE PIN IS NOT NULL AND PIN <> ''"; }
        public static string GetString9() { return "Could not read the users' PINs: "; }
        public static string GetString10() { return "SELECT UserID FROM UsersEx"; }
        public static string GetString11() { return "Could not read the user ids: '"; }
        public static string GetString12() { return "'."; }
        public static string GetString13() { return "The text '"; }
        public static string GetString14() { return "' is longer than 50 characters and is cut to '"; }
        public static string GetString15() { return "'"; }
        public static string GetString16() { return "A quote in a name is replaced by '`': "; }
        public static string GetString17() { return "Could not add the department '"; }
        public static string GetString18() { return "': '"; }
        public static string GetString19() { return "Could not read the id of the new department '"; }
        public static string GetString20() { return "Department '{0}' not found, it is added"; }
        public static string GetString21() { return "_"; }
        public static string GetString22() { return "`"; }
        public static string GetString23() { return "SELECT DepartmentID, DepartmentName FROM Departments WHERE DepartmentName LIKE '{0}'"; }
        public static string GetString24() { return "Could not read the departments: "; }
        public static string GetString25() { return "SELECT AccessLevelID, AccessLevelName FROM AccessLevels WHERE AccessLevelName LIKE '{0}%' AND AccessLevelName LIKE '"; }
        public static string GetString26() { return "{0}%'"; }
        public static string GetString27() { return " ORDER BY AccessLevelName"; }
        public static string GetString28() { return "Could not read the access levels: '"; }
        public static string GetString29() { return "SELECT AccessLevelName FROM AccessLevels WHERE AccessLevelID > 0 AND AccessLevelName LIKE '"; }
        public static string GetString30() { return "%' AND AccessLevelName NOT LIKE '"; }
        public static string GetString31() { return "SELECT COUNT(*) AS Cnt FROM UsersEx WHERE AccessLevelID = {0}"; }
        public static string GetString32() { return "Could not count the users of an access level: '"; }
        public static string GetString33() { return "Could not add the card or plate '{0}' (type {1}) to user {2}: '{3}'."; }
        public static string GetString34() { return "Could not delete the card or plate '"; }
        public static string GetString35() { return "': '"; }
        public static string GetString36() { return "SELECT DepartmentID, DepartmentName FROM Departments"; }
        public static string GetString37() { return "Could not read the departments: '"; }
        public static string GetString38() { return "A department without id or name was read"; }
        public static string GetString39() { return "SELECT UserID FROM Vehicles WHERE VehicleIndex = '{0}'"; }
        public static string GetString40() { return "SELECT UserID FROM Cards WHERE CardNumber = {0}"; }
        public static string GetString41() { return "Could not read the owner of '"; }
        public static string GetString42() { return "SELECT VehicleIndex, 7 AS CardTypeID, UserID FROM Vehicles ORDER BY UserID"; }
        public static string GetString43() { return "Could not read the licence plates: '"; }
        public static string GetString44() { return "SELECT CardNumber, CardTypeID, UserID FROM Cards ORDER BY UserID"; }
        public static string GetString45() { return "Could not read the cards: '"; }
        public static string GetString46() { return "The photo of user {0} could not be read: {1}"; }
        public static string GetString47() { return "Could not save user {0} with its reader areas: '{1}'."; }
        public static string GetString48() { return "Could not save user "; }
        public static string GetString49() { return ": '"; }
        public static string GetString50() { return "SELECT UserID, FirstName, MiddleName, Surname, ExpiryDate, ActivateDate, PIN, AccessLevelName, DepartmentID, DepartmentName, Telephone, Extension, Fax, Active, Field1_100, Field2_100, Field3_50, Field4_50, Field5_50, Field6_50, Field7_50, Field8_50, Field9_50, Field10_50, Field11_50, Field12_50, Field13_Memo, Field14_50, AntiPassbackUser, AlarmUser, AccessLevelID FROM UsersEx WHERE UserID = {0}"; }
        public static string GetString51() { return "Could not read the user: "; }
        public static string GetString52() { return "SELECT u.UserID, u.FirstName, u.MiddleName, u.Surname, u.ExpiryDate, u.ActivateDate, u.PIN, u.AccessLevelName, u.DepartmentID, u.DepartmentName, u.Telephone, u.Extension, u.Fax, u.Active, u.Field1_100, u.Field2_100, u.Field3_50, u.Field4_50, u.Field5_50, u.Field6_50, u.Field7_50, u.Field8_50, u.Field9_50, u.Field10_50, u.Field11_50, u.Field12_50, u.Field13_Memo, u.Field14_50, u.AntiPassbackUser, u.AlarmUser, u.AccessLevelID"; }
        public static string GetString53() { return ", CAST(LEN(i.ImageData) AS varchar(20)) AS ImageDataHash"; }
        public static string GetString54() { return " FROM UsersEx u"; }
        public static string GetString55() { return " LEFT JOIN UserImages i ON i.UserID = u.UserID"; }
        public static string GetString56() { return " WHERE u.UserID > 0"; }
        public static string GetString57() { return " AND u.Active = 1"; }
        public static string GetString58() { return " AND u."; }
        public static string GetString59() { return " LIKE '"; }
        public static string GetString60() { return "%' AND u."; }
        public static string GetString61() { return " IS NOT NULL AND u."; }
        public static string GetString62() { return " <> ''"; }
        public static string GetString63() { return "Could not read the users to sync: '"; }
        public static string GetString64() { return "User {0} holds no Azure id; it is given the id {1}"; }
        public static string GetString65() { return "The users '"; }
        public static string GetString66() { return "' and '"; }
        public static string GetString67() { return "' hold the same Azure id '"; }
        public static string GetString68() { return "'; the second is ignored."; }
        public static string GetString69() { return "The inactive user '"; }
        public static string GetString70() { return "' is deleted: the active user '"; }
        public static string GetString71() { return "' holds the same Azure id '"; }
        public static string GetString72() { return "'."; }
        public static string GetString73() { return "Both users '"; }
        public static string GetString74() { return "'; the second is deleted."; }
        public static string GetString75() { return "The inactive user '"; }
        public static string GetString76() { return "' holds an Azure id that another user holds; it is deleted."; }
        public static string GetString77() { return "Could not delete user {0}: '{1}'."; }
        public static string GetString78() { return "Could not add user "; }
        public static string GetString79() { return ": '"; }
        public static string GetString80() { return "SELECT CAST(LEN(ImageData) AS varchar(20)) AS ImageDataHash FROM UserImages WHERE UserID = {0}"; }
        public static string GetString81() { return "Could not read the photo hash: '"; }
        public static string GetString82() { return "AccessService.UserAccessRepository"; }
        public static string GetString83() { return "Mail reports are enabled, but no report option is set"; }
        public static string GetString84() { return "Mail reports are disabled"; }
        public static string GetString85() { return "The Azure sync service could not start: '"; }
        public static string GetString86() { return "'."; }
        public static string GetString87() { return "Net2 Azure sync"; }
        public static string GetString88() { return "Custom start begin"; }
        public static string GetString89() { return "This application is not yet configured! Please use the manager application to configure it first."; }
        public static string GetString90() { return "Connected to the Net2 server"; }
        public static string GetString91() { return "Could not connect to the Net2 server!"; }
        public static string GetString92() { return "Nested groups are included"; }
        public static string GetString93() { return "Nested groups are not included"; }
        public static string GetString94() { return "Settings: sync access levels once: {0}, sync departments once: {1}, anti-passback user by default: {2}, alarm user by default: {3}, no access level: '{4}', keep temporary access levels: {5}, set anti-passback only initially: {6}, set alarm user only initially: {7}"; }
        public static string GetString95() { return "no"; }
        public static string GetString96() { return "yes"; }
        public static string GetString97() { return "Users no longer in a synced group are barred: department '{0}', cards removed: {1}"; }
        public static string GetString98() { return "Disabled Azure users are barred: department '{0}', cards removed: {1}"; }
        public static string GetString99() { return "Professional"; }
        public static string GetString100() { return "Advanced (merged and personal access levels)"; }
        public static string GetString101() { return "Standard (one access level per user)"; }
        public static string GetString102() { return "Licence: {0}"; }
        public static string GetString103() { return "Access levels: {0}"; }
        public static string GetString104() { return "Net2 access levels"; }
        public static string GetString105() { return "personal access levels"; }
        public static string GetString106() { return "Personal access levels: {0}"; }
        public static string GetString107() { return "only for users of several groups"; }
        public static string GetString108() { return "for every user"; }
        public static string GetString109() { return "at "; }
        public static string GetString110() { return ", "; }
        public static string GetString111() { return "every {0} sync runs"; }
        public static string GetString112() { return "Photo sync: {0}, {1} users per batch, photo size {2}"; }
        public static string GetString113() { return "Photo sync is disabled"; }
        public static string GetString114() { return "Program after the sync: {0}, {1}"; }
        public static string GetString115() { return "'{0}' {1}"; }
        public static string GetString116() { return "id"; }
        public static string GetString117() { return "Tenant '{0}' (#{1}): Azure id into the Net2 field '{2}'"; }
        public static string GetString118() { return "  Azure attribute '{0}' into the Net2 field '{1}'"; }
        public static string GetString119() { return ""; }
        public static string GetString120() { return "none"; }
        public static string GetString121() { return "  card: '{0}', licence plate: '{1}', PIN: '{2}', Mifare: {3}, hex: {4}, swapped: {5}, card type: {6}, department from: {7}, fixed department: '{8}', department attribute: '{9}', ignored card types: {10}"; }
        public static string GetString122() { return "Azure sync"; }
        public static string GetString123() { return "Custom start end"; }
        public static string GetString124() { return "Custom stop begin"; }
        public static string GetString125() { return "Waiting for the running sync to end"; }
        public static string GetString126() { return "Custom stop end"; }
        public static string GetString127() { return "Net2 server disconnected"; }
        public static string GetString128() { return "Net2 server reconnected"; }
        public static string GetString129() { return "The Net2 server is offline; next try in a minute"; }
        public static string GetString130() { return "No time for the next sync could be worked out"; }
        public static string GetString131() { return "Not connected to the Net2 server; next try in a minute"; }
        public static string GetString132() { return "Next sync in {0} seconds"; }
        public static string GetString133() { return "Stopping: no further sync is scheduled"; }
        public static string GetString134() { return "Sync timer ({0})"; }
        public static string GetString135() { return "interval"; }
        public static string GetString136() { return "fixed times"; }
        public static string GetString137() { return "Retry timer: the Net2 server is tried again"; }
        public static string GetString138() { return "Access level '"; }
        public static string GetString139() { return "' replaced by '"; }
        public static string GetString140() { return "' for the disabled user ["; }
        public static string GetString141() { return "]"; }
        public static string GetString142() { return "Valid-from date {0} replaced by {1} for the disabled user [{2}]"; }
        public static string GetString143() { return "Expiry date {0} replaced by {1} for the disabled user [{2}]"; }
        public static string GetString144() { return "PIN changed for the disabled user [{0}]"; }
        public static string GetString145() { return "Disabled user [{2}] moved from department '{1}' to '{0}'"; }
        public static string GetString146() { return "The personal access of ["; }
        public static string GetString147() { return "] changes"; }
        public static string GetString148() { return "Access level ["; }
        public static string GetString149() { return "] replaced by ["; }
        public static string GetString150() { return "] for ["; }
        public static string GetString151() { return "]."; }
        public static string GetString152() { return "Valid-from date {0} replaced by {1} for [{2}]"; }
        public static string GetString153() { return "Expiry date {0} replaced by {1} for [{2}]"; }
        public static string GetString154() { return "PIN changed for [{0}]"; }
        public static string GetString155() { return "DepartmentName"; }
        public static string GetString156() { return "The department name of [{0}] is cut to '{1}'"; }
        public static string GetString157() { return "Department '{0}' replaced by '{1}' for [{2}]"; }
        public static string GetString158() { return "Saving user ["; }
        public static string GetString159() { return "] failed; it holds temporary access, which is kept"; }
        public static string GetString160() { return "enabled"; }
        public static string GetString161() { return "disabled"; }
        public static string GetString162() { return "] failed; its temporary access is revoked and it is saved again as "; }
        public static string GetString163() { return "Saving user ["; }
        public static string GetString164() { return "] failed: '"; }
        public static string GetString165() { return "'."; }
        public static string GetString166() { return "Removing the cards of '"; }
        public static string GetString167() { return "The PIN '"; }
        public static string GetString168() { return "' of '"; }
        public static string GetString169() { return "' is also set for '"; }
        public static string GetString170() { return "'; it is removed from both users."; }
        public static string GetString171() { return "PIN {0} of the new user {1} is reserved under the temporary id {2}"; }
        public static string GetString172() { return "PIN {0} belongs to {1} (id {2})"; }
        public static string GetString173() { return "The Azure user "; }
        public static string GetString174() { return " has no name and is not added."; }
        public static string GetString175() { return "with its own reader areas"; }
        public static string GetString176() { return "with its access level"; }
        public static string GetString177() { return "User [{0}] added {1}"; }
        public static string GetString178() { return "The disabled Azure user "; }
        public static string GetString179() { return "without cards"; }
        public static string GetString180() { return "with its cards"; }
        public static string GetString181() { return "Disabled user [{0}] added as barred, {1}"; }
        public static string GetString182() { return "The card or plate '{0}' is no longer held back"; }
        public static string GetString183() { return "Card {0} of [{1}] is of an ignored type and not added"; }
        public static string GetString184() { return "Card {0} added to [{1}]"; }
        public static string GetString185() { return "Licence plate {0} added to [{1}]"; }
        public static string GetString186() { return "The {1} '{0}' for [{2}] is held back in this run: it was taken from another user"; }
        public static string GetString187() { return "card"; }
        public static string GetString188() { return "licence plate"; }
        public static string GetString189() { return "The {3} '{0}' of '{1}' goes to [{2}]: it is removed from '{1}' now and added in the next run"; }
        public static string GetString190() { return "card"; }
        public static string GetString191() { return "licence plate"; }
        public static string GetString192() { return "Net2 user ["; }
        public static string GetString193() { return "] is disabled in Azure and deleted"; }
        public static string GetString194() { return "] is disabled in Azure and moved to the department ["; }
        public static string GetString195() { return "] is no longer in a synced Azure group and deleted"; }
        public static string GetString196() { return "] is no longer in a synced Azure group and moved to the department ["; }
        public static string GetString197() { return "] is no longer in a synced Azure group and gets the access level ["; }
        public static string GetString198() { return "AlarmUser"; }
        public static string GetString199() { return "AntiPassbackUser"; }
        public static string GetString200() { return "DepartmentName"; }
        public static string GetString201() { return "No Net2 field is mapped to the Azure attribute ["; }
        public static string GetString202() { return "Mapped fields changed for ["; }
        public static string GetString203() { return "Card {0} of [{1}] is of an ignored type and kept"; }
        public static string GetString204() { return "Card {0} removed from [{1}]"; }
        public static string GetString205() { return "Card {0} for [{1}] is of an ignored type and not added"; }
        public static string GetString206() { return "Card {0} added to [{1}]"; }
        public static string GetString207() { return "Licence plate ["; }
        public static string GetString208() { return "] removed from ["; }
        public static string GetString209() { return "Licence plate ["; }
        public static string GetString210() { return "] added to ["; }
        public static string GetString211() { return "An Azure user without id: ["; }
        public static string GetString212() { return "AzureSync"; }
        public static string GetString213() { return "No synced group with the id ["; }
        public static string GetString214() { return "accountEnabled"; }
        public static string GetString215() { return "An Azure user without 'accountEnabled' was read"; }
        public static string GetString216() { return "createdDateTime"; }
        public static string GetString217() { return "yyyy-MM-dd"; }
        public static string GetString218() { return "The Azure user '"; }
        public static string GetString219() { return "' is in several synced groups: this needs the licence for merged access levels"; }
        public static string GetString220() { return "customSecurityAttributes"; }
        public static string GetString221() { return "[{0}]"; }
        public static string GetString222() { return "@odata."; }
        public static string GetString223() { return "@odata.type"; }
        public static string GetString224() { return "No synced group with the id ["; }
        public static string GetString225() { return "Photo sync begin"; }
        public static string GetString226() { return "Photo sync: {0} Net2 users"; }
        public static string GetString227() { return "Photo {0} for [{1}]"; }
        public static string GetString228() { return ";"; }
        public static string GetString229() { return "Photo sync: "; }
        public static string GetString230() { return "Photo sync stopped after too many errors"; }
        public static string GetString231() { return "Photo sync end"; }
        public static string GetString232() { return "Photo sync failed: "; }
        public static string GetString233() { return "Program start begin"; }
        public static string GetString234() { return "{user}"; }
        public static string GetString235() { return "{password}"; }
        public static string GetString236() { return "{domain}"; }
        public static string GetString237() { return "--THIRD PARTY: "; }
        public static string GetString238() { return "exit code {0}"; }
        public static string GetString239() { return "The program is stopped: the service stops"; }
        public static string GetString240() { return "Program start failed: "; }
        public static string GetString241() { return "AccessService.AzureSyncLogic"; }
        public static string GetString242() { return "["; }
        public static string GetString243() { return "The value of the attribute '{0}' has the unexpected type {1}"; }
        public static string GetString244() { return "' is too long for a department name and is cut to '"; }
        public static string GetString245() { return ""; }
        public static string GetString319() { return "Group tree: root "; }
        public static string GetString320() { return ", group "; }
        public static string GetString321() { return "The group "; }
        public static string GetString322() { return " is nested more than once; it is taken once"; }
        public static string GetString323() { return "Azure user {0}: {1}"; }
        public static string GetString324() { return "{0} generated access levels found"; }
        public static string GetString325() { return "Generated access level '{0}' ({1}) deleted"; }
        public static string GetString326() { return "Generated access level '{0}' ({1}) could not be deleted ({2})"; }
        public static string GetString327() { return "Generated access level '{0}' ({1}) is held by {2} users"; }
        public static string GetString328() { return "No generated access level could be deleted"; }
        public static string GetString329() { return "Could not clean up the generated access levels: '"; }
        public static string GetString330() { return "Too many errors while reading the photos"; }
        public static string GetString331() { return "Photo of {0}: {1}"; }
        public static string GetString332() { return "Sync run begin"; }
        public static string GetString333() { return "A sync is still running; this run is skipped"; }
        public static string GetString334() { return "No Azure user found in the groups named like Net2 access levels"; }
        public static string GetString335() { return "PIN checks are off: the server allows duplicate PINs"; }
        public static string GetString336() { return "The sync stopped at a licence limit: '"; }
        public static string GetString337() { return "Licence limit: '"; }
        public static string GetString338() { return "Azure: '"; }
        public static string GetString339() { return "Access level limit reached: '"; }
        public static string GetString340() { return "'; no unused generated access level could be deleted"; }
        public static string GetString341() { return "Net2: '"; }
        public static string GetString342() { return "'; next try in 10 seconds"; }
        public static string GetString343() { return "'; next try in 30 seconds"; }
        public static string GetString344() { return "Connection error: {0}\n{1}"; }
        public static string GetString345() { return "Sync failed: {0}"; }
        public static string GetString346() { return "Too many failed sync runs in a row: the service stops"; }
        public static string GetString347() { return "The service stops"; }
        public static string GetString348() { return "Stopping the service"; }
        public static string GetString349() { return "Sync run end"; }
        public static string GetString350() { return "{0} synced Net2 users read"; }
        public static string GetString351() { return "Group {0}: '{1}'"; }
        public static string GetString352() { return "{0} Azure users read"; }
        public static string GetString353() { return "{0} synced Net2 users are no longer in a synced group"; }
        public static string GetString354() { return "Net2 user ["; }
        public static string GetString355() { return "] (Azure id "; }
        public static string GetString356() { return ") is not in a synced group and handled as enabled"; }
    }
}
