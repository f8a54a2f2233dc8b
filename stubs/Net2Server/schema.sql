-- Stand-in for the Net2 server's database (SQL Server in the real product): the tables and views the suite's SQL names,
-- loaded into SQLite by stubs/Net2Server at start, with a few seed rows. Dates are text 'yyyy-MM-dd HH:mm:ss'; flags are 0/1.

CREATE TABLE Departments (DepartmentID INTEGER PRIMARY KEY, DepartmentName TEXT COLLATE NOCASE NOT NULL);
CREATE TABLE AccessLevels (AccessLevelID INTEGER PRIMARY KEY, AccessLevelName TEXT COLLATE NOCASE NOT NULL);
CREATE TABLE Areas (AreaID INTEGER PRIMARY KEY, AreaName TEXT COLLATE NOCASE, OutsideWorld INTEGER DEFAULT 0);
CREATE TABLE Timezones (TimezoneID INTEGER PRIMARY KEY, Name TEXT COLLATE NOCASE NOT NULL);
CREATE TABLE TimeSlots (SlotID INTEGER PRIMARY KEY, TimezoneID INTEGER NOT NULL, Day INTEGER NOT NULL, StartTime TEXT, EndTime TEXT);
CREATE TABLE AccessLevelDetail (AccessLevelID INTEGER NOT NULL, AreaID INTEGER NOT NULL, TimezoneID INTEGER NOT NULL);

CREATE TABLE Users (
    UserID INTEGER PRIMARY KEY, UserGUID TEXT, FirstName TEXT COLLATE NOCASE, MiddleName TEXT COLLATE NOCASE, Surname TEXT COLLATE NOCASE,
    ExpiryDate TEXT, ActivateDate TEXT, PIN TEXT, AccessLevelID INTEGER DEFAULT 0, DepartmentID INTEGER DEFAULT 0, Active INTEGER DEFAULT 1,
    Telephone TEXT, Extension TEXT, Fax TEXT, Field1_100 TEXT, Field2_100 TEXT, Field3_50 TEXT, Field4_50 TEXT, Field5_50 TEXT,
    Field6_50 TEXT, Field7_50 TEXT, Field8_50 TEXT, Field9_50 TEXT, Field10_50 TEXT, Field11_50 TEXT, Field12_50 TEXT,
    Field13_Memo TEXT, Field14_50 TEXT, LastAccessTime TEXT, LastKnownLocation TEXT, AntiPassbackUser INTEGER DEFAULT 0,
    AlarmUser INTEGER DEFAULT 0, LockdownExempt INTEGER DEFAULT 0, StaffCategoryID INTEGER DEFAULT 0, LastUpdated TEXT,
    Deleted INTEGER DEFAULT 0);
CREATE TABLE UserAccessLevels (UserID INTEGER NOT NULL, AccessLevelID INTEGER NOT NULL);
CREATE TABLE UserIndividualAreas (UserID INTEGER NOT NULL, AreaID INTEGER NOT NULL, TimezoneID INTEGER NOT NULL);
CREATE TABLE UserImages (UserID INTEGER PRIMARY KEY, ImageData TEXT);
CREATE TABLE TemporaryAccess (UserID INTEGER PRIMARY KEY, AccessLevelID INTEGER, ExpiryDateTime TEXT);
CREATE TABLE CustomFieldNames (FieldID INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE Operators (UserID INTEGER PRIMARY KEY, OperatorLevel INTEGER NOT NULL, Password TEXT NOT NULL, Rights TEXT);

-- Tokens: cards (TokenType 'Card') and licence plates (TokenType 'LicencePlate'); Cards and Vehicles are views over it.
CREATE TABLE Tokens (TokenID INTEGER PRIMARY KEY, UserID INTEGER NOT NULL, TokenType TEXT NOT NULL, TokenValue TEXT NOT NULL,
    CardTypeID INTEGER DEFAULT 1, IsLost INTEGER DEFAULT 0);
CREATE TABLE CardTypes (CardTypeID INTEGER PRIMARY KEY, Name TEXT, Description TEXT);

CREATE TABLE Devices (
    ID INTEGER PRIMARY KEY, Address INTEGER NOT NULL, Type INTEGER DEFAULT 1, CommPort INTEGER DEFAULT 0, Active INTEGER DEFAULT 1,
    FirmwareVersion INTEGER DEFAULT 0, FirmwareChecksum TEXT, Status TEXT, FireAlarmReport INTEGER DEFAULT 0, FireAlarmName TEXT,
    CameraName TEXT, ShowPSUStatus INTEGER DEFAULT 0, ShowTamperStatus INTEGER DEFAULT 0, ShowContactStatus INTEGER DEFAULT 0,
    AlarmInput INTEGER DEFAULT 0, AlarmOutput INTEGER DEFAULT 0, AlarmArmingPeriod INTEGER DEFAULT 0, OpenAfter3 INTEGER DEFAULT 0,
    StatusFlag INTEGER DEFAULT 14, PollingSlot INTEGER DEFAULT 0, IsACUAccessible INTEGER DEFAULT 1, FirmwareUpdateMode INTEGER DEFAULT 0,
    FirmwareUpdatePending INTEGER DEFAULT 0, WaitForValidAccess INTEGER DEFAULT 0, SoundFireAlarm INTEGER DEFAULT 0,
    SilentOperation INTEGER DEFAULT 0, Revision INTEGER DEFAULT 0, Deleted INTEGER DEFAULT 0);
CREATE TABLE PeripheralNames (SerialNumber INTEGER NOT NULL, SubAddress INTEGER NOT NULL, PeripheralName TEXT COLLATE NOCASE);
CREATE TABLE ReaderTypes (ReaderTypeID INTEGER PRIMARY KEY, ReaderType TEXT);
CREATE TABLE KeypadTypes (KeypadTypeID INTEGER PRIMARY KEY, KeypadType TEXT);
CREATE TABLE Peripherals (
    PeripheralID INTEGER PRIMARY KEY, Address INTEGER NOT NULL, SubAddress INTEGER NOT NULL, PeripheralType INTEGER DEFAULT 1,
    ReaderTypeID INTEGER DEFAULT 0, KeypadTypeID INTEGER DEFAULT 0, ToAreaID INTEGER DEFAULT 0, FromAreaID INTEGER DEFAULT 0,
    DefaultModeID INTEGER DEFAULT 0, ReaderAction INTEGER DEFAULT 0, SignalStrength INTEGER DEFAULT 0);
CREATE TABLE IOBoards (IOBoardID INTEGER PRIMARY KEY, Name TEXT, MACAddress TEXT);
CREATE TABLE IOBoardInputs (InputID INTEGER PRIMARY KEY, IOBoardID INTEGER NOT NULL, InputIndex INTEGER NOT NULL, Name TEXT, IsPressed INTEGER DEFAULT 0);
CREATE TABLE IOBoardOutputs (OutputID INTEGER PRIMARY KEY, IOBoardID INTEGER NOT NULL, OutputIndex INTEGER NOT NULL, Name TEXT, IsEnergised INTEGER DEFAULT 0);
CREATE TABLE Cameras (CameraID INTEGER PRIMARY KEY, Name TEXT, URL TEXT, Comment TEXT, Type INTEGER, cam_parent_id INTEGER);
CREATE TABLE SiteGraphics (SiteGraphicID INTEGER PRIMARY KEY, ImageName TEXT, Name TEXT);
CREATE TABLE SiteGraphicIcons (SiteGraphicIconID INTEGER PRIMARY KEY, SiteGraphicID INTEGER, IconType INTEGER, IconSize INTEGER,
    X INTEGER, Y INTEGER, Name TEXT, NamePosition INTEGER, ID INTEGER, ShowName INTEGER, ShowID INTEGER, ShowStatus INTEGER,
    ShowLastEvent INTEGER, ShowOnAlarm INTEGER);

CREATE TABLE EventTypes (EventTypeID INTEGER PRIMARY KEY, EventTypeDescription TEXT);
CREATE TABLE EventSubTypes (EventSubTypeID INTEGER PRIMARY KEY, EventSubTypeDescription TEXT);
CREATE TABLE Events (EventID INTEGER PRIMARY KEY, EventTime TEXT NOT NULL, EventTypeID INTEGER NOT NULL, EventSubTypeID INTEGER DEFAULT 0,
    SerialNumber INTEGER DEFAULT 0, SubAddress INTEGER DEFAULT 0, UserID INTEGER, CardNumber INTEGER, EventDetails TEXT,
    LinkedEventID INTEGER, IOBoardID INTEGER, InputID INTEGER, OutputID INTEGER, Priority INTEGER DEFAULT 0);
-- as Net2: an access-permitted event of a user (types 15, 20, 22, 26, 27, 30, 110) becomes the user's LastAccessTime
CREATE TRIGGER EventsLastAccess AFTER INSERT ON Events WHEN NEW.UserID IS NOT NULL AND NEW.EventTypeID IN (15, 20, 22, 26, 27, 30, 110)
BEGIN UPDATE Users SET LastAccessTime = NEW.EventTime WHERE UserID = NEW.UserID; END;
CREATE TABLE DoorStatusEvents (ID INTEGER PRIMARY KEY, DoorID INTEGER NOT NULL, StatusFlag INTEGER NOT NULL);

CREATE TABLE Languages (LanguageID INTEGER PRIMARY KEY, Name TEXT, Active INTEGER DEFAULT 0);
CREATE TABLE Version (ApplicationVersion TEXT, DatabaseVersion TEXT, InstallDate TEXT);
CREATE TABLE ApplicationSettings (Application TEXT COLLATE NOCASE, Setting TEXT COLLATE NOCASE, UserName TEXT COLLATE NOCASE,
    ValueType TEXT, Value TEXT, PRIMARY KEY (Application, Setting, UserName));
-- The answers of server/features and server/properties: one row each, a column per JSON name (flags 0/1).
CREATE TABLE ServerFeatures (rollCallEnabled INTEGER, enableAPB INTEGER, securityLockdownEnabled INTEGER, useAdvancedPermissions INTEGER);
CREATE TABLE ServerProperties (lcid TEXT, pinLength INTEGER, inactiveSessionTimeout INTEGER);

CREATE VIEW UsersEx AS
SELECT u.UserID, u.UserGUID, u.FirstName, u.MiddleName, u.Surname, TRIM(IFNULL(u.FirstName, '') || ' ' || IFNULL(u.Surname, '')) AS UserName,
    u.ExpiryDate, u.ActivateDate, u.PIN, al.AccessLevelName, u.AccessLevelID, u.DepartmentID, d.DepartmentName, u.Active,
    u.Telephone, u.Extension, u.Fax, u.Field1_100, u.Field2_100, u.Field3_50, u.Field4_50, u.Field5_50, u.Field6_50, u.Field7_50,
    u.Field8_50, u.Field9_50, u.Field10_50, u.Field11_50, u.Field12_50, u.Field13_Memo, u.Field14_50, u.LastAccessTime,
    u.LastKnownLocation, u.AntiPassbackUser, u.AlarmUser, u.LockdownExempt, u.StaffCategoryID, u.LastUpdated
FROM Users u LEFT JOIN AccessLevels al ON al.AccessLevelID = u.AccessLevelID LEFT JOIN Departments d ON d.DepartmentID = u.DepartmentID
WHERE u.Deleted = 0;

CREATE VIEW Cards AS
SELECT TokenID AS CardID, CAST(TokenValue AS INTEGER) AS CardNumber, UserID, CardTypeID, IsLost AS LostCard FROM Tokens WHERE TokenType = 'Card';
CREATE VIEW Vehicles AS
SELECT TokenID AS VehicleID, UserID, TokenValue AS VehicleIndex, UPPER(REPLACE(TokenValue, ' ', '')) AS VehicleIndexKey, 0 AS VehicleWiegandID
FROM Tokens WHERE TokenType = 'LicencePlate';

CREATE VIEW EventsEx AS
SELECT e.EventID, e.EventTime, e.UserID, u.FirstName, u.MiddleName, u.Surname, e.SerialNumber, e.SubAddress, pn.PeripheralName,
    e.EventTypeID, et.EventTypeDescription, e.EventSubTypeID, est.EventSubTypeDescription, e.EventDetails, e.CardNumber,
    e.LinkedEventID, e.IOBoardID, e.InputID, e.OutputID, e.Priority, IFNULL(dv.Deleted, 0) AS DeviceDeleted
FROM Events e LEFT JOIN Users u ON u.UserID = e.UserID LEFT JOIN PeripheralNames pn ON pn.SerialNumber = e.SerialNumber AND pn.SubAddress = e.SubAddress
    LEFT JOIN EventTypes et ON et.EventTypeID = e.EventTypeID LEFT JOIN EventSubTypes est ON est.EventSubTypeID = e.EventSubTypeID
    LEFT JOIN Devices dv ON dv.Address = e.SerialNumber;

-- Seed
INSERT INTO Version VALUES ('7.1.17000.0', '7.1.17000.0', '2024-05-01 09:00:00');
INSERT INTO ServerFeatures VALUES (0, 1, 1, 0);
INSERT INTO ServerProperties VALUES ('en-GB', 4, 30);
INSERT INTO Languages VALUES (2057, 'English (United Kingdom)', 1), (1033, 'English (USA)', 0);
INSERT INTO Departments VALUES (1, 'Office'), (2, 'Warehouse');
INSERT INTO Areas VALUES (1, 'Outside', 1), (2, 'Reception', 0), (3, 'Warehouse', 0);
INSERT INTO Timezones VALUES (1, 'Any time'), (2, 'Working hours');
INSERT INTO TimeSlots (TimezoneID, Day, StartTime, EndTime) VALUES
    (1, 1, '1900-01-01 00:00:00', '1900-01-01 23:59:00'), (1, 2, '1900-01-01 00:00:00', '1900-01-01 23:59:00'),
    (1, 3, '1900-01-01 00:00:00', '1900-01-01 23:59:00'), (1, 4, '1900-01-01 00:00:00', '1900-01-01 23:59:00'),
    (1, 5, '1900-01-01 00:00:00', '1900-01-01 23:59:00'), (1, 6, '1900-01-01 00:00:00', '1900-01-01 23:59:00'),
    (1, 7, '1900-01-01 00:00:00', '1900-01-01 23:59:00'),
    (2, 2, '1900-01-01 08:00:00', '1900-01-01 18:00:00'), (2, 3, '1900-01-01 08:00:00', '1900-01-01 18:00:00'),
    (2, 4, '1900-01-01 08:00:00', '1900-01-01 18:00:00'), (2, 5, '1900-01-01 08:00:00', '1900-01-01 18:00:00'),
    (2, 6, '1900-01-01 08:00:00', '1900-01-01 18:00:00');
INSERT INTO AccessLevels VALUES (0, 'No access'), (1, 'All hours, all doors'), (2, 'Working hours');
INSERT INTO AccessLevelDetail VALUES (1, 2, 1), (1, 3, 1), (2, 2, 2);
INSERT INTO CustomFieldNames VALUES (1, 'Address 1'), (2, 'Address 2'), (3, 'Town'), (4, 'County'), (5, 'Postcode'), (6, 'Home telephone'),
    (7, 'Home fax'), (8, 'Mobile'), (9, 'Email'), (10, 'Position'), (11, 'Start date'), (12, 'Car registration'), (13, 'Notes'),
    (14, 'Personnel number');
INSERT INTO Users (UserID, UserGUID, FirstName, Surname, ActivateDate, ExpiryDate, AccessLevelID, DepartmentID, PIN, LastUpdated) VALUES
    (1, '6f1c0e4a-0b1d-4c55-9d59-2c9d1d3b0001', 'System', 'engineer', '2024-05-01 00:00:00', NULL, 1, 0, '', '2024-05-01 09:00:00'),
    (2, '6f1c0e4a-0b1d-4c55-9d59-2c9d1d3b0002', 'Alice', 'Archer', '2024-05-01 00:00:00', NULL, 1, 1, '1234', '2024-05-01 09:00:00'),
    (3, '6f1c0e4a-0b1d-4c55-9d59-2c9d1d3b0003', 'Bob', 'Baker', '2024-05-01 00:00:00', '2030-12-31 00:00:00', 2, 2, '', '2024-05-01 09:00:00');
UPDATE Users SET Field14_50 = 'P0002', Field9_50 = 'alice@example.org' WHERE UserID = 2;
UPDATE Users SET Field14_50 = 'P0003' WHERE UserID = 3;
INSERT INTO UserAccessLevels VALUES (1, 1), (2, 1), (3, 2);
INSERT INTO Operators VALUES (1, 3, 'net2', 'System engineer');
INSERT INTO CardTypes VALUES (1, 'Net2 card', 'Net2 proximity card'), (7, 'Licence plate', 'Vehicle licence plate');
INSERT INTO Tokens (UserID, TokenType, TokenValue, CardTypeID) VALUES (2, 'Card', '10000002', 1), (3, 'Card', '10000003', 1), (3, 'LicencePlate', 'AB12 CDE', 7);
INSERT INTO Devices (ID, Address, Type, Status) VALUES (1, 1001, 1, 'Online'), (2, 1002, 1, 'Online');
INSERT INTO PeripheralNames VALUES (1001, 0, 'Front door'), (1001, 1, 'Front door reader'), (1001, 2, 'Front door exit'),
    (1002, 0, 'Warehouse door'), (1002, 1, 'Warehouse reader');
INSERT INTO ReaderTypes VALUES (1, 'Proximity'), (2, 'Licence plate camera');
INSERT INTO KeypadTypes VALUES (0, 'None'), (1, 'Keypad');
INSERT INTO Peripherals (Address, SubAddress, PeripheralType, ReaderTypeID, KeypadTypeID, ToAreaID, FromAreaID) VALUES
    (1001, 1, 1, 1, 1, 2, 1), (1001, 2, 1, 1, 0, 1, 2), (1002, 1, 1, 1, 0, 3, 2);
INSERT INTO IOBoards VALUES (1, 'IO board 1', '00:11:22:33:44:55');
INSERT INTO IOBoardInputs (IOBoardID, InputIndex, Name, IsPressed) VALUES (1, 1, 'Input 1', 0), (1, 2, 'Input 2', 1);
INSERT INTO IOBoardOutputs (IOBoardID, OutputIndex, Name, IsEnergised) VALUES (1, 1, 'Output 1', 0), (1, 2, 'Output 2', 0);
INSERT INTO EventTypes VALUES (20, 'Access permitted'), (23, 'Access denied - invalid card'), (28, 'Door opened'), (29, 'Door relocked'),
    (60, 'Relay toggled'), (70, 'Time and attendance'), (83, 'Alarm silenced'), (550, 'Operator'), (570, 'User details'),
    (576, 'Antipassback'), (580, 'Door open requested'), (590, 'Lockdown initiated'), (591, 'Lockdown ended');
INSERT INTO EventSubTypes VALUES (0, ''), (30, 'Clock in'), (31, 'Clock out');
INSERT INTO Events (EventTime, EventTypeID, EventSubTypeID, SerialNumber, SubAddress, UserID, CardNumber, EventDetails) VALUES
    ('2024-05-02 08:01:00', 20, 0, 1001, 1, 2, 10000002, ''),
    ('2024-05-02 08:05:00', 20, 0, 1002, 1, 3, 10000003, ''),
    ('2024-05-02 08:10:00', 23, 0, 1001, 1, NULL, 55555555, '');
