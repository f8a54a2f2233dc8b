-- Net2 Parking (020/021) on the Net2 server stand-in: a car park barrier (door controller 2001, reader 1 into "Car park A",
-- reader 2 out to "Outside"), the car park's counter user (FirstName 'Car park', Surname the area name, department Office),
-- two more Office users, a lost card, an operator of level 0 (the manager's only level; surname only, so that the
-- login name and the client's "Surname, FirstName" operator name agree: Parking admin, password park),
-- IO board inputs 3 and 4, and the car park's settings (capacity 2, intercom 700).
-- Not loaded by default: dotnet run --project stubs/Net2Server -- <port> stubs/Net2Server/seed-parking.sql
INSERT INTO Areas VALUES (10, 'Car park A', 0);
INSERT INTO Users (UserID, UserGUID, FirstName, Surname, ActivateDate, AccessLevelID, DepartmentID, PIN, LastUpdated) VALUES
    (10, '6f1c0e4a-0b1d-4c55-9d59-2c9d1d3b0010', 'Car park', 'Car park A', '2024-05-01 00:00:00', 0, 1, '', '2024-05-01 09:00:00'),
    (20, '6f1c0e4a-0b1d-4c55-9d59-2c9d1d3b0020', 'Carl', 'Cooper', '2024-05-01 00:00:00', 1, 1, '2020', '2024-05-01 09:00:00'),
    (21, '6f1c0e4a-0b1d-4c55-9d59-2c9d1d3b0021', 'Dana', 'Dean', '2024-05-01 00:00:00', 1, 1, '2121', '2024-05-01 09:00:00'),
    (22, '6f1c0e4a-0b1d-4c55-9d59-2c9d1d3b0022', '', 'Parking admin', '2024-05-01 00:00:00', 0, 0, '', '2024-05-01 09:00:00');
INSERT INTO Operators VALUES (22, 0, 'park', 'Parking admin');
INSERT INTO UserAccessLevels VALUES (20, 1), (21, 1);
INSERT INTO Tokens (UserID, TokenType, TokenValue, CardTypeID, IsLost) VALUES
    (20, 'Card', '10000020', 1, 0), (21, 'Card', '10000021', 1, 0), (2, 'Card', '10000098', 1, 1);
INSERT INTO Devices (ID, Address, Type, Status) VALUES (3, 2001, 1, 'Online');
INSERT INTO PeripheralNames VALUES (2001, 0, 'Car park barrier'), (2001, 1, 'Barrier in'), (2001, 2, 'Barrier out');
INSERT INTO Peripherals (PeripheralID, Address, SubAddress, PeripheralType, ReaderTypeID, KeypadTypeID, ToAreaID, FromAreaID, DefaultModeID) VALUES
    (10, 2001, 1, 1, 1, 1, 10, 1, 1), (11, 2001, 2, 1, 1, 1, 1, 10, 1);
INSERT INTO IOBoardInputs (IOBoardID, InputIndex, Name, IsPressed) VALUES (1, 3, 'Input 3', 0), (1, 4, 'Input 4', 0);
INSERT INTO ApplicationSettings VALUES ('Net2Parking', 'Areas', 'IntoAccess', 'bytes',
    'eyIxMCI6eyJDYXBhY2l0eSI6MiwiUmVwb3J0Ijp0cnVlLCJJbnRlcmNvbSI6NzAwLCJPdmVycmlkZSI6ZmFsc2V9fQ==');
