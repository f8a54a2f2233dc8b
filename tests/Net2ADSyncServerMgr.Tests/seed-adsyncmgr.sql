-- Net2 rows of the AD sync manager's tests (passed to stubs/Net2Server after the port): a derived access level and a
-- Net2 user set inactive by the sync.
INSERT INTO AccessLevels VALUES (3, 'DR_AL_1');
INSERT INTO Users (UserID, FirstName, Surname, ActivateDate, AccessLevelID, DepartmentID, Active, Field12_50, Field14_50) VALUES
    (4, 'Ivy', 'Inactive', '2024-05-01 00:00:00', 2, 2, 0, 'iinactive', 'AD_SYNCED');
