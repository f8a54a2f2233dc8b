namespace App.Text
{
    // Texts of the request handlers: the action name of each call, logger names, log and error texts
    internal static class StringTable
    {
        public static string Text139() { return "Empty request body"; }
        public static string Text140() { return "Missing request body"; }
        public static string Text141() { return "Invalid JSON data for the '"; }
        public static string Text142() { return "' request"; }
        public static string Text143() { return "Request succeeded"; }
        public static string Text144() { return "Invalid user picture"; }
        public static string Text145() { return "RestHandlerBase"; }
        public static string Text146() { return "Version {0}"; }
        public static string Text147() { return "VersionHandler"; }
        public static string Text148() { return "Last error: {0}"; }
        public static string Text149() { return "ServerInfoHandler"; }
        public static string Text177() { return "activateIOBoardRelay"; }
        public static string Text178() { return "addAccessLevel"; }
        public static string Text179() { return "addCard"; }
        public static string Text180() { return "addDepartment"; }
        public static string Text181() { return "addEventRecord"; }
        public static string Text182() { return "addNewUser"; }
        public static string Text183() { return "addTimezone"; }
        public static string Text184() { return "controlDoorEx"; }
        public static string Text185() { return "deleteAccessLevel"; }
        public static string Text186() { return "deleteApplicationSetting"; }
        public static string Text187() { return "deleteCard"; }
        public static string Text188() { return "deleteDepartment"; }
        public static string Text189() { return "deleteUser"; }
        public static string Text191() { return "getApplicationSetting"; }
        public static string Text193() { return "getUserPicture"; }
        public static string Text197() { return "purgeUser"; }
        public static string Text198() { return "queryDb"; }
        public static string Text200() { return "setApplicationSetting"; }
        public static string Text201() { return "updateAccessLevel"; }
        public static string Text202() { return "updateCard"; }
        public static string Text203() { return "updateDepartment"; }
        public static string Text204() { return "updateTimezone"; }
        public static string Text205() { return "updateUserRecord"; }
        public static string Text206() { return "userExists"; }
        public static string Text207() { return "validateOperator"; }
        public static string Text208() { return "getUserRecord"; }
        public static string Text209() { return "getUserCards"; }
        public static string Text210() { return "getUsers"; }
        public static string Text211() { return "AddCardHandler"; }
        public static string Text212() { return "Invalid access level details"; }
        public static string Text213() { return "AddAccessLevelHandler"; }
        public static string Text214() { return "AddEventRecordHandler"; }
        public static string Text215() { return "StringLookupHandler"; }
        public static string Text216() { return "IdLookupHandler"; }
        public static string Text217() { return "StatusByIdHandler"; }
        public static string Text218() { return "CheckAccessHandler"; }
        public static string Text219() { return "revokeTemporaryAccess"; }
        public static string Text220() { return "GetResultByIdHandler"; }
        public static string Text221() { return "sendEmail"; }
        public static string Text222() { return "data:"; }
        public static string Text223() { return "base64,"; }
        public static string Text224() { return "Attachments must be data URIs (data:<type>;base64,<data>)"; }
        public static string Text225() { return "Sending e-mail is not enabled"; }
        public static string Text226() { return "SendEmailHandler"; }
        public static string Text227() { return "DeleteApplicationSettingHandler"; }
        public static string Text228() { return "SetApplicationSettingHandler"; }
        public static string Text229() { return "Application setting not found"; }
        public static string Text230() { return "Application setting of {0} byte(s)"; }
        public static string Text231() { return "\""; }
        public static string Text232() { return "GetApplicationSettingHandler"; }
        public static string Text233() { return "No picture for user {0}"; }
        public static string Text234() { return "null"; }
        public static string Text235() { return "Picture of {0} byte(s) for user {1}"; }
        public static string Text236() { return "GetBase64ByIdHandler"; }
        public static string Text237() { return "{0} door name(s)"; }
        public static string Text238() { return "GetDictionaryHandler"; }
        public static string Text239() { return "GetStatusHandler"; }
        public static string Text240() { return "ActivateIOBoardRelayHandler"; }
        public static string Text241() { return "setUserTemporaryAccess"; }
        public static string Text242() { return "SetTemporaryAccessHandler"; }
        public static string Text243() { return "UpdateCardHandler"; }
        public static string Text244() { return "UpdateAccessLevelHandler"; }
        public static string Text245() { return "Invalid time slots"; }
        public static string Text246() { return "UpdateTimezoneHandler"; }
        public static string Text247() { return "AddTimezoneHandler"; }
        public static string Text248() { return "ReadByIdHandler"; }
        public static string Text249() { return "Access levels of a user can only be set with advanced permissions: accessLevels is ignored"; }
        public static string Text250() { return "Created user {0}"; }
        public static string Text251() { return "AddNewUserHandler"; }
        public static string Text252() { return "StringQueryHandler"; }
        public static string Text253() { return "IntQueryHandler"; }
        public static string Text254() { return "Controlling door {0} failed"; }
        public static string Text255() { return "ControlDoorExHandler"; }
        public static string Text256() { return "UpdateDepartmentHandler"; }
        public static string Text257() { return "UpdateUserRecordHandler"; }
        public static string Text258() { return "CheckUserHandler"; }
        public static string Text259() { return "Operator '{0}': {1}"; }
        public static string Text260() { return "{0} right(s)"; }
        public static string Text261() { return "invalid"; }
        public static string Text262() { return "ValidateOperatorHandler"; }
        public static string Text263() { return "Query failed"; }
        public static string Text264() { return "{0} row(s)"; }
        public static string Text265() { return "QueryDbHandler"; }
        public static string Text266() { return "{0} user(s)"; }
        public static string Text267() { return "GetUsersHandler"; }
        public static string Text268() { return "ExportHandler"; }
        public static string Text269() { return "ACU event"; }
        public static string Text270() { return "Stop event"; }
    }
}
