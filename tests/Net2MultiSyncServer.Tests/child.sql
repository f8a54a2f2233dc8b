-- Child of the MultiSync tests (given to stubs/Net2Server after its schema): its own user, without the seed's users,
-- the Warehouse department and the Working hours access level.
DELETE FROM Tokens WHERE UserID IN (2, 3);
DELETE FROM UserAccessLevels WHERE UserID IN (2, 3);
DELETE FROM Users WHERE UserID IN (2, 3);
DELETE FROM AccessLevelDetail WHERE AccessLevelID = 2;
DELETE FROM AccessLevels WHERE AccessLevelID = 2;
DELETE FROM Departments WHERE DepartmentID = 2;
INSERT INTO Users (UserID, FirstName, Surname, AccessLevelID, DepartmentID, LastUpdated) VALUES (10, 'Dave', 'Dunn', 1, 1, '2024-06-01 09:00:00');
INSERT INTO UserAccessLevels VALUES (10, 1);
INSERT INTO Tokens (UserID, TokenType, TokenValue, CardTypeID) VALUES (10, 'Card', '10000010', 1);
-- An operator named by its surname only: OemProxyClient reads operator levels under "Surname, FirstName" while the
-- stand-in signs in "FirstName Surname"; both are "Sync operator" here.
INSERT INTO Users (UserID, FirstName, Surname, AccessLevelID, LastUpdated) VALUES (20, '', 'Sync operator', 1, '2024-06-01 09:00:00');
INSERT INTO Operators VALUES (20, 3, 'net2', 'System engineer');
