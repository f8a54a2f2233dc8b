namespace App.Strings
{
    internal partial class StringTable
    {
        private static readonly string[] SlotsHigh = {
            /*748*/ new string(' ', 22),
            /*749*/ new string(' ', 17),
            /*750*/ new string(' ', 8),
            /*751*/ new string(' ', 4),
            /*752*/ new string(' ', 8),
            /*753*/ new string(' ', 23),
            /*754*/ new string(' ', 11),
            /*755*/ new string(' ', 10),
            /*756*/ new string(' ', 12),
            /*757*/ new string(' ', 10),
            /*758*/ new string(' ', 12),
            /*759*/ new string(' ', 4),
            /*760*/ new string(' ', 12),
            /*761*/ new string(' ', 12),
            /*762*/ new string(' ', 10),
            /*763*/ new string(' ', 34),
            /*764*/ new string(' ', 15),
            /*765*/ new string(' ', 10),
            /*766*/ new string(' ', 14),
            /*767*/ new string(' ', 34),
            /*768*/ new string(' ', 5),
            /*769*/ new string(' ', 14),
            /*770*/ new string(' ', 13),
            /*771*/ new string(' ', 77),
            /*772*/ new string(' ', 14),
            /*773*/ new string(' ', 4),
            /*774*/ new string(' ', 13),
            /*775*/ new string(' ', 16),
            /*776*/ new string(' ', 28),
            /*777*/ new string(' ', 32),
            /*778*/ new string(' ', 13),
            /*779*/ new string(' ', 43),
            /*780*/ new string(' ', 17),
            /*781*/ new string(' ', 5),
            /*782*/ new string(' ', 53),
            /*783*/ new string(' ', 55),
            /*784*/ new string(' ', 3),
            /*785*/ new string(' ', 3),
            /*786*/ new string(' ', 63),
            /*787*/ new string(' ', 39),
            /*788*/ new string(' ', 43),
            /*789*/ new string(' ', 35),
            /*790*/ new string(' ', 5),
            /*791*/ new string(' ', 46),
            /*792*/ new string(' ', 15),
            /*793*/ new string(' ', 33),
            /*794*/ new string(' ', 37),
            /*795*/ new string(' ', 39),
            /*796*/ new string(' ', 21),
            /*797*/ new string(' ', 4),
            /*798*/ new string(' ', 5),
            /*799*/ new string(' ', 7),
            /*800*/ new string(' ', 4),
            /*801*/ new string(' ', 5),
            /*802*/ "CN={0}",
            /*803*/ new string(' ', 45),
            /*804*/ new string(' ', 18),
            /*805*/ new string(' ', 38),
            /*806*/ new string(' ', 66),
            /*807*/ new string(' ', 46),
            /*808*/ new string(' ', 46),
            /*809*/ "Kontrollierte Tür",
            /*810*/ "Speed Gate/Sperre",
            /*811*/ "Fahrzeugschranke/-tor",
            /*812*/ "Aufzug mit Stockwerkzugangssteuerung",
            /*813*/ "Schleuse mit Verriegelung",
            /*814*/ "Notausgang/Fluchtweg",
            /*815*/ "Nur überwacht",
            /*816*/ "Portes contrôlées",
            /*817*/ "Speed gates",
            /*818*/ "Barrière/portail pour véhicule",
            /*819*/ "Ascenseur (accès étage)",
            /*820*/ "Sas à portes interverrouillées",
            /*821*/ "Porte d'issue secours",
            /*822*/ "Surveillance (seule)",
            /*823*/ "Gestuurde deuren",
            /*824*/ "Speed Gate",
            /*825*/ "Slagboom of toegangspoort (auto)",
            /*826*/ "Lift met etages",
            /*827*/ "Sluis met vergrendeling",
            /*828*/ "Vluchtweg/nooduitgang",
            /*829*/ "Alleen bewaking, geen sturing",
            /*830*/ "Controlled door",
            /*831*/ "Vehicle barrier or gate",
            /*832*/ "Lift (floor access)",
            /*833*/ "Interlocked entrance",
            /*834*/ "Fire escape",
            /*835*/ "Monitored only",
            /*836*/ "SELECT AreaID, OutsideWorld FROM [Areas]",
            /*837*/ "1753-01-01 00:00:00",
            /*838*/ "1999-01-01 00:00:00",
            /*839*/ "Undefined card type",
            /*840*/ "Proximity badge",
            /*841*/ "Proximity ISO badge",
            /*842*/ "Proximity ISO badge (no magnetic strip)",
            /*843*/ "Fob",
            /*844*/ "Handsfree tag",
            /*845*/ "Hands-free badge",
            /*846*/ "WatchProx",
            /*847*/ "License plate number",
            /*848*/ "Biometric fingerprint ID badge",
            /*849*/ "Phone number for caller ID",
            /*850*/ "Unspecified",
            /*851*/ "Proximity card",
            /*852*/ "Proximity ISO card",
            /*853*/ "ISO card without magnetic strip",
            /*854*/ "Keyfob",
            /*855*/ "Hands-free token",
            /*856*/ "Hands-free key card",
            /*857*/ "Vehicle registration",
            /*858*/ "Fingerprint (biometric) token",
            /*859*/ "Telephone number (caller ID)",
            /*860*/ "Connecting to Net2 server {0}:{1} as operator {2}, password {3}; accepting {4} certificate",
            /*861*/ "trusted",
            /*862*/ "self-signed",
            /*863*/ "Unable to connect to Net2 server {0}:{1}: {2}",
            /*864*/ "Net2 operator '{0}' failed to log in: '{1}'",
            /*865*/ "Connected to the Net2 server.",
            /*866*/ "Validation of operator '{0}' failed: {1}.",
            /*867*/ "Connected to the Net2 server (version {0}).",
            /*868*/ "Could not read the advanced permissions setting; treating it as disabled.",
            /*869*/ "ProgramData\\Net2 Suite\\Licence\\marker files\\net2-suite-licence-was-installed.marker",
            /*870*/ "SELECT CameraID, Name, URL, Comment, Type, cam_parent_id FROM Cameras",
            /*871*/ "Failed to read the camera table.",
            /*872*/ "SELECT ImageData FROM UserImages WHERE UserID = {0};",
            /*873*/ "Failed to read the image",
            /*874*/ "Resetting the anti-passback state of an operator's user records failed: {0}.",
            /*875*/ "SELECT COUNT(*) NUM_NANO_DEVICES FROM Devices WHERE Type = 7",
            /*876*/ "Failed to count the nano devices: ",
            /*877*/ "Not connected to the Net2 server yet",
            /*878*/ "No Net2 API client.",
            /*879*/ "SELECT DISTINCT u.UserID, u.UserName FROM UsersEx u JOIN Operators o ON o.UserID = u.UserID WHERE o.OperatorLevel > 2",
            /*880*/ "Failed to read the list of engineers: ",
            /*881*/ "Not connected",
            /*882*/ "Not connected.",
            /*883*/ "Server is offline",
            /*884*/ "Connection to the Net2 server failed: ",
            /*885*/ "SELECT TOP 1 Name FROM Languages WHERE Active = 1",
            /*886*/ "English (USA)",
            /*887*/ "Net2Server",
            /*888*/ "System",
            /*889*/ "(unknown)",
            /*890*/ "Cannot parse the version number of the Net2 server: ",
            /*891*/ "Unknown format of the Net2 server's version: ",
            /*892*/ "The Net2 server version cannot be read as number.",
            /*893*/ "{0}.{1}",
            /*894*/ "Failed to read the list of I/O boards on the Net2 server (",
            /*895*/ "IO board without a name",
            /*896*/ "There are no IO boards in Net2 yet.",
            /*897*/ "SELECT DISTINCT i.InputID, i.Name, i.InputIndex, i.IsPressed FROM IOBoardInputs i JOIN IOBoards b ON b.IOBoardID = i.IOBoardID WHERE b.MACAddress = N'{0}'",
            /*898*/ "Input without a name",
            /*899*/ "No input states were found for the IO board '{0}' (ID {1})",
            /*900*/ "SELECT DISTINCT o.* FROM IOBoardOutputs o JOIN IOBoards b ON b.IOBoardID = o.IOBoardID WHERE b.MACAddress = N'{0}'",
            /*901*/ "Output without a name",
            /*902*/ "No output states were found for the IO board '{0}' (ID {1})",
            /*903*/ "Failed to set relays of IO board {0}: '{1}'",
            /*904*/ "Failed to set relay {0} of the IO board with ID {1}: '{2}'",
            /*905*/ "Failed to read the inputs of the IO board with the ID {0} from the Net2 server: '{1}'.",
            /*906*/ "Failed to read the outputs of the IO board with the ID {0} from the Net2 server: '{1}'.",
            /*907*/ "SELECT IsEnergised FROM IOBoardOutputs o JOIN IOBoards b ON b.IOBoardID = o.IOBoardID WHERE OutputIndex = {0} AND MACAddress = N'{1}'",
            /*908*/ "Output {0} of the IO board {1} could not be found.",
            /*909*/ "SELECT IsPressed FROM IOBoardInputs i JOIN IOBoards b ON b.IOBoardID = i.IOBoardID WHERE InputIndex = {0} AND MACAddress = N'{1}'",
            /*910*/ "Input {0} of the IO board {1} could not be found.",
            /*911*/ "SELECT IOBoardID FROM [IOBoards] WHERE MACAddress = '{0}'",
            /*912*/ "No IO board has the MAC address '{0}'",
            /*913*/ "Advanced permissions are not enabled on the Net2 server, so the individual reader areas of a user can not be read.",
            /*914*/ "Failed to read the individual reader areas for user {0} (advanced permissions mode)",
            /*915*/ " (reported error: ",
            /*916*/ "SELECT a.AccessLevelID AccesLevelID, a.AccessLevelName FROM AccessLevels a JOIN AccessLevelDetail d ON d.AccessLevelID = a.AccessLevelID",
            /*917*/ "d.AreaID IN ({0})",
            /*918*/ "Failed to read the access levels of areas.",
            /*919*/ "Failed to read the list of access levels from the server: '",
            /*920*/ "SELECT AccessLevelName FROM [AccessLevels] WHERE AccessLevelID = {0}",
            /*921*/ "No access level with ID {0} exists in Net2.",
            /*922*/ "SELECT AccessLevelID FROM [AccessLevels] WHERE AccessLevelName = {0}",
            /*923*/ "No access level named {0} was found in Net2",
            /*924*/ "Failed to read the existing details of access level {0} from Net2 server",
            /*925*/ " (the error was: ",
            /*926*/ "TimezoneID",
            /*927*/ "ue.UserID = {0} AND Active = 1",
            /*928*/ "Failed to read the user record of user {0} from Net2 for a summary",
            /*929*/ "User {0} exists on the Net2 server ({1} matching record(s))",
            /*930*/ "telephone",
            /*931*/ "fax",
            /*932*/ "extension",
            /*933*/ "field1_100",
            /*934*/ "field2_100",
            /*935*/ "FirstName",
            /*936*/ "Voornaam",
            /*937*/ "MiddleName",
            /*938*/ "Tussenvoegsel",
            /*939*/ "Surname",
            /*940*/ "Achternaam",
            /*941*/ "Telephone",
            /*942*/ "Telefoon",
            /*943*/ "DepartmentName",
            /*944*/ "Afdeling",
            /*945*/ "Fax",
            /*946*/ "Field1_100",
            /*947*/ "Adres 1",
            /*948*/ "Field2_100",
            /*949*/ "Adres 2",
            /*950*/ "Field3_50",
            /*951*/ "Woonplaats",
            /*952*/ "Field4_50",
            /*953*/ "Land",
            /*954*/ "Field5_50",
            /*955*/ "Postcode",
            /*956*/ "Field6_50",
            /*957*/ "Telefoon privé",
            /*958*/ "Field7_50",
            /*959*/ "Fax privé",
            /*960*/ "Field8_50",
            /*961*/ "Mobiel nummer",
            /*962*/ "Field9_50",
            /*963*/ "E-mail",
            /*964*/ "Field10_50",
            /*965*/ "Functie",
            /*966*/ "Field11_50",
            /*967*/ "Datum start",
            /*968*/ "Field12_50",
            /*969*/ "Kenteken",
            /*970*/ "Field13_Memo",
            /*971*/ "Aantekeningen",
            /*972*/ "Field14_50",
            /*973*/ "Personeelsnummer",
            /*974*/ "Faxnr.",
            /*975*/ "Straatnaam",
            /*976*/ "Huisnummer",
            /*977*/ "Telefoon werk",
            /*978*/ "Pager",
            /*979*/ "Datum in dienst",
            /*980*/ "Kenteken auto",
            /*981*/ "Personeelsgroep",
            /*982*/ "Mobiele tel.",
            /*983*/ "Email",
            /*984*/ "en-US",
            /*985*/ "Prénom",
            /*986*/ "Second prénom",
            /*987*/ "Nom de famille",
            /*988*/ "Téléphone",
            /*989*/ "Adresse 1",
            /*990*/ "Adresse 2",
            /*991*/ "Ville",
            /*992*/ "Département",
            /*993*/ "Code postal",
            /*994*/ "Téléphone au domicile",
            /*995*/ "Fax au domicile",
            /*996*/ "Tél portable",
            /*997*/ "Fonction (poste)",
            /*998*/ "Date de début",
            /*999*/ "Immatriculation voiture",
            /*1000*/ "Remarques",
            /*1001*/ "Matricule du personnel",
            /*1002*/ "Vorname",
            /*1003*/ "Zweiter Vorname",
            /*1004*/ "Familienname",
            /*1005*/ "Abteilung",
            /*1006*/ "Telefon",
            /*1007*/ "Wohnort",
            /*1008*/ "Staat",
            /*1009*/ "Postbezirk",
            /*1010*/ "Telefon privat",
            /*1011*/ "Fax privat",
            /*1012*/ "Telefon mobil",
            /*1013*/ "E-Mail",
            /*1014*/ "Position",
            /*1015*/ "Beschäftigt seit",
            /*1016*/ "Fahrzeugnummer",
            /*1017*/ "Notizen",
            /*1018*/ "Mitarbeiter-Nr.",
            /*1019*/ "First name",
            /*1020*/ "Middle name",
            /*1021*/ "Department name",
            /*1022*/ "Address 1",
            /*1023*/ "Address 2",
            /*1024*/ "Town",
            /*1025*/ "Country",
            /*1026*/ "Post code",
            /*1027*/ "Home telephone",
            /*1028*/ "Home fax",
            /*1029*/ "Mobile",
            /*1030*/ "Start date",
            /*1031*/ "Car registration",
            /*1032*/ "Notes",
            /*1033*/ "Personnel number",
            /*1034*/ "SELECT FieldID, Name FROM CustomFieldNames ORDER BY 1",
            /*1035*/ "SELECT IsACUAccessible FROM Devices WHERE Address={0}",
            /*1036*/ "Failed to read the doors list from the Net2 server (",
            /*1037*/ "Failed to read the door with address {0} via the API",
            /*1038*/ "The door to control is unknown",
            /*1039*/ "DoorOpenTime",
            /*1040*/ "Cannot control the door ",
            /*1041*/ "Failed to flash 'access denied' on the ACU {0} with LED {1}: '{2}'",
            /*1042*/ "Failed to flash 'access permitted' on the ACU {0} (LED {1}): '{2}'",
            /*1043*/ "SELECT EventTime, EventDetails, SerialNumber, UserID, FirstName, Surname, CardNumber, PeripheralName, EventTypeDescription, EventSubTypeDescription FROM dbo.EventsEx evt",
            /*1044*/ "EventTime>={0}",
            /*1045*/ "EventTime<={0}",
            /*1046*/ "SerialNumber IN ({0})",
            /*1047*/ "AreaID IN ({0})",
            /*1048*/ "EventTime",
            /*1049*/ "Failed to fetch the events.",
            /*1050*/ "SELECT EventID, EventTime, UserID, FirstName, MiddleName, Surname, SerialNumber, SubAddress, PeripheralName, EventTypeID, EventTypeDescription, EventSubTypeID, EventSubTypeDescription, EventDetails, CardNumber, DeviceDeleted FROM EventsEx WHERE EventTime BETWEEN '{0:yyyy-MM-dd}' AND '{0:yyyy-MM-dd} 23:59:59' ORDER BY EventID",
            /*1051*/ "SELECT EventID, EventTime, UserID, FirstName, MiddleName, Surname, SerialNumber, SubAddress, PeripheralName, EventTypeID, EventTypeDescription, EventSubTypeID, EventSubTypeDescription, EventDetails, CardNumber, DeviceDeleted FROM EventsEx WHERE EventTime >= '{0:yyyy-MM-dd HH:mm:ss}' AND EventTime < '{1:yyyy-MM-dd HH:mm:ss}' ORDER BY EventID",
            /*1052*/ "SELECT EventID, EventTime, UserID, FirstName, MiddleName, Surname, SerialNumber, SubAddress, PeripheralName, EventTypeID, EventTypeDescription, EventSubTypeID, EventSubTypeDescription, EventDetails, CardNumber, DeviceDeleted FROM EventsEx WHERE UserID = {0} ORDER BY EventID;",
            /*1053*/ "The query found no Net2 log records.",
            /*1054*/ "SELECT TOP 1 PeripheralID FROM [Peripherals] WHERE ReaderAction IN (10, 11)",
            /*1055*/ "Failed to read timesheet users of operator {0} from the server",
            /*1056*/ "Failed to read the list of departments from the server (",
            /*1057*/ "SELECT DepartmentName FROM [UsersEx] WHERE UserID = {0}",
            /*1058*/ "The department of user {0} could not be determined.",
            /*1059*/ "SELECT DepartmentName FROM [Departments] WHERE DepartmentID = {0}",
            /*1060*/ "Department {0} was not found on the server.",
            /*1061*/ "SELECT DepartmentID FROM [Departments] WHERE DepartmentName = '{0}'",
            /*1062*/ "No department is named {0} in the database.",
            /*1063*/ "field10_50",
            /*1064*/ "field11_50",
            /*1065*/ "field12_50",
            /*1066*/ "field14_50",
            /*1067*/ "field3_50",
            /*1068*/ "field4_50",
            /*1069*/ "field5_50",
            /*1070*/ "field6_50",
            /*1071*/ "field7_50",
            /*1072*/ "field8_50",
            /*1073*/ "field9_50",
            /*1074*/ "field13_memo",
            /*1075*/ "Failed to add user {0} with individual reader areas to the Net2 server: {1}",
            /*1076*/ "PIN: {0}.",
            /*1077*/ "SELECT TimezoneID, AreaID FROM UserIndividualAreas WHERE UserID = {0} UNION SELECT TimezoneID, AreaID FROM AccessLevelDetail WHERE AccessLevelID = (SELECT AccessLevelID FROM [UsersEx] WHERE UserID = {0})",
            /*1078*/ "Failed to read the reader areas and timezones of the user: '{0}'",
            /*1079*/ "SELECT TOP 1 UserID FROM UsersEx WHERE RTRIM(UserName) = '{0}' ORDER BY Active DESC, LastUpdated DESC",
            /*1080*/ "SELECT TOP 1 UserID FROM UsersEx WHERE Field14_50 = '{0}'",
            /*1081*/ "Failed to create a user on the Net2 server: ",
            /*1082*/ "Failed to read the advanced access levels for the user {0} from the Net2 server",
            /*1083*/ "Failed to read the current individual reader areas of user {0} from the Net2 server",
            /*1084*/ "No data found for the requested user.",
            /*1085*/ "UserID={0} AND Active=1",
            /*1086*/ "Failed to read the records of user {0} (advanced access level: {1}) from the server",
            /*1087*/ " (last error was: ",
            /*1088*/ "UserID={0}",
            /*1089*/ " AND Active=1",
            /*1090*/ "Failed to read the user view of user {0} (advanced access level: {1}) from Net2",
            /*1091*/ " (active users only: {0}); the server error: '{1}'.",
            /*1092*/ "Failed to read the records of the users from the server (",
            /*1093*/ "Field14_50='{0}' AND Active=1",
            /*1094*/ "Failed to read the users having personnel number {0} from Net2",
            /*1095*/ "SELECT AccessLevelName FROM UsersEx ",
            /*1096*/ "Active=1",
            /*1097*/ "UserID = {0}",
            /*1098*/ "(ExpiryDate IS NULL OR ExpiryDate > {0})",
            /*1099*/ "(ActivateDate IS NULL OR ActivateDate < {0})",
            /*1100*/ "SELECT DISTINCT u.UserID, u.UserGUID, u.FirstName, u.MiddleName, u.Surname, u.UserName, u.ExpiryDate, u.ActivateDate, u.PIN, u.AccessLevelName, u.DepartmentID, u.DepartmentName, u.Active, u.Telephone, u.Extension, u.Fax, Field1_100, Field2_100, Field3_50, Field4_50, Field5_50, Field6_50, Field7_50, Field8_50, Field9_50, Field10_50, Field11_50, Field12_50, Field13_Memo, Field14_50, u.LastAccessTime, u.LastKnownLocation, u.AntiPassbackUser, u.AlarmUser, u.StaffCategoryID, u.LastUpdated, u.AccessLevelID FROM UsersEx u INNER JOIN AccessLevelDetail d ON d.AccessLevelID = u.AccessLevelID AND d.TimezoneID > 0",
            /*1101*/ "u.Active=1",
            /*1102*/ "Failed to read area users.",
            /*1103*/ "{0}, {1}",
            /*1104*/ "Failed to read the user list before purging user {0} from the Net2 server: {1}",
            /*1105*/ "SELECT [AreaID], [AreaName], [OutsideWorld] FROM Areas",
            /*1106*/ "SELECT * FROM Peripherals AS p",
            /*1107*/ "{0} IN (EventDetails, PeripheralName)",
            /*1108*/ "Failed to read events from the server",
            /*1109*/ "SELECT DISTINCT p.Address AS SerialNumber FROM Peripherals p JOIN Devices d ON d.Address = p.Address WHERE p.ReaderAction = {0} AND d.Active <> 0 AND d.Deleted = 0 ORDER BY p.Address",
            /*1110*/ "Failed to read the clock readers",
            /*1111*/ "Error on reconnection: ",
            /*1112*/ "Error on disconnection: ",
            /*1113*/ "Event listener error: ",
            /*1114*/ "Net2 server connection was lost.",
            /*1115*/ "Connection to the Net2 server is restored.",
            /*1116*/ "No timezones were returned by the Net2 server.",
            /*1117*/ "StartTime",
            /*1118*/ "EndTime",
            /*1119*/ "Removing the empty time slot {0} - {1}.",
            /*1120*/ "SELECT SlotID, TimezoneID, StartTime, EndTime, Day FROM TimeSlots ORDER BY TimezoneID, Day, StartTime",
            /*1121*/ "SELECT SlotID, TimezoneID, StartTime, EndTime, Day FROM TimeSlots WHERE TimezoneID = {0} ORDER BY Day, StartTime",
            /*1122*/ "SELECT SlotID, TimezoneID, StartTime, EndTime, Day FROM TimeSlots WHERE TimezoneID = {0}",
            /*1123*/ "SELECT TimezoneID FROM Timezones WHERE Name = {0}",
            /*1124*/ "No timezone is named {0}.",
            /*1125*/ "SELECT AccessLevelID, TimezoneID, AreaID FROM AccessLevelDetail WHERE TimezoneID = {0}",
            /*1126*/ "Timezone {0} is used by {1} access level area(s).",
            /*1127*/ "SELECT Name FROM Timezones WHERE TimezoneID = {0}",
            /*1128*/ "No timezone has the ID {0}.",
            /*1129*/ "SELECT TimezoneID, Name FROM Timezones",
            /*1130*/ " WHERE Name LIKE '%",
            /*1131*/ "%'",
            /*1132*/ " ORDER BY Name",
            /*1133*/ "Failed to read the timezones: ",
            /*1134*/ "A timezone without ID or name was returned.",
            /*1135*/ "CardTypeID",
            /*1136*/ "SELECT u.* FROM UsersEx u JOIN Cards c ON c.UserID = u.UserID",
            /*1137*/ "u.UserID <> {0}",
            /*1138*/ "c.CardNumber = {0}",
            /*1139*/ "Failed to check whether the card is assigned.",
            /*1140*/ "SELECT u.UserName FROM UsersEx u JOIN Vehicles v ON v.UserID = u.UserID WHERE v.VehicleIndex = {0}",
            /*1141*/ "SELECT u.UserName FROM UsersEx u JOIN Cards c ON c.UserID = u.UserID WHERE c.CardNumber = '{0}'",
            /*1142*/ "Licence plate",
            /*1143*/ "Card",
            /*1144*/ "{0} {1} is already assigned to {2}.",
            /*1145*/ "SELECT VehicleIndex FROM Vehicles",
            /*1146*/ " WHERE UserID = {0}",
            /*1147*/ "SELECT TOP 1 UserID, VehicleIndex, VehicleIndexKey, VehicleID, VehicleWiegandID FROM Vehicles",
            /*1148*/ " WHERE VehicleIndexKey = UPPER({0})",
            /*1149*/ "UserID",
            /*1150*/ "VehicleIndex",
            /*1151*/ "VehicleID",
            /*1152*/ "VehicleWiegandID",
            /*1153*/ "CardNumber",
            /*1154*/ "LostCard",
            /*1155*/ "SELECT UserID, CardNumber, LostCard, CardTypeID FROM Cards",
            /*1156*/ "{0} WHERE UserID = {1} ORDER BY CardNumber",
            /*1157*/ "SELECT UserID, VehicleIndex, VehicleIndexKey, VehicleID, VehicleWiegandID FROM Vehicles",
            /*1158*/ "{0} WHERE UserID = {1} ORDER BY VehicleID",
            /*1159*/ "CardReaderEnabled",
            /*1160*/ "PlateReaderEnabled",
            /*1161*/ "CardFormat",
            /*1162*/ "SELECT p.PeripheralID, p.Address, p.SubAddress, n.PeripheralName, p.PeripheralType, p.ReaderTypeID, r.ReaderType, p.KeypadTypeID, k.KeypadType FROM Peripherals p LEFT JOIN PeripheralNames n ON n.SerialNumber = p.Address AND n.SubAddress = p.SubAddress LEFT JOIN ReaderTypes r ON r.ReaderTypeID = p.ReaderTypeID LEFT JOIN KeypadTypes k ON k.KeypadTypeID = p.KeypadTypeID",
            /*1163*/ "SELECT d.ID, d.Address, n.PeripheralName FROM Devices d LEFT JOIN PeripheralNames n ON n.SerialNumber = d.Address AND n.SubAddress = 0",
            /*1164*/ "Failed to read the devices.",
            /*1165*/ "SELECT * FROM Devices",
            /*1166*/ "ID IN ({0})",
            /*1167*/ "Address",
            /*1168*/ "SubAddress",
            /*1169*/ "AreaID",
            /*1170*/ "AreaName",
            /*1171*/ "SELECT p.SubAddress, p.ToAreaID, a.AreaName FROM Peripherals p LEFT JOIN Areas a ON a.AreaID = p.ToAreaID",
            /*1172*/ "p.Address = {0}",
            /*1173*/ "p.SubAddress",
            /*1174*/ "Failed to read the peripherals of controller {0}.",
            /*1175*/ "ToAreaID",
            /*1176*/ "SELECT Address, SubAddress, ToAreaID FROM Peripherals",
            /*1177*/ "SELECT p.PeripheralID AS ReaderId, n.PeripheralName AS ReaderName, p.Address AS SerialNumber, p.SubAddress, p.ToAreaID, p.ReaderTypeID, p.DefaultModeID, p.ReaderAction, a.AreaName, p.SignalStrength FROM Peripherals p LEFT JOIN PeripheralNames n ON n.SerialNumber = p.Address AND n.SubAddress = p.SubAddress LEFT JOIN Areas a ON a.AreaID = p.ToAreaID",
            /*1178*/ "No device records were found.",
            /*1179*/ "Unknown device",
            /*1180*/ "SELECT SerialNumber, PeripheralName FROM PeripheralNames WHERE SubAddress = 0",
            /*1181*/ "No door names were found.",
            /*1182*/ "SELECT PeripheralName FROM PeripheralNames WHERE SerialNumber = {0} AND SubAddress = 0",
            /*1183*/ "The door name was not found.",
            /*1184*/ "Cannot convert to JSON the value of setting ",
            /*1185*/ "Failed to read the binary setting {0}: {1}",
            /*1186*/ "SELECT i.SiteGraphicIconID, i.SiteGraphicID, i.IconType, i.IconSize, i.X, i.Y, i.Name, i.NamePosition, i.ID, i.ShowName, i.ShowID, i.ShowStatus, i.ShowLastEvent, i.ShowOnAlarm, n.PeripheralName FROM SiteGraphicIcons i LEFT JOIN PeripheralNames n ON n.SerialNumber = i.ID AND n.SubAddress = 0",
            /*1187*/ "Failed to read the site graphic icons.",
            /*1188*/ "SELECT SiteGraphicID, ImageName, Name FROM SiteGraphics",
            /*1189*/ "Failed to read the site graphics.",
            /*1190*/ "LockdownEnabled",
            /*1191*/ "Event polling started.",
            /*1192*/ "SELECT EventTime, EventID, SerialNumber, SubAddress, EventTypeID, EventSubTypeID, UserID, CardNumber FROM EventsEx WHERE ",
            /*1193*/ " AND SerialNumber IN ({0}) AND EventTypeID IN ({1}) ORDER BY EventID",
            /*1194*/ "EventTime >= '{0:yyyy-MM-dd HH:mm:ss}'",
            /*1195*/ "EventID > {0}",
            /*1196*/ "Cannot process the polled event after {0}: {1}",
            /*1197*/ "Polling for events failed: {0}",
            /*1198*/ "Event polling error: {0}",
            /*1199*/ "Event polling stopped.",
            /*1200*/ "AcuManager",
            /*1201*/ "0.00",
            /*1202*/ " 0 f n false no off ",
            /*1203*/ "INSERT INTO ",
            /*1204*/ " VALUES (",
            /*1205*/ " (",
            /*1206*/ "SELECT ",
            /*1207*/ " FROM ",
            /*1208*/ "DELETE FROM ",
            /*1209*/ "UPDATE ",
            /*1210*/ "SET ",
            /*1211*/ "@",
            /*1212*/ "@set_",
            /*1213*/ "=@",
            /*1214*/ "=@set_",
            /*1215*/ "Row index {0} is out of range for table {1}.",
            /*1216*/ "No value is set to filter table {0}.",
            /*1217*/ "No value is set for the keys of table {0}.",
            /*1218*/ "No value is set to update table {0}.",
            /*1219*/ "No value is set to insert into table {0}.",
            /*1220*/ "No value is set to update table {0} by key.",
            /*1221*/ "No row or clause is selected to read table {0}.",
            /*1222*/ "No value is set to build a filter on table {0}.",
            /*1223*/ "No row is selected to build the key condition of table {0}.",
            /*1224*/ "Key column {0} of table {1} has no value.",
            /*1225*/ "Column {0} of table {1} is NOT NULL but has no value.",
            /*1226*/ "Column {0} of table {1} needs a value to be inserted.",
            /*1227*/ "Column {0} of table {1} cannot be inserted without a value.",
            /*1228*/ "Column {0} of table {1} cannot be updated without a value.",
            /*1229*/ "Key column {0} of table {1} has no value for the condition.",
            /*1230*/ ";base64,",
            /*1231*/ "data:image/png;base64,",
            /*1232*/ "data:,"
        };
        public static string kM() { return Cache[1116] ?? DecodeAndCache(1116, 24497, 46); }
        public static string km() { return Cache[1117] ?? DecodeAndCache(1117, 24543, 9); }
        public static string kN() { return Cache[1118] ?? DecodeAndCache(1118, 24552, 7); }
        public static string kn() { return Cache[1119] ?? DecodeAndCache(1119, 24559, 39); }
        public static string kO() { return Cache[1120] ?? DecodeAndCache(1120, 24598, 101); }
        public static string ko() { return Cache[1121] ?? DecodeAndCache(1121, 24699, 112); }
        public static string kP() { return Cache[1122] ?? DecodeAndCache(1122, 24811, 88); }
        public static string kp() { return Cache[1123] ?? DecodeAndCache(1123, 24899, 49); }
        public static string kQ() { return Cache[1124] ?? DecodeAndCache(1124, 24948, 25); }
        public static string kq() { return Cache[1125] ?? DecodeAndCache(1125, 24973, 86); }
        public static string kR() { return Cache[1126] ?? DecodeAndCache(1126, 25059, 49); }
        public static string kr() { return Cache[1127] ?? DecodeAndCache(1127, 25108, 49); }
        public static string kS() { return Cache[1128] ?? DecodeAndCache(1128, 25157, 27); }
        public static string ks() { return Cache[1129] ?? DecodeAndCache(1129, 25184, 38); }
        public static string kT() { return Cache[1130] ?? DecodeAndCache(1130, 25222, 19); }
        public static string kt() { return Cache[1131] ?? DecodeAndCache(1131, 25241, 2); }
        public static string kU() { return Cache[1132] ?? DecodeAndCache(1132, 25243, 14); }
        public static string ku() { return Cache[1133] ?? DecodeAndCache(1133, 25257, 30); }
        public static string kV() { return Cache[1134] ?? DecodeAndCache(1134, 25287, 43); }
        public static string kv() { return Cache[1135] ?? DecodeAndCache(1135, 25330, 10); }
        public static string kW() { return Cache[1136] ?? DecodeAndCache(1136, 25340, 61); }
        public static string kw() { return Cache[1137] ?? DecodeAndCache(1137, 25401, 15); }
        public static string kX() { return Cache[1138] ?? DecodeAndCache(1138, 25416, 18); }
        public static string kx() { return Cache[1139] ?? DecodeAndCache(1139, 25434, 45); }
        public static string kY() { return Cache[1140] ?? DecodeAndCache(1140, 25479, 98); }
        public static string ky() { return Cache[1141] ?? DecodeAndCache(1141, 25577, 95); }
        public static string kZ() { return Cache[1142] ?? DecodeAndCache(1142, 25672, 13); }
        public static string kz() { return Cache[1143] ?? DecodeAndCache(1143, 25685, 4); }
        public static string LA() { return Cache[1144] ?? DecodeAndCache(1144, 25689, 35); }
        public static string La() { return Cache[1145] ?? DecodeAndCache(1145, 25724, 33); }
        public static string LB() { return Cache[1146] ?? DecodeAndCache(1146, 25757, 19); }
        public static string Lb() { return Cache[1147] ?? DecodeAndCache(1147, 25776, 93); }
        public static string LC() { return Cache[1148] ?? DecodeAndCache(1148, 25869, 35); }
        public static string Lc() { return Cache[1149] ?? DecodeAndCache(1149, 25904, 6); }
        public static string LD() { return Cache[1150] ?? DecodeAndCache(1150, 25910, 12); }
        public static string Ld() { return Cache[1151] ?? DecodeAndCache(1151, 25922, 9); }
        public static string LE() { return Cache[1152] ?? DecodeAndCache(1152, 25931, 16); }
        public static string Le() { return Cache[1153] ?? DecodeAndCache(1153, 25947, 10); }
        public static string LF() { return Cache[1154] ?? DecodeAndCache(1154, 25957, 8); }
        public static string Lf() { return Cache[1155] ?? DecodeAndCache(1155, 25965, 58); }
        public static string LG() { return Cache[1156] ?? DecodeAndCache(1156, 26023, 42); }
        public static string Lg() { return Cache[1157] ?? DecodeAndCache(1157, 26065, 87); }
        public static string LH() { return Cache[1158] ?? DecodeAndCache(1158, 26152, 41); }
        public static string Lh() { return Cache[1159] ?? DecodeAndCache(1159, 26193, 17); }
        public static string LI() { return Cache[1160] ?? DecodeAndCache(1160, 26210, 18); }
        public static string Li() { return Cache[1161] ?? DecodeAndCache(1161, 26228, 10); }
        public static string LJ() { return Cache[1162] ?? DecodeAndCache(1162, 26238, 369); }
        public static string Lj() { return Cache[1163] ?? DecodeAndCache(1163, 26607, 134); }
        public static string LK() { return Cache[1164] ?? DecodeAndCache(1164, 26741, 27); }
        public static string Lk() { return Cache[1165] ?? DecodeAndCache(1165, 26768, 21); }
        public static string LL() { return Cache[1166] ?? DecodeAndCache(1166, 26789, 11); }
        public static string Ll() { return Cache[1167] ?? DecodeAndCache(1167, 26800, 7); }
        public static string LM() { return Cache[1168] ?? DecodeAndCache(1168, 26807, 10); }
        public static string Lm() { return Cache[1169] ?? DecodeAndCache(1169, 26817, 6); }
        public static string LN() { return Cache[1170] ?? DecodeAndCache(1170, 26823, 8); }
        public static string Ln() { return Cache[1171] ?? DecodeAndCache(1171, 26831, 105); }
        public static string LO() { return Cache[1172] ?? DecodeAndCache(1172, 26936, 15); }
        public static string Lo() { return Cache[1173] ?? DecodeAndCache(1173, 26951, 12); }
        public static string LP() { return Cache[1174] ?? DecodeAndCache(1174, 26963, 49); }
        public static string Lp() { return Cache[1175] ?? DecodeAndCache(1175, 27012, 8); }
        public static string LQ() { return Cache[1176] ?? DecodeAndCache(1176, 27020, 53); }
        public static string Lq() { return Cache[1177] ?? DecodeAndCache(1177, 27073, 349); }
        public static string LR() { return Cache[1178] ?? DecodeAndCache(1178, 27422, 29); }
        public static string Lr() { return Cache[1179] ?? DecodeAndCache(1179, 27451, 14); }
        public static string LS() { return Cache[1180] ?? DecodeAndCache(1180, 27465, 77); }
        public static string Ls() { return Cache[1181] ?? DecodeAndCache(1181, 27542, 25); }
        public static string LT() { return Cache[1182] ?? DecodeAndCache(1182, 27567, 86); }
        public static string Lt() { return Cache[1183] ?? DecodeAndCache(1183, 27653, 28); }
        public static string LU() { return Cache[1184] ?? DecodeAndCache(1184, 27681, 44); }
        public static string Lu() { return Cache[1185] ?? DecodeAndCache(1185, 27725, 42); }
        public static string LV() { return Cache[1186] ?? DecodeAndCache(1186, 27767, 291); }
        public static string Lv() { return Cache[1187] ?? DecodeAndCache(1187, 28058, 38); }
        public static string LW() { return Cache[1188] ?? DecodeAndCache(1188, 28096, 55); }
        public static string Lw() { return Cache[1189] ?? DecodeAndCache(1189, 28151, 33); }
        public static string LX() { return Cache[1190] ?? DecodeAndCache(1190, 28184, 15); }
        public static string Lx() { return Cache[1191] ?? DecodeAndCache(1191, 28199, 22); }
        public static string LY() { return Cache[1192] ?? DecodeAndCache(1192, 28221, 121); }
        public static string Ly() { return Cache[1193] ?? DecodeAndCache(1193, 28342, 68); }
        public static string LZ() { return Cache[1194] ?? DecodeAndCache(1194, 28410, 38); }
        public static string Lz() { return Cache[1195] ?? DecodeAndCache(1195, 28448, 13); }
        public static string lA() { return Cache[1196] ?? DecodeAndCache(1196, 28461, 46); }
        public static string la() { return Cache[1197] ?? DecodeAndCache(1197, 28507, 30); }
        public static string lB() { return Cache[1198] ?? DecodeAndCache(1198, 28537, 24); }
        public static string lb() { return Cache[1199] ?? DecodeAndCache(1199, 28561, 22); }
        public static string lC() { return Cache[1200] ?? DecodeAndCache(1200, 28583, 10); }
        public static string lc() { return Cache[1201] ?? DecodeAndCache(1201, 28593, 4); }
        public static string lD() { return Cache[1202] ?? DecodeAndCache(1202, 28597, 20); }
        public static string InsertIntoKeyword() { return Cache[1203] ?? DecodeAndCache(1203, 28617, 12); }
        public static string ValuesKeyword() { return Cache[1204] ?? DecodeAndCache(1204, 28629, 9); }
        public static string ColumnListOpen() { return Cache[1205] ?? DecodeAndCache(1205, 28638, 2); }
        public static string SelectKeyword() { return Cache[1206] ?? DecodeAndCache(1206, 28640, 7); }
        public static string FromKeyword() { return Cache[1207] ?? DecodeAndCache(1207, 28647, 6); }
        public static string DeleteFromKeyword() { return Cache[1208] ?? DecodeAndCache(1208, 28653, 12); }
        public static string UpdateKeyword() { return Cache[1209] ?? DecodeAndCache(1209, 28665, 7); }
        public static string SetKeyword() { return Cache[1210] ?? DecodeAndCache(1210, 28672, 4); }
        public static string ParameterPrefix() { return Cache[1211] ?? DecodeAndCache(1211, 28676, 1); }
        public static string NonKeyParameterPrefix() { return Cache[1212] ?? DecodeAndCache(1212, 28677, 5); }
        public static string ParameterAssignment() { return Cache[1213] ?? DecodeAndCache(1213, 28682, 2); }
        public static string UpdateAssignment() { return Cache[1214] ?? DecodeAndCache(1214, 28684, 6); }
        public static string InvalidIndexFormat() { return Cache[1215] ?? DecodeAndCache(1215, 28690, 44); }
        public static string NoFilterValueFormat() { return Cache[1216] ?? DecodeAndCache(1216, 28734, 36); }
        public static string NoKeyValueFormat() { return Cache[1217] ?? DecodeAndCache(1217, 28770, 42); }
        public static string NoNonKeyValueFormat() { return Cache[1218] ?? DecodeAndCache(1218, 28812, 36); }
        public static string NoInsertValueFormat() { return Cache[1219] ?? DecodeAndCache(1219, 28848, 41); }
        public static string NoUpdateValueFormat() { return Cache[1220] ?? DecodeAndCache(1220, 28889, 43); }
        public static string NoSelectRowFormat() { return Cache[1221] ?? DecodeAndCache(1221, 28932, 47); }
        public static string NoFilterRowFormat() { return Cache[1222] ?? DecodeAndCache(1222, 28979, 47); }
        public static string NoKeyRowFormat() { return Cache[1223] ?? DecodeAndCache(1223, 29026, 59); }
        public static string MissingKeyValueFormat() { return Cache[1224] ?? DecodeAndCache(1224, 29085, 41); }
        public static string MissingNonKeyValueFormat() { return Cache[1225] ?? DecodeAndCache(1225, 29126, 53); }
        public static string MissingInsertValueFormat() { return Cache[1226] ?? DecodeAndCache(1226, 29179, 53); }
        public static string MissingInsertColumnFormat() { return Cache[1227] ?? DecodeAndCache(1227, 29232, 59); }
        public static string MissingUpdateColumnFormat() { return Cache[1228] ?? DecodeAndCache(1228, 29291, 58); }
        public static string MissingKeyConditionFormat() { return Cache[1229] ?? DecodeAndCache(1229, 29349, 59); }
        public static string GetImageDataMarker() { return Cache[1230] ?? DecodeAndCache(1230, 29408, 8); }
        public static string GetImageDataPrefix() { return Cache[1231] ?? DecodeAndCache(1231, 29416, 22); }
        public static string GetEmptyImageMarker() { return Cache[1232] ?? DecodeAndCache(1232, 29438, 6); }
    }
}
