/*
 * Owns a UsersSet, registers its table, and converts the rows into MyUserType objects keyed by
 * user id. Callers fill rows through UsersDataSource, then call UsersList, which reads columns by
 * the indexes fixed in UsersSet.UserDataTable. A new dictionary and new user objects are built on
 * each call.
 */
using System.Collections.Generic;
using AcuClient;
namespace Net2Base.Net2Proxy
{
    public class UsersType : IUsers
    {
        #region Public Methods

        public UsersSet UsersDataSource => _data;

        public Dictionary<int, IUserView> UsersList()
        {
            Dictionary<int, IUserView> users = new Dictionary<int, IUserView>();
            // Tables[0] is the user table added in the constructor.
            foreach (System.Data.DataRow userRow in _data.Tables[0].Rows)
            {
                int userId = RowValueReader.GetInt(userRow, 0, -1);
                // Rows whose id comes back as the -1 fallback or any negative value are skipped.
                // For a repeated id, only the first row becomes a user.
                if (userId >= 0 && !users.ContainsKey(userId))
                {
                    string firstName = RowValueReader.GetString(userRow, 1, "");
                    string surname = RowValueReader.GetString(userRow, 3, "");

                    // string.Join puts ", " between the two parts. For example, surname "Surname"
                    // and first name "First" give "Surname, First". An empty first name still
                    // leaves the separator: "Surname, ".
                    string displayName = string.Join(", ", surname, firstName);

                    // Each fallback argument is what the field gets when RowValueReader cannot use
                    // the cell. Columns 18, 19, 36, 37 and 41 are not read, and UserImage is left
                    // unset.
                    MyUserType user = new MyUserType
                    {
                        UserId = userId,
                        FirstName = firstName,
                        MiddleName = RowValueReader.GetString(userRow, 2, ""),
                        Surname = surname,
                        ActivationDate = RowValueReader.GetDateTime(userRow, 4, System.DateTime.Now, false),
                        AccessLevelId = RowValueReader.GetInt(userRow, 5, -1),
                        AccessLevel = RowValueReader.GetString(userRow, 6, ""),
                        Active = RowValueReader.GetBool(userRow, 7, false),
                        DepartmentId = RowValueReader.GetInt(userRow, 8, -1),
                        Department = RowValueReader.GetString(userRow, 9, ""),
                        LastAreaId = RowValueReader.GetInt(userRow, 10, -1),
                        LastArea = RowValueReader.GetString(userRow, 11, ""),
                        AntiPassbackUser = RowValueReader.GetBool(userRow, 12, false),
                        AlarmUser = RowValueReader.GetBool(userRow, 13, false),
                        Picture = RowValueReader.GetString(userRow, 14, ""),
                        PIN = RowValueReader.GetString(userRow, 15, ""),
                        Telephone = RowValueReader.GetString(userRow, 16, ""),
                        Extension = RowValueReader.GetString(userRow, 17, ""),
                        ExpiryDate = RowValueReader.GetDateTime(userRow, 20, ProxyConstants.NEVER_EXPIRES_DATE, false),
                        Fax = RowValueReader.GetString(userRow, 21, ""),
                        Field1_100 = RowValueReader.GetString(userRow, 22, ""),
                        Field2_100 = RowValueReader.GetString(userRow, 23, ""),
                        Field3_50 = RowValueReader.GetString(userRow, 24, ""),
                        Field4_50 = RowValueReader.GetString(userRow, 25, ""),
                        Field5_50 = RowValueReader.GetString(userRow, 26, ""),
                        Field6_50 = RowValueReader.GetString(userRow, 27, ""),
                        Field7_50 = RowValueReader.GetString(userRow, 28, ""),
                        Field8_50 = RowValueReader.GetString(userRow, 29, ""),
                        Field9_50 = RowValueReader.GetString(userRow, 30, ""),
                        Field10_50 = RowValueReader.GetString(userRow, 31, ""),
                        Field11_50 = RowValueReader.GetString(userRow, 32, ""),
                        Field12_50 = RowValueReader.GetString(userRow, 33, ""),
                        Field13_Memo = RowValueReader.GetString(userRow, 34, ""),
                        Field14_50 = RowValueReader.GetString(userRow, 35, ""),
                        LastAccessTime = RowValueReader.GetDateTime(userRow, 38, System.DateTime.MinValue, false),
                        UserGuid = RowValueReader.GetGuid(userRow, 39, System.Guid.Empty),
                        LastUpdated = RowValueReader.GetDateTime(userRow, 40, System.DateTime.MinValue, false),
                        Global = RowValueReader.GetBool(userRow, 42, false),
                        UserName = RowValueReader.GetString(userRow, 43, ""),
                        DisplayName = displayName
                    };

                    users.Add(userId, user);
                }
            }
            return users;
        }
        #endregion Public Methods

        #region Private Fields

        private readonly UsersSet _data;
        #endregion Private Fields

        #region Public Constructors

        public UsersType()
        {
            _data = new UsersSet();
            // Registers the user table so that UsersList can find it at Tables[0].
            _data.Tables.Add(_data.User);
        }
        #endregion Public Constructors

    }
}
