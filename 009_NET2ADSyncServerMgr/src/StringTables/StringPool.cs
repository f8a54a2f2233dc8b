namespace StringTables
{
    // The manager's string table: control names and captions of the designer code, Net2 SQL, log texts
    public static class StringPool
    {
        public static string GetString5() { return ""; }
        public static string GetString6() { return "** Not Used **"; }
        public static string GetString7() { return "Segoe UI"; }
        public static string GetString8() { return "pnlMain"; }
        public static string GetString9() { return "gbxCardPin"; }
        public static string GetString10() { return "Card pin"; }
        public static string GetString11() { return "cbxWarnOnMissingCard"; }
        public static string GetString12() { return "Warn on missing card"; }
        public static string GetString13() { return "cbxSwapBytes"; }
        public static string GetString14() { return "Swap bytes"; }
        public static string GetString15() { return "cbxCardsInHex"; }
        public static string GetString16() { return "Cards in hex"; }
        public static string GetString17() { return "cbxMifare"; }
        public static string GetString18() { return "Mifare"; }
        public static string GetString19() { return "gbxMapping"; }
        public static string GetString20() { return "Mapping"; }
        public static string GetString21() { return "cbxSharedLicensePlate"; }
        public static string GetString22() { return "Shared license plate"; }
        public static string GetString23() { return "lblCardTypeAttribute"; }
        public static string GetString24() { return "Card type attribute"; }
        public static string GetString25() { return "cmbCardTypeAttribute"; }
        public static string GetString26() { return "rbSyncToAd"; }
        public static string GetString27() { return "Sync to ad"; }
        public static string GetString28() { return "lblNetCardType"; }
        public static string GetString29() { return "Net card type"; }
        public static string GetString30() { return "cmbNetCardType"; }
        public static string GetString31() { return "picCardAttributeInfo.Image"; }
        public static string GetString32() { return "picCardAttributeInfo"; }
        public static string GetString33() { return "cbxIgnoreOtherCardTypes"; }
        public static string GetString34() { return "Ignore other card types"; }
        public static string GetString35() { return "lblLicensePlate"; }
        public static string GetString36() { return "License plate"; }
        public static string GetString37() { return "cmbLicensePlate"; }
        public static string GetString38() { return "cbxLeadingZeros"; }
        public static string GetString39() { return "Leading zeros"; }
        public static string GetString40() { return "lblPinAttribute"; }
        public static string GetString41() { return "Pin attribute"; }
        public static string GetString42() { return "cmbPinAttribute"; }
        public static string GetString43() { return "rbSyncToNet2"; }
        public static string GetString44() { return "Sync to net2"; }
        public static string GetString45() { return "cmbCardAttribute"; }
        public static string GetString46() { return "lblCardAttribute"; }
        public static string GetString47() { return "Card attribute"; }
        public static string GetString48() { return "lblTitle"; }
        public static string GetString49() { return "Title"; }
        public static string GetString50() { return "CardMappingPanel"; }
        public static string GetString51() { return "mainPanel"; }
        public static string GetString52() { return "connectionGroupBox"; }
        public static string GetString53() { return "Connection group box"; }
        public static string GetString54() { return "secureLdapCheckBox"; }
        public static string GetString55() { return "Secure ldap check box"; }
        public static string GetString56() { return "hostInfoPictureBox.Image"; }
        public static string GetString57() { return "hostInfoPictureBox"; }
        public static string GetString58() { return "statusPictureBox"; }
        public static string GetString59() { return "signUpButton"; }
        public static string GetString60() { return "Sign up button"; }
        public static string GetString61() { return "hostLabel"; }
        public static string GetString62() { return "Host label"; }
        public static string GetString63() { return "passwordTextBox"; }
        public static string GetString64() { return "hostTextBox"; }
        public static string GetString65() { return "Host text box"; }
        public static string GetString66() { return "passwordLabel"; }
        public static string GetString67() { return "Password label"; }
        public static string GetString68() { return "userNameLabel"; }
        public static string GetString69() { return "User name label"; }
        public static string GetString70() { return "userNameTextBox"; }
        public static string GetString71() { return "User name text box"; }
        public static string GetString72() { return "rootGroupBox"; }
        public static string GetString73() { return "Root group box"; }
        public static string GetString74() { return "userFilterTextBox"; }
        public static string GetString75() { return "filterLabel"; }
        public static string GetString76() { return "Filter label"; }
        public static string GetString77() { return "Root ou label"; }
        public static string GetString78() { return "rootOuTextBox"; }
        public static string GetString79() { return "Title label"; }
        public static string GetString80() { return "AdConnectionPanel"; }
        public static string GetString89() { return "info"; }
        public static string GetString96() { return ""; }
        public static string GetString138() { return "Setting the individual access level state failed: {0}"; }
        public static string GetString139() { return "groupBoxAccessLevelSelection"; }
        public static string GetString140() { return "Access level selection"; }
        public static string GetString141() { return "panelCompareMode"; }
        public static string GetString142() { return "labelCheckHash"; }
        public static string GetString143() { return "Check hash"; }
        public static string GetString144() { return "labelCheckAccessLevel"; }
        public static string GetString145() { return "Check access level"; }
        public static string GetString146() { return "radioButtonHash"; }
        public static string GetString147() { return "radioButtonDiff"; }
        public static string GetString148() { return "radioButtonIndividualAccessLevels"; }
        public static string GetString149() { return "Individual access levels"; }
        public static string GetString150() { return "radioButtonGlobalAccessLevels"; }
        public static string GetString151() { return "Global access levels"; }
        public static string GetString152() { return "labelHeader"; }
        public static string GetString153() { return "Header"; }
        public static string GetString154() { return "AccessLevelPanel"; }
        public static string GetString155() { return "AccessLevelPanel"; }
        public static string GetString220() { return "panel2"; }
        public static string GetString374() { return "\r\n"; }
        public static string GetString415() { return "InactiveUsers"; }
        public static string GetString416() { return "UserId"; }
        public static string GetString421() { return "Reenable user"; }
        public static string GetString440() { return "Remove users"; }
        public static string GetString453() { return "Name"; }
        public static string GetString455() { return "Id"; }
        public static string GetString463() { return "label17"; }
        public static string GetString466() { return "panel1"; }
        public static string GetString467() { return "groupBoxPin"; }
        public static string GetString468() { return "Pin"; }
        public static string GetString469() { return "cbxSyncPinOnceOnly"; }
        public static string GetString470() { return "Sync pin once only"; }
        public static string GetString471() { return "groupBoxMergeHandling"; }
        public static string GetString472() { return "Merge handling"; }
        public static string GetString473() { return "cbxEnableThrottling"; }
        public static string GetString474() { return "Enable throttling"; }
        public static string GetString475() { return "groupBoxAdvanced"; }
        public static string GetString476() { return "Advanced"; }
        public static string GetString477() { return "panel4"; }
        public static string GetString478() { return "cbxAntiPassbackSyncOnce"; }
        public static string GetString479() { return "Anti passback sync once"; }
        public static string GetString480() { return "rbAntiPassbackFalse"; }
        public static string GetString481() { return "Anti passback false"; }
        public static string GetString482() { return "rbAntiPassbackTrue"; }
        public static string GetString483() { return "Anti passback true"; }
        public static string GetString484() { return "panel3"; }
        public static string GetString485() { return "cbxAlarmUserSyncOnce"; }
        public static string GetString486() { return "Alarm user sync once"; }
        public static string GetString487() { return "rbAlarmUserFalse"; }
        public static string GetString488() { return "rbAlarmUserTrue"; }
        public static string GetString489() { return "lblAntiPassbackUser"; }
        public static string GetString490() { return "Anti passback user"; }
        public static string GetString491() { return "lblAlarmUser"; }
        public static string GetString492() { return "Alarm user"; }
        public static string GetString493() { return "panel5"; }
        public static string GetString494() { return "groupBox7"; }
        public static string GetString495() { return "7"; }
        public static string GetString496() { return "cbxAllowSpacesAsSeperator"; }
        public static string GetString497() { return "Allow spaces as seperator"; }
        public static string GetString498() { return "groupBox1"; }
        public static string GetString499() { return "1"; }
        public static string GetString500() { return "rbEnabledUsersIgnore"; }
        public static string GetString501() { return "Enabled users ignore"; }
        public static string GetString502() { return "groupBoxReEnabledUsers"; }
        public static string GetString503() { return "Re enabled users"; }
        public static string GetString504() { return "lblBarredUsersDepartment"; }
        public static string GetString505() { return "Barred users department"; }
        public static string GetString506() { return "cbxReenabledUsersDepartment"; }
        public static string GetString507() { return "rbReenableUser"; }
        public static string GetString508() { return "RbCreateNewUser"; }
        public static string GetString509() { return "Create new user"; }
        public static string GetString510() { return "rbKeepUsers"; }
        public static string GetString511() { return "Keep users"; }
        public static string GetString512() { return "rbNotActiveUsers"; }
        public static string GetString513() { return "Not active users"; }
        public static string GetString514() { return "rbRemoveUsers"; }
        public static string GetString515() { return "groupBox3"; }
        public static string GetString516() { return "3"; }
        public static string GetString517() { return "groupBoxBarredUsersDepartment"; }
        public static string GetString518() { return "Barred users department"; }
        public static string GetString519() { return "cbxBarredDepartment"; }
        public static string GetString520() { return "label8"; }
        public static string GetString521() { return "8"; }
        public static string GetString522() { return "rbBarNotPresentUsers"; }
        public static string GetString523() { return "Bar not present users"; }
        public static string GetString524() { return "rbKeepNotPresentUsers"; }
        public static string GetString525() { return "rbRemoveNotPresentUsersIfInADSync"; }
        public static string GetString526() { return "Remove not present users if in adsync"; }
        public static string GetString527() { return "groupBox5"; }
        public static string GetString528() { return "5"; }
        public static string GetString529() { return "cbxAllowTempAccessLevels"; }
        public static string GetString530() { return "Allow temp access levels"; }
        public static string GetString531() { return "groupBoxSleepFactor"; }
        public static string GetString532() { return "Sleep factor"; }
        public static string GetString533() { return "nudTimeout"; }
        public static string GetString534() { return "lblTimeout"; }
        public static string GetString535() { return "Timeout"; }
        public static string GetString536() { return "lblThreads"; }
        public static string GetString537() { return "nudThreads"; }
        public static string GetString538() { return "groupBox8"; }
        public static string GetString539() { return "cbxSyncAccessLevelOnce"; }
        public static string GetString540() { return "Sync access level once"; }
        public static string GetString541() { return "groupBoxNestedGroups"; }
        public static string GetString542() { return "Nested groups"; }
        public static string GetString543() { return "nestedGroupsNotSupported"; }
        public static string GetString544() { return "Nested groups not supported"; }
        public static string GetString545() { return "cbxUseNestedGroups"; }
        public static string GetString546() { return "Use nested groups"; }
        public static string GetString547() { return "groupBox4"; }
        public static string GetString548() { return "4"; }
        public static string GetString549() { return "cbxMarkReEnabledUsersOnly"; }
        public static string GetString550() { return "Mark re enabled users only"; }
        public static string GetString551() { return "17"; }
        public static string GetString552() { return "nudSleepFactor"; }
        public static string GetString553() { return "lblSleepFactor"; }
        public static string GetString554() { return "Sleep factor"; }
        public static string GetString555() { return "Microsoft Sans Serif"; }
        public static string GetString556() { return "SyncOptionsPanel"; }
        public static string GetString557() { return "Net2ADSyncServerMgr.Properties.Resources"; }
        public static string GetString558() { return "adsync"; }
        public static string GetString559() { return "status_ok"; }
        public static string GetString560() { return "status_busy"; }
        public static string GetString561() { return "status_failed"; }
        public static string GetString562() { return "flow_not_evaluated"; }
        public static string GetString563() { return "flow_ok"; }
        public static string GetString564() { return "flow_ok_checkmark"; }
        public static string GetString565() { return "app"; }
        public static string GetString566() { return "flow_error"; }
        public static string GetString567() { return "photo_sync"; }
        public static string GetString568() { return "photo_no_sync"; }
        public static string GetString569() { return "plus"; }
        public static string GetString570() { return "delete"; }
        public static string GetString571() { return "SELECT AccessLevelName FROM AccessLevels ORDER BY AccessLevelName"; }
        public static string GetString572() { return "Failed to read the access levels: "; }
        public static string GetString573() { return "An access level without a name was found"; }
        public static string GetString574() { return ", "; }
        public static string GetString575() { return "SELECT d.AccessLevelName AS DerivedAL, b.AccessLevelName AS BaseAL FROM AccessLevels d, AccessLevels b WHERE d.AccessLevelID = {0}"; }
        public static string GetString576() { return " AND b.AccessLevelID IN ("; }
        public static string GetString577() { return ") ORDER BY b.AccessLevelName"; }
        public static string GetString578() { return "SELECT AccessLevelID, AccessLevelName FROM AccessLevels"; }
        public static string GetString579() { return "Failed to read the access level ids: {0}"; }
        public static string GetString580() { return "SELECT TimezoneID, Name FROM Timezones ORDER BY TimezoneID"; }
        public static string GetString581() { return "Failed to read the timezones: "; }
        public static string GetString582() { return "A timezone without id or name was found"; }
        public static string GetString583() { return "Failed to read the departments: "; }
        public static string GetString584() { return "A department without a name was found"; }
        public static string GetString585() { return "Department without a name"; }
        public static string GetString586() { return "SELECT u.UserID, u.FirstName, u.MiddleName, u.Surname, u.ExpiryDate, u.ActivateDate, u.PIN, u.AccessLevelName, u.DepartmentID, u.DepartmentName, u.Telephone, u.Extension, u.Fax, u.Active, u.Field1_100, u.Field2_100, u.Field3_50, u.Field4_50, u.Field5_50, u.Field6_50, u.Field7_50, u.Field8_50, u.Field9_50, u.Field10_50, u.Field11_50, u.Field12_50, u.Field13_Memo, u.Field14_50, u.AntiPassbackUser, u.AlarmUser, u.AccessLevelID FROM UsersEx u WHERE u.{0} = '{1}' AND (u.{2} IS NULL OR u.{2} = '')"; }
        public static string GetString587() { return "Failed to read the users: "; }
        public static string GetString588() { return "Failed to save user {0}: {1}"; }
        public static string GetString589() { return "SELECT u.UserID, u.FirstName, u.MiddleName, u.Surname, u.ExpiryDate, u.ActivateDate, u.PIN, u.AccessLevelName, u.DepartmentID, u.DepartmentName, u.Telephone, u.Extension, u.Fax, u.Active, u.Field1_100, u.Field2_100, u.Field3_50, u.Field4_50, u.Field5_50, u.Field6_50, u.Field7_50, u.Field8_50, u.Field9_50, u.Field10_50, u.Field11_50, u.Field12_50, u.Field13_Memo, u.Field14_50, u.AntiPassbackUser, u.AlarmUser, u.AccessLevelID FROM UsersEx u WHERE u.UserID = {0}"; }
        public static string GetString590() { return "Failed to read the user: "; }
        public static string GetString591() { return "SELECT COUNT(*) AS Cnt FROM UsersEx WHERE {0} = '{1}' AND ({2} IS NULL OR {2} = '')"; }
        public static string GetString592() { return "SELECT COUNT(*) AS Cnt FROM UsersEx WHERE "; }
        public static string GetString593() { return " <> '"; }
        public static string GetString594() { return "' AND "; }
        public static string GetString595() { return " <> ''"; }
        public static string GetString596() { return "Failed to count the users synced by other applications: "; }
        public static string GetString597() { return "SELECT COUNT(*) AS Cnt FROM UsersEx WHERE {0} = '{1}' AND {2} IS NOT NULL AND {2} <> ''"; }
        public static string GetString598() { return "Failed to count the synced users: "; }
        public static string GetString599() { return "SELECT {0} FROM UsersEx WHERE {1} = '{2}' AND {0} IS NOT NULL"; }
        public static string GetString600() { return "Value '{0}' is held by more than one user"; }
        public static string GetString601() { return "SELECT u.UserID, u.FirstName, u.MiddleName, u.Surname, u.ExpiryDate, u.ActivateDate, u.PIN, u.AccessLevelName, u.DepartmentID, u.DepartmentName, u.Telephone, u.Extension, u.Fax, u.Active, u.Field1_100, u.Field2_100, u.Field3_50, u.Field4_50, u.Field5_50, u.Field6_50, u.Field7_50, u.Field8_50, u.Field9_50, u.Field10_50, u.Field11_50, u.Field12_50, u.Field13_Memo, u.Field14_50, u.AntiPassbackUser, u.AlarmUser, u.AccessLevelID FROM UsersEx u WHERE u.FirstName LIKE '{0}' AND u.Surname LIKE '{1}'"; }
        public static string GetString602() { return "SELECT COUNT(*) AS Cnt FROM UsersEx WHERE "; }
        public static string GetString603() { return " IS NOT NULL AND "; }
        public static string GetString604() { return " <> '' AND "; }
        public static string GetString605() { return "SELECT COUNT(*) AS Cnt FROM UsersEx WHERE Active = 1"; }
        public static string GetString606() { return "SELECT u.UserID, u.FirstName, u.MiddleName, u.Surname, u.ExpiryDate, u.ActivateDate, u.PIN, u.AccessLevelName, u.DepartmentID, u.DepartmentName, u.Telephone, u.Extension, u.Fax, u.Active, u.Field1_100, u.Field2_100, u.Field3_50, u.Field4_50, u.Field5_50, u.Field6_50, u.Field7_50, u.Field8_50, u.Field9_50, u.Field10_50, u.Field11_50, u.Field12_50, u.Field13_Memo, u.Field14_50, u.AntiPassbackUser, u.AlarmUser, u.AccessLevelID FROM UsersEx u WHERE u.Active = 0 ORDER BY u.Surname, u.FirstName"; }
        public static string GetString607() { return "Net2ADSyncServer"; }
        public static string GetString608() { return "DerivedAccessLevels"; }
        public static string GetString609() { return "1"; }
        public static string GetString610() { return "2"; }
        public static string GetString611() { return "3"; }
        public static string GetString612() { return "4"; }
        public static string GetString613() { return "5"; }
        public static string GetString614() { return "6"; }
        public static string GetString615() { return ", "; }
        public static string GetString616() { return "UserID: {0}, FirstName: {1}, LastName {2}"; }
    }
}
