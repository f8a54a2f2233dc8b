-- Master of the MultiSync tests (given to stubs/Net2Server after its schema): a department, an access level and a user
-- with a card more than the seed, and one user-details event (type 570), from which the event poller starts.
INSERT INTO Departments VALUES (3, 'Sales');
INSERT INTO AccessLevels VALUES (3, 'Sales hours');
INSERT INTO Users (UserID, FirstName, Surname, ActivateDate, AccessLevelID, DepartmentID, PIN, Telephone, LastUpdated)
    VALUES (4, 'Carol', 'Clark', '2024-06-01 00:00:00', 3, 3, '4321', '555-0104', '2024-06-01 09:00:00');
INSERT INTO UserAccessLevels VALUES (4, 3);
INSERT INTO Tokens (UserID, TokenType, TokenValue, CardTypeID) VALUES (4, 'Card', '10000004', 1);
INSERT INTO Events (EventTime, EventTypeID, EventSubTypeID, EventDetails) VALUES ('2024-06-01 09:00:00', 570, 590, 'Carol Clark');
