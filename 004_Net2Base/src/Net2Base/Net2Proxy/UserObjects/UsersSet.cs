/*
 * A DataSet with a 44-column user table and a helper that writes one complete row by position. The
 * constructor only creates the table; UsersType adds it to Tables and then reads rows back by
 * column index. The order of the columns is therefore a contract shared by the constructor,
 * AddUserRow and UsersType.UsersList. Inserting or moving a column shifts every later index in all
 * three.
 */
using System;
using System.Data;

namespace Net2Base.Net2Proxy
{
    public class UsersSet : DataSet
    {
        #region Public Properties

        /// <summary>
        /// Exposes the table so callers can add rows before or after it is registered.
        /// </summary>
        public UserDataTable User { get; set; }
        #endregion Public Properties

        #region Public Constructors

        #endregion Public Constructors

        #region Public Methods

        public UsersSet()
        {
            // The table is not added to Tables here; UsersType does that. A caller that needs
            // Tables[0] must register it first.
            User = new UserDataTable();
        }

        #endregion Public Methods

        #region Public Classes

        // ProxyGetAllUsers.sql
        public class UserDataTable : DataTable
        {
            #region Public Constructors

            #endregion Public Constructors

            #region Public Methods

            /// <summary>
            /// Indexes run from 0 (UserID) to 43 (UserName). UsersType reads most of them by those
            /// numbers.
            /// </summary>
            public UserDataTable()
            {
                // Index 0. UsersType treats this as the user key and skips any row whose id falls
                // back to -1.
                Columns.Add("UserID", typeof(int));
                Columns.Add("FirstName", typeof(string));
                Columns.Add("MiddleName", typeof(string));
                Columns.Add("Surname", typeof(string));
                // Index 4. UsersType passes DateTime.Now as the fallback for this column.
                Columns.Add("ActivateDate", typeof(DateTime));
                Columns.Add("AccessLevelID", typeof(int));
                Columns.Add("AccessLevelName", typeof(string));
                Columns.Add("Active", typeof(bool));
                Columns.Add("DepartmentID", typeof(int));
                Columns.Add("DepartmentName", typeof(string));
                Columns.Add("LastAreaID", typeof(int));
                Columns.Add("LastArea", typeof(string));
                Columns.Add("AntiPassbackUser", typeof(bool));
                Columns.Add("AlarmUser", typeof(bool));
                Columns.Add("Picture", typeof(string));
                Columns.Add("PIN", typeof(string));
                Columns.Add("Telephone", typeof(string));
                Columns.Add("Extension", typeof(string));
                // Indexes 18 and 19 (CardNo, CardTypeID) are stored but not read by UsersType.
                Columns.Add("CardNo", typeof(int));
                Columns.Add("CardTypeID", typeof(int));
                Columns.Add("ExpiryDate", typeof(DateTime));
                Columns.Add("Fax", typeof(string));
                Columns.Add("Field1_100", typeof(string));
                Columns.Add("Field2_100", typeof(string));
                Columns.Add("Field3_50", typeof(string));
                Columns.Add("Field4_50", typeof(string));
                Columns.Add("Field5_50", typeof(string));
                Columns.Add("Field6_50", typeof(string));
                Columns.Add("Field7_50", typeof(string));
                Columns.Add("Field8_50", typeof(string));
                Columns.Add("Field9_50", typeof(string));
                Columns.Add("Field10_50", typeof(string));
                Columns.Add("Field11_50", typeof(string));
                Columns.Add("Field12_50", typeof(string));
                Columns.Add("Field13_Memo", typeof(string));
                Columns.Add("Field14_50", typeof(string));
                // Indexes 36 and 37 (IsAccessLevelUser, ImageData) are not mapped by UsersType,
                // and neither is LockDownExempt at 41.
                Columns.Add("IsAccessLevelUser", typeof(bool));
                Columns.Add("ImageData", typeof(string));
                Columns.Add("LastAccessTime", typeof(DateTime));
                // Index 39, read by UsersType with Guid.Empty as the fallback.
                Columns.Add("UserGUID", typeof(Guid));
                Columns.Add("LastUpdated", typeof(DateTime));
                Columns.Add("LockDownExempt", typeof(bool));
                Columns.Add("Global", typeof(bool));
                // Index 43, the last column; AddUserRow's last argument goes here.
                Columns.Add("UserName", typeof(string));
            }

            /// <summary>
            /// Takes all 44 values in column order, so every column is filled. Value-type
            /// parameters cannot be null, so a row added this way has no missing dates, ids or
            /// flags; string arguments may still be null.
            /// </summary>
            public void AddUserRow(int userID, string firstName, string middleName, string surname, DateTime activateDate, int accessLevelID, string accessLevelName, bool active, int departmentID, string departmentName, int lastAreaID, string lastArea, bool antiPassbackUser, bool alarmUser, string picture, string pin, string telephone, string extension, int cardNo, int cardTypeID, DateTime expiryDate, string fax, string field1_100, string field2_100, string field3_50, string field4_50, string field5_50, string field6_50, string field7_50, string field8_50, string field9_50, string field10_50, string field11_50, string field12_50, string field13_Memo, string field14_50, bool isAccessLevelUser, string imageData, DateTime lastAccessTime, Guid userGUID, DateTime lastUpdated, bool lockDownExempt, bool global, string userName)
            {
                // NewRow builds a row with this table's schema but does not attach it until
                // Rows.Add.
                DataRow row = NewRow();
                row[0] = userID;
                row[1] = firstName;
                row[2] = middleName;
                row[3] = surname;
                row[4] = activateDate;
                row[5] = accessLevelID;
                row[6] = accessLevelName;
                row[7] = active;
                row[8] = departmentID;
                row[9] = departmentName;
                row[10] = lastAreaID;
                row[11] = lastArea;
                row[12] = antiPassbackUser;
                row[13] = alarmUser;
                row[14] = picture;
                row[15] = pin;
                row[16] = telephone;
                row[17] = extension;
                row[18] = cardNo;
                row[19] = cardTypeID;
                row[20] = expiryDate;
                row[21] = fax;
                row[22] = field1_100;
                row[23] = field2_100;
                row[24] = field3_50;
                row[25] = field4_50;
                row[26] = field5_50;
                row[27] = field6_50;
                row[28] = field7_50;
                row[29] = field8_50;
                row[30] = field9_50;
                row[31] = field10_50;
                row[32] = field11_50;
                row[33] = field12_50;
                row[34] = field13_Memo;
                row[35] = field14_50;
                row[36] = isAccessLevelUser;
                row[37] = imageData;
                row[38] = lastAccessTime;
                row[39] = userGUID;
                row[40] = lastUpdated;
                row[41] = lockDownExempt;
                row[42] = global;
                row[43] = userName;

                // The row joins the table only here, so a failure in an earlier assignment leaves
                // the table unchanged.
                Rows.Add(row);
            }

            #endregion Public Methods
        }

        #endregion Public Classes
    }
}
