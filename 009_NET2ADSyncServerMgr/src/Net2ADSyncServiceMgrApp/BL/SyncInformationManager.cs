/*
 * Reads and writes cardholder, card, department and timezone data by building SQL queries from
 * pooled strings, running them through the inherited QueryDb, and mapping the returned rows into
 * lists, dictionaries and user objects. UserRepository does most of the work: a typical method
 * formats a query, runs it, checks the DataSet with DataRowReader and reads columns by position.
 * Eight methods hold one shared instance lock around the query and its error read. Four user
 * readers share one 31-column row layout, and SaveUser sends the same fields back through the
 * inherited UpdateUserRecord. CardTypeEntry pairs a display name with a card type, and the two
 * comparers order candidate cardholders against an AD user and order AD users by one attribute.
 */
using System;
using System.Collections.Generic;
using System.Data;
using A;
using B;
using Net2ADSyncServer.DAO;
using Net2ADSyncServerMgr.DAO;
using DataRowReader = AcuClient.RowValueReader;
using a;
using ZallerenCard = Net2Base.DAO.PaxtonCard;
using Net2Base.DAO;
using StringTables;

namespace ADSync.Config
{
    /// <summary>
    /// Pairs a display name with a card type. The constructor sets both through the setters, which
    /// can also replace them later, and ToString returns only the name, so any code that formats an
    /// entry as text sees the name alone.
    /// </summary>
    public class CardTypeEntry
    {
        private string name;
        private Net2Base.DAO.CardType cardType;

        /// <summary>
        /// Name.</summary>
        public string Name() { return name; }
        public void SetName(string value) { name = value; }

        /// <summary>
        /// Type.</summary>
        public Net2Base.DAO.CardType CardType() { return cardType; }
        public void SetCardType(Net2Base.DAO.CardType value) { cardType = value; }

        /// <summary>
        /// Initializes a new instance with the given name and card type.</summary>
        /// <param name="Name">Name.</param>
        /// <param name="Type">Card type.</param>
        public CardTypeEntry(string Name, Net2Base.DAO.CardType Type)
        {
            SetName(Name);
            this.SetCardType(Type);
        }

        public override string ToString() { return Name(); }
    }

    /// <summary>
    /// Failures show up in different ways depending on the method. Most throw DataAccessException
    /// with GetLastError appended. GetNameIdMap and SaveUser log and return an empty or false
    /// result. GetTimezoneList throws a plain Exception for a bad row, so callers must handle each
    /// method on its own terms.
    /// </summary>
    public class UserRepository : AcuClient.AcuManager
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger("UserRepository");
        /// <summary>
        /// Instance-level lock. GetCardNames, FindUsers, FindUserId, FindUserIdByCode,
        /// FindUserIdByName, GetIdByParts, GetDefaultId and GetAllUsers run their query and failure
        /// check inside it, so among those calls the GetLastError text read after a failure follows
        /// the same call's query; the other methods query without it.
        /// </summary>
        private readonly object queryLock = new object();
        /// <summary>
        /// Section and key under which GetGroupedNames reads its JSON mapping through
        /// GetJsonSetting; both are resolved once, when the type is initialised.
        /// </summary>
        private static readonly string GroupSection = StringPool.GetString607();
        private static readonly string GroupKey = StringPool.GetString608();

        private static string EscapeSql(string value)
        {
            // Doubling every single quote lets the value sit inside a single-quoted SQL literal,
            // so O'Neil becomes O''Neil; null passes through as null and no other character is
            // changed.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Retrieves the list of all card names
        /// </summary>
        public List<string> GetCardNames()
        {
            List<string> list = new List<string>();
            string query = StringPool.GetString571();
            System.Data.DataSet dataSet = null;

            // Only the query and the failure check run under the lock; the rows are read after it
            // is released.
            lock (queryLock)
            {
                dataSet = QueryDb<Dictionary<string, string>>(query);
                // A null DataSet or one with no table counts as a failure, but an existing empty
                // table does not and yields an empty list.
                if (dataSet == null || dataSet.Tables.Count < 1)
                {
                    throw new DataAccessException(StringPool.GetString572() + GetLastError);
                }
            }

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                // The name is trimmed before the check, so a whitespace-only name counts as
                // missing and aborts the whole call with DataAccessException instead of being
                // skipped.
                string name = DataRowReader.GetString(row, 0, StringPool.GetString5()).Trim();
                if (string.IsNullOrEmpty(name) == true)
                {
                    throw new DataAccessException(StringPool.GetString573());
                }
                list.Add(name);
            }

            return list;
        }

        /// <summary>
        /// Retrieves the dictionary of names per group of the configured mapping
        /// </summary>
        public Dictionary<string, List<string>> GetGroupedNames()
        {
            // The mapping comes from settings as int keys to int lists. A missing setting returns
            // null, which callers must tell apart from an empty dictionary (no entry produced a
            // group name).
            Dictionary<int, List<int>> groups = GetJsonSetting<Dictionary<int, List<int>>>(UserRepository.GroupSection, UserRepository.GroupKey);
            if (groups == null)
            {
                return null;
            }

            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            string query = StringPool.GetString5();
            foreach (KeyValuePair<int, List<int>> pair in groups)
            {
                // The member ids are joined with a pooled separator and placed, together with the
                // formatted key, between pooled query fragments; an empty id list joins to an
                // empty string.
                string joined = string.Join(StringPool.GetString574(), pair.Value);
                query = string.Format(StringPool.GetString575(), pair.Key) + StringPool.GetString576() + joined + StringPool.GetString577();
                // Each mapping entry costs one query, and none of them take queryLock.
                System.Data.DataSet dataSet = QueryDb<QueryGetBaseAcessLevelsByDerivedAccessLevels>(query);

                List<string> list = new List<string>();
                string groupName = StringPool.GetString5();
                // A result with no rows adds nothing for this entry.
                if (DataRowReader.HasRows(dataSet, false) == true)
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        // The group name comes from column 0 of the first row whose column 0 is
                        // not the pooled default string; rows before it are skipped entirely. For
                        // rows (default, v1), (G, v2), (G, v2), (H, v3), the first row is skipped,
                        // the name becomes G and the list is [v2, v3]; H is ignored because only
                        // the first name counts.
                        if (groupName == StringPool.GetString5())
                        {
                            string name = DataRowReader.GetString(row, 0, StringPool.GetString5());
                            if (name == StringPool.GetString5())
                            {
                                continue;
                            }
                            groupName = name;
                        }
                        // Column 1 values equal to the pooled default string, or already in the
                        // list, are dropped; the list keeps first-seen order.
                        string value = DataRowReader.GetString(row, 1, StringPool.GetString5());
                        if (value != StringPool.GetString5() && !list.Contains(value))
                        {
                            list.Add(value);
                        }
                    }
                    if (groupName != StringPool.GetString5())
                    {
                        // Dictionary.Add throws ArgumentException if two mapping entries yield the
                        // same group name; an entry whose rows never give a name is left out.
                        result.Add(groupName, list);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Retrieves the dictionary of identities organised by name
        /// </summary>
        public Dictionary<string, int> GetNameIdMap()
        {
            Dictionary<string, int> result = new Dictionary<string, int>();
            string query = StringPool.GetString578();
            System.Data.DataSet dataSet = QueryDb<Dictionary<string, string>>(query);
            if (DataRowReader.HasRows(dataSet, true))
            {
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    // Column 1 becomes the key and column 0 the value (0 when unreadable); a
                    // repeated name makes Dictionary.Add throw ArgumentException.
                    result.Add(DataRowReader.GetString(row, 1), DataRowReader.GetInt(row, 0, 0));
                }
            }
            else
            {
                // An empty or failed result is not an error here: a warning with GetLastError is
                // logged and the empty dictionary is returned.
                Log.WarnFormat (StringPool.GetString579(), GetLastError);
            }
            return result;
        }

        /// <summary>
        /// Retrieves the dictionary of cards per cardholder ID
        /// </summary>
        public Dictionary<int, List<ZallerenCard>> GetZallerenCards(bool refresh = false)
        {
            // The loader is built over this repository instance, and refresh is passed through
            // unchanged.
            AdSync.UserCardLoader grouper = new AdSync.UserCardLoader (this);
            Dictionary<int, List<ZallerenCard>> result = grouper.GetCardsByNumber(refresh, false);
            // License plate cards are merged into the number-based result: an existing key gets
            // the plates appended, a new key takes the plate list itself. For {7: [c1]} plus
            // plates {7: [p1], 9: [p2]}, the result is {7: [c1, p1], 9: [p2]}.
            foreach (KeyValuePair<int, List<ZallerenCard>> pair in grouper.GetLicensePlateCards())
            {
                if (result.ContainsKey(pair.Key))
                {
                    result[pair.Key].AddRange(pair.Value);
                }
                else
                {
                    result[pair.Key] = pair.Value;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets a list of all timezones with their identities
        /// </summary>
        public List<ComboItem> GetTimezoneList()
        {
            List<ComboItem> list = new List<ComboItem>();
            string query = StringPool.GetString580();
            System.Data.DataSet dataSet = QueryDb<QueryGetValidTimezones>(query);
            // A result without rows is a DataAccessException carrying GetLastError.
            if (DataRowReader.HasRows(dataSet, true) == false)
            {
                throw new DataAccessException(StringPool.GetString581() + GetLastError);
            }
            foreach( DataRow row in dataSet.Tables[0].Rows)
            {
                // The id is read as nullable so that a NULL id is detected instead of silently
                // defaulting.
                int? id = DataRowReader.GetNullableInt(row, 0);
                string name = DataRowReader.GetString(row, 1, StringPool.GetString5());
                // A row with no id or an empty name throws a plain Exception, which a catch for
                // DataAccessException will not handle; no partial list is returned.
                if (id.HasValue == false || String.IsNullOrEmpty(name) == true)
                {
                    throw new Exception(StringPool.GetString582());
                }
                ComboItem record = new ComboItem();
                record.A(id.Value);
                record.A(name);
                list.Add(record);
            }
            return list;
        }

        /// <summary>
        /// Gets the names of all departments with a non-zero identity
        /// </summary>
        public List<string> GetDepartmentNames()
        {
            // Both department methods read the inherited GetDepartments result. This one drops
            // rows whose id is 0 or unreadable (GetInt falls back to 0), while GetDepartmentList
            // keeps them; for rows (0, A) and (3, B) this returns [B] and GetDepartmentList
            // returns both.
            System.Data.DataSet dataSet = GetDepartments();
            if (DataRowReader.HasRows(dataSet, true) == false)
            {
                throw new DataAccessException(StringPool.GetString583() + GetLastError);
            }
            List<string> list = new List<string>();
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                if (DataRowReader.GetInt(row, 0, 0) != 0)
                {
                    // The name is trimmed before the check, so a whitespace-only name on a
                    // non-zero row throws; names on skipped zero-id rows are never checked.
                    string name = DataRowReader.GetString(row, 1, StringPool.GetString5()).Trim();
                    if (String.IsNullOrEmpty(name) == true)
                    {
                        throw new DataAccessException(StringPool.GetString584());
                    }
                    list.Add(name);
                }
            }
            return list;
        }

        /// <summary>
        /// Gets a list of all departments with their identities
        /// </summary>
        public List<ComboItem> GetDepartmentList()
        {
            System.Data.DataSet dataSet = GetDepartments();
            if (DataRowReader.HasRows(dataSet, true) == false)
            {
                throw new DataAccessException(StringPool.GetString583() + GetLastError);
            }
            List<ComboItem> list = new List<ComboItem>();
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                // An unreadable id is kept as 0, and every row's trimmed name must be non-empty or
                // the call throws.
                int id = DataRowReader.GetInt(row, 0, 0);
                string name = DataRowReader.GetString(row, 1, StringPool.GetString5()).Trim();
                if (String.IsNullOrEmpty(name) == true)
                {
                    throw new DataAccessException(StringPool.GetString585());
                }
                ComboItem record = new ComboItem();
                record.A(id);
                record.A(name);
                list.Add(record);
            }
            return list;
        }

        /// <summary>
        /// Gets the list of users matching the given names
        /// </summary>
        /// <param name="FirstName">First name.</param>
        /// <param name="MiddleName">Middle name.</param>
        /// <param name="LastName">Last name.</param>
        /// <returns>List of Cardholder Infos.</returns>
        /// <exception cref="DataAccessException">If there is an error in the procedure call.</exception>
        public List<Net2UserInfo> FindUsers(string FirstName, string MiddleName, string LastName)
        {
            // Each name is quote-escaped before formatting. A null name reaches string.Format as
            // null, which it formats as an empty string.
            string query = string.Format(StringPool.GetString586(), EscapeSql(FirstName), EscapeSql(MiddleName), EscapeSql(LastName));
            List<Net2UserInfo> list = new List<Net2UserInfo>();

            // The query, the failure check and the whole row mapping run under queryLock.
            lock (queryLock)
            {
                System.Data.DataSet dataSet = QueryDb<QueryGetNet2UserInfo>(query);
                if (DataRowReader.HasRows(dataSet, true) == false)
                {
                    throw new DataAccessException(StringPool.GetString587() + GetLastError);
                }

                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    // This column layout is shared with GetUser, GetUsersById and GetAllUsers, so
                    // a column change must be made in all four. Column 0 is the id (-1 if
                    // unreadable), 1 to 3 the names, 4 the expiry (GetFirstDate if missing) and 5
                    // a nullable activation date. Column 6 is the PIN, which defaults to null so a
                    // missing PIN stays null. Columns 7 to 13 are access level name, department,
                    // phone fields and active, 14 to 27 custom fields, 28 and 29 flags, and 30 the
                    // access level id.
                    Net2UserInfo user = new Net2UserInfo(DataRowReader.GetInt(row, 0, -1))
                    {
                        FirstName = DataRowReader.GetString(row, 1, StringPool.GetString5()),
                        MiddleName = DataRowReader.GetString(row, 2, StringPool.GetString5()),
                        Surname = DataRowReader.GetString(row, 3, StringPool.GetString5()),
                        ExpiryDate = DataRowReader.GetDateTime(row, 4, GetFirstDate, false),
                        ActivationDate = DataRowReader.GetNullableDateTime(row, 5, false),
                        PinCode = DataRowReader.GetString(row, 6, null),
                        AccessLevelName = DataRowReader.GetString(row, 7, StringPool.GetString5()),
                        DepartmentId = DataRowReader.GetInt(row, 8, 0),
                        DepartmentName = DataRowReader.GetString(row, 9, StringPool.GetString5()),
                        Telephone = DataRowReader.GetString(row, 10, StringPool.GetString5()),
                        Extension = DataRowReader.GetString(row, 11, StringPool.GetString5()),
                        Fax = DataRowReader.GetString(row, 12, StringPool.GetString5()),
                        Active = DataRowReader.GetBool(row, 13, false),
                        Field1_100 = DataRowReader.GetString(row, 14, StringPool.GetString5()),
                        Field2_100 = DataRowReader.GetString(row, 15, StringPool.GetString5()),
                        Field3_50 = DataRowReader.GetString(row, 16, StringPool.GetString5()),
                        Field4_50 = DataRowReader.GetString(row, 17, StringPool.GetString5()),
                        Field5_50 = DataRowReader.GetString(row, 18, StringPool.GetString5()),
                        Field6_50 = DataRowReader.GetString(row, 19, StringPool.GetString5()),
                        Field7_50 = DataRowReader.GetString(row, 20, StringPool.GetString5()),
                        Field8_50 = DataRowReader.GetString(row, 21, StringPool.GetString5()),
                        Field9_50 = DataRowReader.GetString(row, 22, StringPool.GetString5()),
                        Field10_50 = DataRowReader.GetString(row, 23, StringPool.GetString5()),
                        Field11_50 = DataRowReader.GetString(row, 24, StringPool.GetString5()),
                        Field12_50 = DataRowReader.GetString(row, 25, StringPool.GetString5()),
                        Field13_Memo = DataRowReader.GetString(row, 26, StringPool.GetString5()),
                        Field14_50 = DataRowReader.GetString(row, 27, StringPool.GetString5()),
                        AntiPassbackUser = DataRowReader.GetBool(row, 28, false),
                        AlarmUser = DataRowReader.GetBool(row, 29, false),
                        AccessLevelId = DataRowReader.GetInt(row, 30, 0)
                    };
                    list.Add(user);
                }
            }

            return list;
        }

        /// <summary>
        /// Inserts a user in the system synchronously.
        /// </summary>
        /// <param name="info">Cardholder information.</param>
        public bool SaveUser(Net2UserInfo info)
        {
            // Custom field values are taken from info before the date defaults below are applied.
            string[] attributes = GetCustomFieldValues(info);

            // Missing dates are filled in on the caller's object, so info keeps these defaults
            // after the call whether or not the save succeeds; this also guarantees the .Value
            // reads below have a value.
            info.ActivationDate = info.ActivationDate ?? GetSecondDate;
            info.ExpiryDate = info.ExpiryDate ?? GetFirstDate;

            // call the add user function and fail if it returns false
            bool success = UpdateUserRecord(info.UserId, info.AccessLevelId, info.DepartmentId, info.AntiPassbackUser,
                info.AlarmUser, info.FirstName, info.MiddleName, info.Surname, info.Telephone, info.Extension, info.PinCode, info.ActivationDate.Value, info.Active,
                info.Fax, info.ExpiryDate.Value, attributes);
            if (success == false)
            {
                // A false result is reported only through this error log, with info's text and
                // GetLastError, and the false return; nothing is thrown.
                Log.ErrorFormat (StringPool.GetString588(), info.ToString(), GetLastError);
            }

            return success;
        }

        /// <summary>
        /// Gets the user information of the given user
        /// </summary>
        public Net2UserInfo GetUser(int userId)
        {
            // The user id is formatted straight into the query as an int, so no escaping is
            // involved.
            string query = string.Format(StringPool.GetString589(), userId);
            System.Data.DataSet dataSet = QueryDb<QueryGetNet2UserInfo>(query);
            if (DataRowReader.HasRows(dataSet, true) == false)
            {
                throw new DataAccessException(StringPool.GetString590() + GetLastError);
            }

            // An empty first table gives null instead of a user.
            if (dataSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }

            DataRow row = dataSet.Tables[0].Rows[0];
            // The id comes from the argument rather than column 0, and only the first row is read;
            // the other columns follow the layout described in FindUsers.
            return new Net2UserInfo(userId)
            {
                FirstName = DataRowReader.GetString(row, 1, StringPool.GetString5()),
                MiddleName = DataRowReader.GetString(row, 2, StringPool.GetString5()),
                Surname = DataRowReader.GetString(row, 3, StringPool.GetString5()),
                ExpiryDate = DataRowReader.GetDateTime(row, 4, GetFirstDate, false),
                ActivationDate = DataRowReader.GetNullableDateTime(row, 5, false),
                PinCode = DataRowReader.GetString(row, 6, null),
                AccessLevelName = DataRowReader.GetString(row, 7, StringPool.GetString5()),
                DepartmentId = DataRowReader.GetInt(row, 8, 0),
                DepartmentName = DataRowReader.GetString(row, 9, StringPool.GetString5()),
                Telephone = DataRowReader.GetString(row, 10, StringPool.GetString5()),
                Extension = DataRowReader.GetString(row, 11, StringPool.GetString5()),
                Fax = DataRowReader.GetString(row, 12, StringPool.GetString5()),
                Active = DataRowReader.GetBool(row, 13, false),
                Field1_100 = DataRowReader.GetString(row, 14, StringPool.GetString5()),
                Field2_100 = DataRowReader.GetString(row, 15, StringPool.GetString5()),
                Field3_50 = DataRowReader.GetString(row, 16, StringPool.GetString5()),
                Field4_50 = DataRowReader.GetString(row, 17, StringPool.GetString5()),
                Field5_50 = DataRowReader.GetString(row, 18, StringPool.GetString5()),
                Field6_50 = DataRowReader.GetString(row, 19, StringPool.GetString5()),
                Field7_50 = DataRowReader.GetString(row, 20, StringPool.GetString5()),
                Field8_50 = DataRowReader.GetString(row, 21, StringPool.GetString5()),
                Field9_50 = DataRowReader.GetString(row, 22, StringPool.GetString5()),
                Field10_50 = DataRowReader.GetString(row, 23, StringPool.GetString5()),
                Field11_50 = DataRowReader.GetString(row, 24, StringPool.GetString5()),
                Field12_50 = DataRowReader.GetString(row, 25, StringPool.GetString5()),
                Field13_Memo = DataRowReader.GetString(row, 26, StringPool.GetString5()),
                Field14_50 = DataRowReader.GetString(row, 27, StringPool.GetString5()),
                AntiPassbackUser = DataRowReader.GetBool(row, 28, false),
                AlarmUser = DataRowReader.GetBool(row, 29, false),
                AccessLevelId = DataRowReader.GetInt(row, 30, 0)
            };
        }

        /// <summary>
        /// Gets the integer identity of the user matching the given values.
        /// </summary>
        public int FindUserId(string Name, string Site, string Number)
        {
            // The placeholders take Name, Number and Site in that order, which differs from the
            // parameter order; any change must match the pooled format string.
            string query = string.Format(StringPool.GetString591(), EscapeSql(Name), EscapeSql(Number), EscapeSql(Site));
            System.Data.DataSet dataSet = null;
            lock (queryLock)
            {
                dataSet = QueryDb<QueryGetCount>(query);
                // Only a missing DataSet or table is rejected. The first row's column 0 is then
                // read with -1 as the fallback, so the query is expected to return at least one
                // row.
                if (dataSet == null || dataSet.Tables.Count < 1)
                {
                    throw new DataAccessException(StringPool.GetString587() + GetLastError);
                }
            }

            return DataRowReader.GetInt(dataSet.Tables[0].Rows[0], 0, -1);
        }

        /// <summary>
        /// Gets the integer identity of the user matching the given size and name.
        /// </summary>
        public int FindUserIdByCode(string Size, string Name)
        {
            // Size is escaped and inserted twice, with Name between, around pooled fragments that
            // GetIdByParts also uses, so editing those fragments changes both queries.
            string query = StringPool.GetString592() + EscapeSql(Size) + StringPool.GetString593() + EscapeSql(Name) + StringPool.GetString594() + EscapeSql(Size) + StringPool.GetString595();
            System.Data.DataSet dataSet = null;
            lock (queryLock)
            {
                dataSet = QueryDb<QueryGetCount>(query);
                // Failure is judged by DataRowReader.HasRows here rather than by the null and
                // table-count test used in FindUserId.
                if (DataRowReader.HasRows(dataSet, false) == false)
                {
                    throw new DataAccessException(StringPool.GetString596() + GetLastError);
                }
            }

            return DataRowReader.GetInt(dataSet.Tables[0].Rows[0], 0, -1);
        }

        /// <summary>
        /// Gets the integer identity of the user matching the given name, site and number.
        /// </summary>
        public int FindUserIdByName(string Name, string Site, string Number)
        {
            // Same placeholder order as FindUserId (Name, Number, Site), but with a different
            // pooled query and error message.
            string query = string.Format(StringPool.GetString597(), EscapeSql(Name), EscapeSql(Number), EscapeSql(Site));
            System.Data.DataSet dataSet = null;
            lock (queryLock)
            {
                dataSet = QueryDb<QueryGetCount>(query);
                if (DataRowReader.HasRows(dataSet, false) == false)
                {
                    throw new DataAccessException(StringPool.GetString598() + GetLastError);
                }
            }

            return DataRowReader.GetInt(dataSet.Tables[0].Rows[0], 0, -1);
        }

        /// <summary>
        /// Gets the set of distinct values matching the given criteria; duplicates are logged
        /// </summary>
        public HashSet<string> GetDistinctValues(string Name, string Site, string Number)
        {
            HashSet<string> result = new HashSet<string>();

            // The placeholders here take Name, Site and Number, an order that differs from
            // FindUserId and FindUserIdByName.
            string query = string.Format(StringPool.GetString599(), EscapeSql(Name), EscapeSql(Site), EscapeSql(Number));
            System.Data.DataSet dataSet = QueryDb<Dictionary<string, string>>(query);
            if (DataRowReader.HasRows(dataSet, true) == true)
            {
                foreach( DataRow row in dataSet.Tables[0].Rows)
                {
                    string value = DataRowReader.GetString(row, 0);
                    // Repeats are kept out of the set and logged at info level: rows a, b, a give
                    // {a, b} with one log entry for a.
                    if (result.Contains(value) == false)
                    {
                        result.Add(value);
                    }
                    else
                    {
                        Log.InfoFormat (StringPool.GetString600(), value);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the dictionary of cardholders ids to the cardholder's basic information for the cardholders matching the given name criteria
        /// </summary>
        public Dictionary<int, AccessLevelUser> GetUsersById(string First, string Last)
        {
            Dictionary<int, AccessLevelUser> result = new Dictionary<int, AccessLevelUser>();

            // Only first and last names filter the query, and both are quote-escaped.
            string query = string.Format(StringPool.GetString601(), EscapeSql(First), EscapeSql(Last));
            System.Data.DataSet dataSet = QueryDb<QueryGetNet2UserInfo>(query);
            // An existing but empty table is accepted and yields an empty dictionary.
            if (dataSet == null || dataSet.Tables.Count < 1)
            {
                throw new DataAccessException(StringPool.GetString587() + GetLastError);
            }

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                int userId = DataRowReader.GetInt(row, 0, -1);
                // Built from the shared column layout described in FindUsers, with IsHandled
                // cleared on every entry.
                AccessLevelUser user = new AccessLevelUser(userId)
                {
                    FirstName = DataRowReader.GetString(row, 1, StringPool.GetString5()),
                    MiddleName = DataRowReader.GetString(row, 2, StringPool.GetString5()),
                    Surname = DataRowReader.GetString(row, 3, StringPool.GetString5()),
                    ExpiryDate = DataRowReader.GetDateTime(row, 4, GetFirstDate, false),
                    ActivationDate = DataRowReader.GetNullableDateTime(row, 5, false),
                    PinCode = DataRowReader.GetString(row, 6, null),
                    AccessLevelName = DataRowReader.GetString(row, 7, StringPool.GetString5()),
                    DepartmentId = DataRowReader.GetInt(row, 8, 0),
                    DepartmentName = DataRowReader.GetString(row, 9, StringPool.GetString5()),
                    Telephone = DataRowReader.GetString(row, 10, StringPool.GetString5()),
                    Extension = DataRowReader.GetString(row, 11, StringPool.GetString5()),
                    Fax = DataRowReader.GetString(row, 12, StringPool.GetString5()),
                    Active = DataRowReader.GetBool(row, 13, false),
                    Field1_100 = DataRowReader.GetString(row, 14, StringPool.GetString5()),
                    Field2_100 = DataRowReader.GetString(row, 15, StringPool.GetString5()),
                    Field3_50 = DataRowReader.GetString(row, 16, StringPool.GetString5()),
                    Field4_50 = DataRowReader.GetString(row, 17, StringPool.GetString5()),
                    Field5_50 = DataRowReader.GetString(row, 18, StringPool.GetString5()),
                    Field6_50 = DataRowReader.GetString(row, 19, StringPool.GetString5()),
                    Field7_50 = DataRowReader.GetString(row, 20, StringPool.GetString5()),
                    Field8_50 = DataRowReader.GetString(row, 21, StringPool.GetString5()),
                    Field9_50 = DataRowReader.GetString(row, 22, StringPool.GetString5()),
                    Field10_50 = DataRowReader.GetString(row, 23, StringPool.GetString5()),
                    Field11_50 = DataRowReader.GetString(row, 24, StringPool.GetString5()),
                    Field12_50 = DataRowReader.GetString(row, 25, StringPool.GetString5()),
                    Field13_Memo = DataRowReader.GetString(row, 26, StringPool.GetString5()),
                    Field14_50 = DataRowReader.GetString(row, 27, StringPool.GetString5()),
                    AntiPassbackUser = DataRowReader.GetBool(row, 28, false),
                    AlarmUser = DataRowReader.GetBool(row, 29, false),
                    AccessLevelId = DataRowReader.GetInt(row, 30, 0),
                    IsHandled = false
                };
                // Entries are keyed by column 0, so two rows with the same id make Dictionary.Add
                // throw; a row with an unreadable id is stored under -1.
                result.Add(userId, user);
            }

            return result;
        }

        /// <summary>
        /// Gets the identity that matches the given criteria
        /// </summary>
        public int GetIdByParts(string Tag, string Site, string Type)
        {
            // Tag is inserted twice, Site twice and Type once, each quote-escaped. The trailing
            // fragments match FindUserIdByCode's.
            string query = StringPool.GetString602() + EscapeSql(Tag) + StringPool.GetString603() + EscapeSql(Tag) + StringPool.GetString604() + EscapeSql(Site) + StringPool.GetString593() + EscapeSql(Type)  + StringPool.GetString594() + EscapeSql(Site) + StringPool.GetString595();
            System.Data.DataSet dataSet = null;
            lock (queryLock)
            {
                dataSet = QueryDb<QueryGetCount>(query);
                if (dataSet == null || dataSet.Tables.Count < 1)
                {
                    throw new DataAccessException(StringPool.GetString587() + GetLastError);
                }
            }

            // Returns -1 when column 0 of the first row cannot be read as an int.
            return DataRowReader.GetInt(dataSet.Tables[0].Rows[0], 0, -1);
        }

        /// <summary>
        /// Gets the default identity
        /// </summary>
        public int GetDefaultId()
        {
            // Takes no input; the entire query comes from the pool.
            string query = StringPool.GetString605();
            System.Data.DataSet dataSet = null;
            lock (queryLock)
            {
                dataSet = QueryDb<QueryGetCount>(query);
                if (dataSet == null || dataSet.Tables.Count < 1)
                {
                    throw new DataAccessException(StringPool.GetString587() + GetLastError);
                }
            }

            // As in the other id lookups, -1 is returned when the first row's column 0 is
            // unreadable.
            return DataRowReader.GetInt(dataSet.Tables[0].Rows[0], 0, -1);
        }

        /// <summary>
        /// Gets the list of all users.
        /// </summary>
        public List<FlaggedUserInfo> GetAllUsers()
        {
            List<FlaggedUserInfo> list = new List<FlaggedUserInfo>();

            // string.Format with no arguments still parses the format, so doubled braces in the
            // pooled query collapse to single ones and a lone brace throws FormatException.
            string query = string.Format (StringPool.GetString606());
            lock (queryLock)
            {
                System.Data.DataSet dataSet = QueryDb<QueryGetNet2UserInfo>(query);
                if (DataRowReader.HasRows(dataSet, true) == false)
                {
                    throw new DataAccessException(StringPool.GetString587() + GetLastError);
                }

                // An empty first table returns the empty list early; the lock is released on
                // return.
                if (dataSet.Tables[0].Rows.Count == 0)
                {
                    return list;
                }

                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    // Rows map to FlaggedUserInfo using the shared column layout described in
                    // FindUsers.
                    FlaggedUserInfo PendingVisitor = new FlaggedUserInfo (DataRowReader.GetInt(row, 0, -1))
                    {
                        FirstName = DataRowReader.GetString(row, 1, StringPool.GetString5()),
                        MiddleName = DataRowReader.GetString(row, 2, StringPool.GetString5()),
                        Surname = DataRowReader.GetString(row, 3, StringPool.GetString5()),
                        ExpiryDate = DataRowReader.GetDateTime(row, 4, GetFirstDate, false),
                        ActivationDate = DataRowReader.GetNullableDateTime(row, 5, false),
                        PinCode = DataRowReader.GetString(row, 6, null),
                        AccessLevelName = DataRowReader.GetString(row, 7, StringPool.GetString5()),
                        DepartmentId = DataRowReader.GetInt(row, 8, 0),
                        DepartmentName = DataRowReader.GetString(row, 9, StringPool.GetString5()),
                        Telephone = DataRowReader.GetString(row, 10, StringPool.GetString5()),
                        Extension = DataRowReader.GetString(row, 11, StringPool.GetString5()),
                        Fax = DataRowReader.GetString(row, 12, StringPool.GetString5()),
                        Active = DataRowReader.GetBool(row, 13, false),
                        Field1_100 = DataRowReader.GetString(row, 14, StringPool.GetString5()),
                        Field2_100 = DataRowReader.GetString(row, 15, StringPool.GetString5()),
                        Field3_50 = DataRowReader.GetString(row, 16, StringPool.GetString5()),
                        Field4_50 = DataRowReader.GetString(row, 17, StringPool.GetString5()),
                        Field5_50 = DataRowReader.GetString(row, 18, StringPool.GetString5()),
                        Field6_50 = DataRowReader.GetString(row, 19, StringPool.GetString5()),
                        Field7_50 = DataRowReader.GetString(row, 20, StringPool.GetString5()),
                        Field8_50 = DataRowReader.GetString(row, 21, StringPool.GetString5()),
                        Field9_50 = DataRowReader.GetString(row, 22, StringPool.GetString5()),
                        Field10_50 = DataRowReader.GetString(row, 23, StringPool.GetString5()),
                        Field11_50 = DataRowReader.GetString(row, 24, StringPool.GetString5()),
                        Field12_50 = DataRowReader.GetString(row, 25, StringPool.GetString5()),
                        Field13_Memo = DataRowReader.GetString(row, 26, StringPool.GetString5()),
                        Field14_50 = DataRowReader.GetString(row, 27, StringPool.GetString5()),
                        AntiPassbackUser = DataRowReader.GetBool(row, 28, false),
                        AlarmUser = DataRowReader.GetBool(row, 29, false),
                        AccessLevelId = DataRowReader.GetInt(row, 30, 0)
                    };
                    list.Add(PendingVisitor);
                }
            }

            return list;
        }
    }

    /// <summary>
    /// Comparison class for sorting decisions based on the ordering criteria defined for Net2 cardholders compared
    /// to the given ADuser.
    /// </summary>
    class UserNameComparer : IComparer<AccessLevelUser>
    {
        /// <summary>
        /// The AD user that candidates are measured against. When it is null, or its LastName is
        /// null, ordering uses the access level counts alone.
        /// </summary>
        private Net2ADSyncServer.DAO.ADUserInfo adUser;

        public UserNameComparer(Net2ADSyncServer.DAO.ADUserInfo User) { adUser = User; }

        public int Compare(AccessLevelUser first, AccessLevelUser second)
        {
            // order by the number of access levels first
            int result = first.GetAccessLevelCount().CompareTo(second.GetAccessLevelCount());

            // if the records are equal and the AD user has a last name, compare the surnames and first names against it
            if (result == 0 && adUser != null && adUser.LastName != null)
            {
                // On a count tie, blank surnames sort first: -1 when only the first is blank, 0
                // when both are blank.
                if (string.IsNullOrWhiteSpace(first.Surname) == true)
                {
                    if (string.IsNullOrWhiteSpace(second.Surname) == true)
                    {
                        return 0;
                    }
                    return -1;
                }
                else if (string.IsNullOrWhiteSpace(second.Surname) == true)
                {
                    return 1;
                }
                // A surname matches when culture-sensitive CompareTo returns 0 against the AD last
                // name; only equality matters here, not the sign.
                int firstMatch = first.Surname.CompareTo(adUser.LastName);
                int secondMatch = second.Surname.CompareTo(adUser.LastName);
                // When both surnames match and the AD first name is present, the same blank-first,
                // match-last rule is applied to first names instead.
                if (firstMatch == 0 && secondMatch == 0 && string.IsNullOrWhiteSpace(adUser.FirstName) == false)
                {
                    if (string.IsNullOrWhiteSpace(first.FirstName) == true)
                    {
                        if (string.IsNullOrWhiteSpace(second.FirstName) == true)
                        {
                            return 0;
                        }
                        return -1;
                    }
                    else if (string.IsNullOrWhiteSpace(second.FirstName) == true)
                    {
                        return 1;
                    }

                    firstMatch = first.FirstName.CompareTo(adUser.FirstName);
                    secondMatch = second.FirstName.CompareTo(adUser.FirstName);
                    // A matching first name sorts after a non-matching one; if neither matches,
                    // they compare equal.
                    if (firstMatch == 0)
                    {
                        return secondMatch == 0 ? 0 : 1;
                    }
                    else if (secondMatch == 0)
                    {
                        return -1;
                    }
                    return 0;
                }
                else
                {
                    // A matching surname sorts after a non-matching one, so an ascending sort puts
                    // the best candidate last. With equal counts and AD last name Smith, surnames
                    // Smith and Jones give 1; if neither matches, control falls through and
                    // returns the tied count result, 0.
                    if (firstMatch == 0)
                    {
                        return secondMatch == 0 ? 0 : 1;
                    }
                    else if (secondMatch == 0)
                    {
                        return -1;
                    }
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Comparison class ordering AD users by the value of the given attribute, then by first name.
    /// </summary>
    class AttributeComparer : IComparer<Net2ADSyncServer.DAO.ADUserInfo>
    {
        /// <summary>
        /// Attribute name looked up on both users for every comparison.
        /// </summary>
        private string attributeName;

        public AttributeComparer(string attribute)
        {
            attributeName = attribute;
        }

        public int Compare(Net2ADSyncServer.DAO.ADUserInfo first, Net2ADSyncServer.DAO.ADUserInfo second)
        {
            // A null attribute value is replaced by the pooled default string so that CompareTo
            // always has a receiver; non-null values are fetched twice and compared by their
            // ToString text.
            string firstValue = first.GetADAttributeValue(attributeName) == null ? StringPool.GetString5() : first.GetADAttributeValue(attributeName).ToString();
            string secondValue = second.GetADAttributeValue(attributeName) == null ? StringPool.GetString5() : second.GetADAttributeValue(attributeName).ToString();

            // compare by the attribute value first
            int result = firstValue.CompareTo(secondValue);
            // Ties on the attribute fall back to first name and then to the users' ToString text,
            // but only when both first names are non-empty; otherwise the tie stands at 0.
            if (result == 0 && !string.IsNullOrEmpty(first.FirstName) && !string.IsNullOrEmpty(second.FirstName))
            {
                result = first.FirstName.CompareTo(second.FirstName);
                if (result == 0)
                {
                    result = first.ToString().CompareTo(second.ToString());
                }
            }

            return result;
        }
    }
}
