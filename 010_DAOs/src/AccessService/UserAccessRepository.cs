/*
 * Reads and writes users, departments, access levels, cards and licence plates through one shared
 * AcuClient.AcuManager, and turns DataSet rows into lists and dictionaries. Each read builds a
 * query from StringTable text and runs it through db.QueryDb. The result is checked with
 * DataConvert.HasRows, or with a null and table-count test, before rows are read by column index.
 * Most write calls return a bool, and a false result is raised as Net2AzureSyncException or
 * Net2AzureSyncNonCriticalException carrying db.GetLastError. FindDepartmentId chains lookup,
 * sanitising and creation, and LoadUsersForSync deletes surplus users that share an Azure id.
 * GetAllAccessMeans has to load cards before licence plates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using AL_MergeHandling.DAOs;
using log4net;
using Net2Base.DAO;
using Net2AzureSyncServer.DAOs;
using Strings;
using DataConvert = AcuClient.RowValueReader;
using ZallerenAccessMeans = Net2AzureSyncServer.DAOs.PaxtonAccessMeans;
using DiagnosticLog = a.ErrorReporter;
using MessageLogger = a.AppLog;
using LogSeverity = a.LogLevel;
using QueryGetDepartmentNameIds = Net2ADSyncServer.DAO.QueryGetDepartmentIds;

namespace AccessService
{
    /// <summary>
    /// Holds no state of its own apart from the injected db, so every method's result depends only
    /// on its arguments and on the database at call time.
    /// </summary>
    internal class UserAccessRepository
    {
        /// <summary>
        /// Logger named by a StringTable entry; used for informational and warning messages in
        /// department creation, photo decoding and Azure id generation.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(StringTable.GetString82());

        /// <summary>
        /// Every query and write goes through this one manager. Error messages read its
        /// GetLastError right after the failing call, so another call in between would change the
        /// reported text.
        /// </summary>
        private AcuClient.AcuManager db;

        /// <summary>
        /// Zero-padded, 24-hour format with no fractional seconds or time zone.
        /// </summary>
        private const string SQL_TERM_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// The manager is stored as given, with no null check, so a null db fails on the first call
        /// that uses it.
        /// </summary>
        public UserAccessRepository(AcuClient.AcuManager db)
        {
            this.db = db;
        }

        /// <summary>
        /// Passes straight through to the manager and returns its answer unchanged.
        /// </summary>
        public bool UserHasTemporaryAccess(int userId)
        {
            return db.UserHasTemporaryAccess(userId);
        }

        /// <summary>
        /// A false result from the manager becomes a critical Net2AzureSyncException formatted with
        /// the user id and the manager's last error.
        /// </summary>
        public void RevokeTemporaryAccess(int userId)
        {
            if (!db.RevokeUserTemporaryAccess(userId))
            {
                throw new Net2AzureSyncException(string.Format(StringTable.GetString4(), userId, db.GetLastError));
            }
        }

        /// <summary>
        /// Joins the parts that differ from the StringTable.GetString5 default, in first, middle,
        /// surname order, with the GetString6 separator. A middle name is used with a first name
        /// only when a surname is present too, so first + middle with no surname returns the first
        /// name alone. When all three equal the default, GetString7 is returned.
        /// </summary>
        private string JoinNonEmptyValues(string firstName, string middleName, string surname)
        {
            if (firstName != StringTable.GetString5())
            {
                if (middleName != StringTable.GetString5() && surname != StringTable.GetString5())
                {
                    return firstName + StringTable.GetString6() + middleName + StringTable.GetString6() + surname;
                }
                else if (surname != StringTable.GetString5())
                {
                    return firstName + StringTable.GetString6() + surname;
                }
                else
                {
                    return firstName;
                }
            }
            else if (middleName != StringTable.GetString5())
            {
                if (surname != StringTable.GetString5())
                {
                    return middleName + StringTable.GetString6() + surname;
                }
                else
                {
                    return middleName;
                }
            }
            else if (surname != StringTable.GetString5())
            {
                return surname;
            }

            // Reached only when first, middle and surname all equal the default value.
            return StringTable.GetString7();
        }

        /// <summary>
        /// Maps each row's pin (column 4) to a DepartmentRef that holds the user id (column 0) and
        /// the joined display name. Dictionary.Add throws ArgumentException when two rows share a
        /// pin, and that includes rows whose pin column falls back to the same default.
        /// </summary>
        public Dictionary<string, DepartmentRef> GetUserIdsByPin()
        {
            Dictionary<string, DepartmentRef> resultDictionary = new Dictionary<string, DepartmentRef>();

            string queryGetPins = StringTable.GetString8();
            DataSet dataset = db.QueryDb<QueryGetUserNameIdByPIN>(queryGetPins);

            // A failed HasRows check throws at once, so callers never get a partial dictionary.
            if (!DataConvert.HasRows(dataset, true))
            {
                throw new Net2AzureSyncException(StringTable.GetString9() + db.GetLastError);
            }

            foreach (DataRow dr in dataset.Tables[0].Rows)
            {
                // A null id column becomes -1. Name parts fall back to the GetString5 default so
                // that JoinNonEmptyValues can tell missing parts apart.
                int userId = DataConvert.GetInt(dr, 0, -1);
                string firstName = DataConvert.GetString(dr, 1, StringTable.GetString5());
                string middleName = DataConvert.GetString(dr, 2, StringTable.GetString5());
                string surname = DataConvert.GetString(dr, 3, StringTable.GetString5());

                string userFullString = JoinNonEmptyValues(firstName, middleName, surname);

                string pin = DataConvert.GetString(dr, 4, StringTable.GetString5());

                resultDictionary.Add(pin, new DepartmentRef(userId, userFullString));
            }

            return resultDictionary;
        }

        /// <summary>
        /// Gets user ids
        /// </summary>
        /// <returns>User Ids</returns>
        public List<int> GetAllUserIds()
        {
            // Column 0 of each row is added in query order. A null value is added as -1 rather
            // than skipped, so the list may contain -1 entries.
            List<int> resultList = new List<int>();

            string queryGetUserNameIdsString = StringTable.GetString10();
            DataSet dataset = db.QueryDb<QueryGetUserId>(queryGetUserNameIdsString);

            if (!DataConvert.HasRows(dataset, true))
            {
                throw new Net2AzureSyncException(StringTable.GetString11() + db.GetLastError + StringTable.GetString12());
            }

            foreach (DataRow dr in dataset.Tables[0].Rows)
            {
                resultList.Add(DataConvert.GetInt(dr, 0, -1));
            }

            return resultList;
        }

        /// <summary>
        /// Trims the name, then cuts it to at most 50 characters with a logged warning. For
        /// example, a 60-character name keeps its first 50 characters. When the name contains the
        /// GetString15 text, every single quote is replaced by a backtick and the change is logged.
        /// The result is the form in which FindDepartmentId creates new departments.
        /// </summary>
        public string SanitizeText(string name)
        {
            name = name.Trim();

            if (name.Length > 50)
            {
                // The warning shows both the original and the shortened name before the value is
                // replaced.
                DiagnosticLog.HandledWarning(StringTable.GetString13() + name + StringTable.GetString14() + name.Substring(0, 50) + StringTable.GetString15(), LogSeverity.Warning);
                name = name.Substring(0, 50);
            }

            if (name.Contains(StringTable.GetString15()))
            {
                name = name.Replace('\'', '`');
                MessageLogger.Write(StringTable.GetString16() + name, LogSeverity.Info);
            }

            return name;
        }

        /// <summary>
        /// Creates the department, then reads its id back by name. A failed insert is non-critical.
        /// A failed id lookup after a successful insert is critical, because the department then
        /// exists but its id is unknown to the caller.
        /// </summary>
        public int AddDepartment(string departmentName)
        {
            if (!db.AddDepartment(departmentName))
            {
                throw new Net2AzureSyncNonCriticalException(StringTable.GetString17() + departmentName + StringTable.GetString18() + db.GetLastError + StringTable.GetString12());
            }

            try
            {
                return db.GetDepartmentId(departmentName);
            }
            catch (Exception e)
            {
                throw new Net2AzureSyncException(StringTable.GetString19() + departmentName + StringTable.GetString18() + e.Message + StringTable.GetString12());
            }
        }

        /// <summary>
        /// Looks the name up as given. Only when that returns a negative id is the name sanitised
        /// and a new department added. The lookup therefore uses the raw name, while creation uses
        /// the trimmed, shortened and quote-replaced form.
        /// </summary>
        public int FindDepartmentId(string departmentName)
        {
            int result = -1; // -1 is default, nongood value

            // Any id of 0 or more counts as found. Only the -1 returned by GetDepartmentIdByName
            // means absent.
            result = GetDepartmentIdByName(departmentName);

            if (result >= 0)
            {
                return result;
            }

            log.InfoFormat(StringTable.GetString20(), departmentName);
            // It does not exist, create a new one

            departmentName = SanitizeText(departmentName);

            return AddDepartment(departmentName);
        }

        /// <summary>
        /// Searches the department rows returned for the name in two passes. The first pass
        /// compares column 1 to the name ignoring case. The second maps both ' and ` to | on each
        /// side, so a stored "O`Neil" matches a requested "O'Neil", as produced when SanitizeText
        /// rewrote the stored name. Returns column 0 of the first match, or -1.
        /// </summary>
        private int GetDepartmentIdByName(string departmentName)
        {
            // Both the GetString15 and GetString22 text are replaced with GetString21 before the
            // name is placed into the query format.
            string departmentNameForSQL = departmentName.Replace(StringTable.GetString15(), StringTable.GetString21()).Replace(StringTable.GetString22(), StringTable.GetString21());

            string queryGetId = string.Format(StringTable.GetString23(), departmentNameForSQL);
            DataSet ds = db.QueryDb<QueryGetDepartmentNameIds>(queryGetId);

            // Only a null result or a result with no tables throws. An empty table goes on to
            // return -1, which FindDepartmentId treats as absent.
            if (ds == null || ds.Tables.Count < 1)
            {
                throw new Net2AzureSyncException(StringTable.GetString24() + db.GetLastError);
            }

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (string.Equals(DataConvert.GetString(dr, 1), departmentName, StringComparison.OrdinalIgnoreCase))
                {
                    return DataConvert.GetInt(dr, 0, -1);
                }
            }

            // Second pass, reached only when no row matched exactly ignoring case.
            string strippedDepartmentName = departmentName.Replace('\'', '|')
                .Replace('`', '|');

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (string.Equals(DataConvert.GetString(dr, 1).Replace('\'', '|')
                        .Replace('`', '|'), strippedDepartmentName, StringComparison.OrdinalIgnoreCase))
                {
                    return DataConvert.GetInt(dr, 0, -1);
                }
            }

            return -1;
        }

        /// <summary>
        /// The query is built from three StringTable pieces. The middle piece is formatted with
        /// DateDefaults.MARKER_STRING first, and the outer format then receives the escaped prefix.
        /// Each row yields a DepartmentRef with the access level id from column 0 (default 0) and
        /// the name from column 1.
        /// </summary>
        public List<DepartmentRef> GetDerivedAccessLevels(string namePrefix)
        {
            List<DepartmentRef> accessLevelRowsList = new List<DepartmentRef>();
            string mainQuery = String.Format(StringTable.GetString25() + String.Format(StringTable.GetString26(), DateDefaults.MARKER_STRING) + StringTable.GetString27(), StringHandling.ProperEscape(namePrefix));
            DataSet ds = db.QueryDb<QueryGetAllDerivedAccessLevels>(mainQuery);

            if (!DataConvert.HasRows(ds, true))
            {
                throw new Net2AzureSyncException(StringTable.GetString28() + db.GetLastError + StringTable.GetString12());
            }

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                DepartmentRef accessLevel = new DepartmentRef();
                accessLevel.SetAccessLevelId(DataConvert.GetInt(dr, 0, 0));
                accessLevel.SetName(DataConvert.GetString(dr, 1, StringTable.GetString5()));

                accessLevelRowsList.Add(accessLevel);
            }

            return accessLevelRowsList;
        }

        /// <summary>
        /// Uses the same marker-formatted middle piece as GetDerivedAccessLevels, but joins the
        /// escaped prefix in by concatenation instead of through a format placeholder. Returns
        /// column 0 of each row as a string.
        /// </summary>
        public List<string> GetAccessLevelBaseNames(string namePrefix)
        {
            List<string> accessLevelBaeNamesList = new List<string>();
            string mainQuery = StringTable.GetString29() + StringHandling.ProperEscape(namePrefix) + StringTable.GetString30() + String.Format(StringTable.GetString26(), DateDefaults.MARKER_STRING) + StringTable.GetString27();
            DataSet ds = db.QueryDb<QueryGetAllAccessLevelBaseNames>(mainQuery);

            if (!DataConvert.HasRows(ds, true))
            {
                throw new Net2AzureSyncException(StringTable.GetString28() + db.GetLastError + StringTable.GetString12());
            }

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                accessLevelBaeNamesList.Add(DataConvert.GetString(dr, 0, StringTable.GetString5()));
            }

            return accessLevelBaeNamesList;
        }

        /// <summary>
        /// Returns -1 when the access level still has references, 1 when the delete succeeded, and
        /// 0 when the count was zero but the manager's delete returned false. Any error from the
        /// count query propagates as an exception.
        /// </summary>
        public int DeleteAccessLevelIfUnused(int id)
        {
            // Only an exact count of zero allows deletion. A -1 from a null count column also
            // blocks it.
            if (GetReferenceCount(id) == 0)
            {
                return db.DeleteAccessLevel(id) ? 1 : 0;
            }

            return -1;
        }

        /// <summary>
        /// Reads the single count value from the first row, column 0. A null value yields -1.
        /// </summary>
        public int GetReferenceCount(int id)
        {
            string userCountQuery = string.Format(StringTable.GetString31(), id);
            DataSet ds = db.QueryDb<QueryGetCount>(userCountQuery);

            if (!DataConvert.HasRows(ds, true))
            {
                throw new Net2AzureSyncException(StringTable.GetString32() + db.GetLastError + StringTable.GetString12());
            }

            return DataConvert.GetInt(ds.Tables[0].Rows[0], 0, -1);
        }

        /// <summary>
        /// A false result from AddCard is reported as non-critical, with the number, card type,
        /// user id and last error formatted into the message.
        /// </summary>
        public void AddAccessMeans(int userId, string accessMeansNumber, int cardType)
        {
            if (!
                db.AddCard(accessMeansNumber, cardType, userId)
            )
            {
                throw new Net2AzureSyncNonCriticalException(string.Format(StringTable.GetString33(), accessMeansNumber, cardType, userId, db.GetLastError));
            }
        }

        /// <summary>
        /// Removes a card or vehicle identified by its number. A false result is reported as
        /// non-critical.
        /// </summary>
        public void DeleteAccessMeans(string name)
        {
            if (!db.DeleteCardOrVehicle(name))
            {
                throw new Net2AzureSyncNonCriticalException(StringTable.GetString34() + name + StringTable.GetString35() + db.GetLastError + StringTable.GetString12());
            }
        }

        /// <summary>
        /// Builds a name to id map with an invariant-culture, case-insensitive comparer, so names
        /// that differ only by case share one key. The first row read keeps its id and later
        /// duplicates are dropped silently.
        /// </summary>
        public Dictionary<string, int> GetDepartmentIdsByName()
        {
            var dictionaryResult = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);
            string queryGetDepartmentNameIds = StringTable.GetString36();
            DataSet dataset = db.QueryDb<QueryGetDepartmentNameIds>(queryGetDepartmentNameIds);

            if (!DataConvert.HasRows(dataset, true))
            {
                throw new Net2AzureSyncException(StringTable.GetString37() + db.GetLastError + StringTable.GetString12());
            }

            foreach (DataRow dr in dataset.Tables[0].Rows)
            {
                // A null id column defaults to 0, which passes the negative-id check below. Only a
                // negative stored id or a null or empty name makes the whole load throw.
                int departmentId = DataConvert.GetInt(dr, 0, 0);
                string departmentName = DataConvert.GetString(dr, 1, StringTable.GetString5());

                if (departmentId < 0 || String.IsNullOrEmpty(departmentName))
                {
                    throw new Net2AzureSyncException(StringTable.GetString38());
                }

                if (!dictionaryResult.ContainsKey(departmentName))
                {
                    dictionaryResult.Add(departmentName, departmentId);
                }
            }

            return dictionaryResult;
        }

        /// <summary>
        /// Chooses the licence-plate or card query by fromLicensePlate, with the number escaped
        /// before formatting. Returns column 0 of the first row, or -1 when the table is empty. A
        /// null id column also gives -1.
        /// </summary>
        public int GetUserId(string accessMeansNumber, bool fromLicensePlate = false)
        {
            string queryGetUsers;
            if (fromLicensePlate)
            {
                queryGetUsers = string.Format(StringTable.GetString39(), StringHandling.ProperEscape(accessMeansNumber));
            }
            else
            {
                queryGetUsers = string.Format(StringTable.GetString40(), StringHandling.ProperEscape(accessMeansNumber));
            }

            DataSet dataset = db.QueryDb<QueryGetUserId>(queryGetUsers);

            if (!DataConvert.HasRows(dataset, true))
            {
                throw new Net2AzureSyncException(StringTable.GetString41() + accessMeansNumber + StringTable.GetString35() + db.GetLastError + StringTable.GetString12());
            }

            if (dataset.Tables[0].Rows.Count > 0)
            {
                return DataConvert.GetInt(dataset.Tables[0].Rows[0], 0, -1);
            }

            return -1; // No result
        }

        /// <summary>
        /// Keys lists by user id. Cards must be added first, because AddCards uses Dictionary.Add
        /// for every user it sees, whereas AddLicensePlates reuses a list that is already present.
        /// </summary>
        public Dictionary<int, List<ZallerenAccessMeans>> GetAllAccessMeans()
        {
            Dictionary<int, List<ZallerenAccessMeans>> resultDictionary = new Dictionary<int, List<ZallerenAccessMeans>>();
            AddCards(resultDictionary);
            AddLicensePlates(resultDictionary);
            return resultDictionary;
        }

        /// <summary>
        /// Appends licence plates to the per-user lists. When the user id changes between rows, the
        /// existing list for that user is reused if one exists (for example, one created by
        /// AddCards), and otherwise a new list is added. Plates for users without cards therefore
        /// still get an entry.
        /// </summary>
        private void AddLicensePlates(Dictionary<int, List<ZallerenAccessMeans>> resultDictionary)
        {
            string queryGetCards = StringTable.GetString42();
            DataSet dataset = db.QueryDb<QueryGetUserLicencePlates>(queryGetCards);

            if (!DataConvert.HasRows(dataset, true))
            {
                throw new Net2AzureSyncException(StringTable.GetString43() + db.GetLastError + StringTable.GetString12());
            }

            // Start value that differs from any id a row can produce, including the -1 default, so
            // the first row always selects a list and activeAccessMeansList is never used while
            // null.
            int lastUserId = -99999;
            List<ZallerenAccessMeans> activeAccessMeansList = null;

            foreach (DataRow dr in dataset.Tables[0].Rows)
            {
                {
                    {
                        ZallerenAccessMeans zallerenAccessMeans = new ZallerenAccessMeans
                        {
                            AccessMeansNumber = DataConvert.GetString(dr, 0, StringTable.GetString5()),
                            CardType = (CardType)DataConvert.GetInt(dr, 1, 0)
                        };

                        int dbUserId = DataConvert.GetInt(dr, 2, -1);

                        // Only changes between consecutive rows are detected. A user whose rows
                        // are not adjacent re-enters this branch, and the existing-key check then
                        // picks up the earlier list.
                        if (lastUserId != dbUserId) // If it's a new user
                        {
                            if (!resultDictionary.ContainsKey(dbUserId))
                            {
                                activeAccessMeansList = new List<ZallerenAccessMeans>();
                                resultDictionary.Add(dbUserId, activeAccessMeansList);
                            }
                            else
                            {
                                activeAccessMeansList = resultDictionary[dbUserId];
                            }

                            lastUserId = dbUserId;
                        }

                        activeAccessMeansList.Add(zallerenAccessMeans);
                    }
                }
            }
        }

        /// <summary>
        /// Groups card rows by user id, assuming rows for one user are adjacent. Each change of id
        /// creates a fresh list with Dictionary.Add, so an id that reappears after another user's
        /// rows throws ArgumentException.
        /// </summary>
        private void AddCards(Dictionary<int, List<ZallerenAccessMeans>> resultDictionary)
        {
            string queryGetCards = StringTable.GetString44();
            DataSet dataset = db.QueryDb<QueryGetUserCards>(queryGetCards);

            if (!DataConvert.HasRows(dataset, true))
            {
                throw new Net2AzureSyncException(StringTable.GetString45() + db.GetLastError + StringTable.GetString12());
            }

            int lastUserId = -99999;
            List<ZallerenAccessMeans> activeAccessMeansList = null;

            foreach (DataRow dr in dataset.Tables[0].Rows)
            {
                {
                    {
                        ZallerenAccessMeans cardrow = new ZallerenAccessMeans
                        {
                            AccessMeansNumber = DataConvert.GetString(dr, 0, StringTable.GetString5()),
                            CardType = (CardType)DataConvert.GetInt(dr, 1, 0),
                        };

                        // A null user id column becomes -1, and such rows are grouped under the
                        // key -1.
                        int dbUserId = DataConvert.GetInt(dr, 2, -1);

                        if (lastUserId != dbUserId) // If it's a new user
                        {
                            activeAccessMeansList = new List<ZallerenAccessMeans>();
                            resultDictionary.Add(dbUserId, activeAccessMeansList);

                            lastUserId = dbUserId;
                        }

                        activeAccessMeansList.Add(cardrow);
                    }
                }
            }
        }

        /// <summary>
        /// Index 0 is left null, so array index n holds custom field n, for n from 1 to 14.
        /// </summary>
        private string[] GetOtherFieldArray(Net2UserInfoExAzure net2UserInfoEx)
        {
            string[] otherFields = new string[15];

            otherFields[1] = net2UserInfoEx.Field1_100;
            otherFields[2] = net2UserInfoEx.Field2_100;
            otherFields[3] = net2UserInfoEx.Field3_50;
            otherFields[4] = net2UserInfoEx.Field4_50;
            otherFields[5] = net2UserInfoEx.Field5_50;
            otherFields[6] = net2UserInfoEx.Field6_50;
            otherFields[7] = net2UserInfoEx.Field7_50;
            otherFields[8] = net2UserInfoEx.Field8_50;
            otherFields[9] = net2UserInfoEx.Field9_50;
            otherFields[10] = net2UserInfoEx.Field10_50;
            otherFields[11] = net2UserInfoEx.Field11_50;
            otherFields[12] = net2UserInfoEx.Field12_50;
            otherFields[13] = net2UserInfoEx.Field13_Memo;
            otherFields[14] = net2UserInfoEx.Field14_50;

            return otherFields;
        }

        /// <summary>
        /// One ReaderAreaView per access level member, copying the area id and the member's
        /// timezone id. The name is left null. Accessing Timezone.TimeZoneId requires every member
        /// to have a Timezone.
        /// </summary>
        private List<ReaderAreaView> GetPersonalToReaderAreaViews(AccessLevel accessLevel)
        {
            List<ReaderAreaView> readerAreaViews = new List<ReaderAreaView>();

            foreach (var accessLevelMember in accessLevel.AccessLevelMembers)
            {
                ReaderAreaView rav = new ReaderAreaView()
                {
                    AreaId = accessLevelMember.AreaId,
                    ReaderAreaName = null,
                    TimezoneId = accessLevelMember.Timezone.TimeZoneId
                };

                readerAreaViews.Add(rav);
            }

            return readerAreaViews;
        }

        /// <summary>
        /// Updates a user together with reader areas built from DeterminedPersonalAccessLevel. With
        /// appendPhotoFromFilePath, the photo bytes are decoded into an Image. A decode failure is
        /// only logged, and the update then goes ahead with a null image while photoIsMissing stays
        /// false. Any false result from the manager throws a critical exception.
        /// </summary>
        public void SaveUserInfo(Net2UserInfoExAzure net2UserInfoEx, bool appendPhotoFromFilePath = false)
        {
            GetOtherFieldArray(net2UserInfoEx);

            bool success = false;

            List<ReaderAreaView> readerAreaViews = GetPersonalToReaderAreaViews(net2UserInfoEx.DeterminedPersonalAccessLevel);

            if (appendPhotoFromFilePath)
            {
                Image image = null;

                // A using statement accepts a null resource, so no stream is created or disposed
                // when there are no photo bytes.
                using (MemoryStream memstr = net2UserInfoEx.PhotoByteArray == null ? null : new MemoryStream(net2UserInfoEx.PhotoByteArray))
                {
                    bool photoIsMissing = net2UserInfoEx.PhotoByteArray == null;

                    if (!photoIsMissing)
                    {
                        try
                        {
                            image = Image.FromStream(memstr);
                        }
                        catch (Exception e)
                        {
                            log.WarnFormat(StringTable.GetString46(), net2UserInfoEx.ToString(), e.Message);
                        }
                    }

                    // photoIsMissing is true only when there are no bytes at all. A failed decode
                    // passes a null image with photoIsMissing false.
                    success = db.UpdateUser(net2UserInfoEx, image, readerAreaViews, photoIsMissing, true);
                }
            }
            else
            {
                success = db.UpdateUser(net2UserInfoEx, readerAreaViews, true);
            }

            if (!success)
            {
                throw new Net2AzureSyncException(string.Format(StringTable.GetString47(), net2UserInfoEx.ToString(), db.GetLastError));
            }
        }

        /// <summary>
        /// Rewrites the user record with custom field values taken from db.GetCustomFieldValues. It
        /// reads ExpiryDate.Value, so a null expiry date throws InvalidOperationException before
        /// the database is touched. A null ActivationDate is replaced by
        /// DateDefaults.GetMinimumDateTime(). A failed update is reported as non-critical.
        /// </summary>
        public void UpdateUser(Net2UserInfoExAzure net2UserInfoEx, bool appendPhotoFromFilePath = false)
        {
            string[] otherFields = db.GetCustomFieldValues(net2UserInfoEx);

            bool success = true;

            if (appendPhotoFromFilePath)
            {
                Image image = null;

                using (MemoryStream memstr = net2UserInfoEx.PhotoByteArray == null ? null : new MemoryStream(net2UserInfoEx.PhotoByteArray))
                {
                    bool photoIsMissing = net2UserInfoEx.PhotoByteArray == null;

                    if (!photoIsMissing)
                    {
                        try
                        {
                            image = Image.FromStream(memstr);
                        }
                        catch (Exception e)
                        {
                            log.WarnFormat(StringTable.GetString46(), net2UserInfoEx.ToString(), e.Message);
                        }
                    }

                    // The photo overload also receives the GetString5 value between PinCode and
                    // the activation date, plus the decoded image and the photoIsMissing flag.
                    success = db.UpdateUserRecord(net2UserInfoEx.UserId, net2UserInfoEx.AccessLevelId, net2UserInfoEx.DepartmentId, net2UserInfoEx.AntiPassbackUser, net2UserInfoEx.AlarmUser, net2UserInfoEx.FirstName, net2UserInfoEx.MiddleName, net2UserInfoEx.Surname, net2UserInfoEx.Telephone, net2UserInfoEx.Extension, net2UserInfoEx.PinCode, StringTable.GetString5(), net2UserInfoEx.ActivationDate ?? DateDefaults.GetMinimumDateTime(), net2UserInfoEx.Active, net2UserInfoEx.Fax, net2UserInfoEx.ExpiryDate.Value, otherFields, image, photoIsMissing, false);
                }
            }
            else
            {
                success = db.UpdateUserRecord(net2UserInfoEx.UserId, net2UserInfoEx.AccessLevelId, net2UserInfoEx.DepartmentId, net2UserInfoEx.AntiPassbackUser, net2UserInfoEx.AlarmUser, net2UserInfoEx.FirstName, net2UserInfoEx.MiddleName, net2UserInfoEx.Surname, net2UserInfoEx.Telephone, net2UserInfoEx.Extension, net2UserInfoEx.PinCode, net2UserInfoEx.ActivationDate ?? DateDefaults.GetMinimumDateTime(), net2UserInfoEx.Active, net2UserInfoEx.Fax, net2UserInfoEx.ExpiryDate.Value, otherFields);
            }

            if (!success)
            {
                throw new Net2AzureSyncNonCriticalException(StringTable.GetString48() + net2UserInfoEx.ToString() + StringTable.GetString49() + db.GetLastError + StringTable.GetString12());
            }
        }

        /// <summary>
        /// Reads one user by id into a Net2UserInfo. A null or empty query result throws, and an
        /// empty first table returns null. The row layout is the one LoadUsersForSync reads, except
        /// that column 0 is not read because the id comes from the argument.
        /// </summary>
        public Net2UserInfo GetUserInfo(int UserID)
        {
            string query = string.Format(StringTable.GetString50(), UserID);
            DataSet ds = db.QueryDb<QueryGetNet2UserInfo>(query);

            if (!DataConvert.HasRows(ds, true))
            {
                throw new Net2AzureSyncException(StringTable.GetString51() + db.GetLastError);
            }

            // Reached only when HasRows accepted the result. This guards the Rows[0] access below.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }

            DataRow dr = ds.Tables[0].Rows[0];

            Net2UserInfo net2UserInfo = new Net2UserInfo(UserID)
            { 
                FirstName = DataConvert.GetString(dr, 1, StringTable.GetString5()),
                MiddleName = DataConvert.GetString(dr, 2, StringTable.GetString5()),
                Surname = DataConvert.GetString(dr, 3, StringTable.GetString5()),
                ExpiryDate = DataConvert.GetDateTime(dr, 4, DateDefaults.GetServerMaxDate(), false),
                ActivationDate = DataConvert.GetNullableDateTime(dr, 5, false),
                
                PinCode = DataConvert.GetString(dr, 6, null),
                AccessLevelName = DataConvert.GetString(dr, 7, StringTable.GetString5()),
                DepartmentId = DataConvert.GetInt(dr, 8, 0),
                DepartmentName = DataConvert.GetString(dr, 9, StringTable.GetString5()),
                Telephone = DataConvert.GetString(dr, 10, StringTable.GetString5()),
                Extension = DataConvert.GetString(dr, 11, StringTable.GetString5()),
                Fax = DataConvert.GetString(dr, 12, StringTable.GetString5()),
                
                Active = DataConvert.GetBool(dr, 13, false),
                Field1_100 = DataConvert.GetString(dr, 14, StringTable.GetString5()),
                Field2_100 = DataConvert.GetString(dr, 15, StringTable.GetString5()),
                Field3_50 = DataConvert.GetString(dr, 16, StringTable.GetString5()),
                Field4_50 = DataConvert.GetString(dr, 17, StringTable.GetString5()),
                Field5_50 = DataConvert.GetString(dr, 18, StringTable.GetString5()),

                Field6_50 = DataConvert.GetString(dr, 19, StringTable.GetString5()),
                Field7_50 = DataConvert.GetString(dr, 20, StringTable.GetString5()),
                Field8_50 = DataConvert.GetString(dr, 21, StringTable.GetString5()),
                Field9_50 = DataConvert.GetString(dr, 22, StringTable.GetString5()),
                Field10_50 = DataConvert.GetString(dr, 23, StringTable.GetString5()),

                Field11_50 = DataConvert.GetString(dr, 24, StringTable.GetString5()),
                Field12_50 = DataConvert.GetString(dr, 25, StringTable.GetString5()),
                Field13_Memo = DataConvert.GetString(dr, 26, StringTable.GetString5()),
                Field14_50 = DataConvert.GetString(dr, 27, StringTable.GetString5()),

                AntiPassbackUser = DataConvert.GetBool(dr, 28, false),
                AlarmUser = DataConvert.GetBool(dr, 29, false),

                AccessLevelId = DataConvert.GetInt(dr, 30, 0),
            };

            return net2UserInfo;
        }

        /// <summary>
        /// Loads users keyed by Azure id. The id and the sync marker are read by reflection from
        /// the properties named azureIdField and markerField. addImageHash adds an image-hash
        /// column (31) to the query. getOnlyNotImported appends a further query piece. A blank
        /// Azure id is replaced with a new GUID. When two users share an Azure id, the one kept is
        /// chosen by activity and the other is deleted from the database.
        /// </summary>
        public Dictionary<string, Net2UserInfoExAzure> LoadUsersForSync(string azureIdField, string markerField, string markerText, bool addImageHash, bool getOnlyNotImported)
        {
            Dictionary<string, Net2UserInfoExAzure> retOut = new Dictionary<string, Net2UserInfoExAzure>();

            // The select list takes GetString53 or GetString6 depending on addImageHash, and
            // GetString55 is appended later under the same flag. Both pieces must stay in step
            // with the column 31 read below.
            string queryGetAllUsers = StringTable.GetString52() + (addImageHash ? StringTable.GetString53() : StringTable.GetString6()) + StringTable.GetString54();

            if (addImageHash)
            {
                queryGetAllUsers += StringTable.GetString55();
            }

            queryGetAllUsers += StringTable.GetString56();

            if (getOnlyNotImported)
            {
                queryGetAllUsers += StringTable.GetString57();
            }

            // markerField, markerText and azureIdField are concatenated into the query as given,
            // without escaping.
            queryGetAllUsers += StringTable.GetString58() + markerField + StringTable.GetString59() + markerText + StringTable.GetString60() + azureIdField + StringTable.GetString61() + azureIdField + StringTable.GetString62();

            DataSet dataset = db.QueryDb<QueryGetNet2UserInfo>(queryGetAllUsers);

            // Only a null result or a missing table throws. An empty table gives an empty
            // dictionary.
            if (dataset == null || dataset.Tables.Count < 1)
            {
                throw new Net2AzureSyncException(StringTable.GetString63() + db.GetLastError + StringTable.GetString12());
            }

            foreach (DataRow dr in dataset.Tables[0].Rows)
            {
                Net2UserInfoExAzure net2UserEx = new Net2UserInfoExAzure(DataConvert.GetInt(dr, 0, -1))
                {
                    FirstName = DataConvert.GetString(dr, 1, StringTable.GetString5()),
                    MiddleName = DataConvert.GetString(dr, 2, StringTable.GetString5()),
                    Surname = DataConvert.GetString(dr, 3, StringTable.GetString5()),
                    ExpiryDate = DataConvert.GetDateTime(dr, 4, DateDefaults.GetServerMaxDate(), false),
                    ActivationDate = DataConvert.GetNullableDateTime(dr, 5, false),

                    PinCode = DataConvert.GetString(dr, 6, null),
                    AccessLevelName = DataConvert.GetString(dr, 7, StringTable.GetString5()),
                    
                    DepartmentId = DataConvert.GetInt(dr, 8, 0),
                    DepartmentName = DataConvert.GetString(dr, 9, StringTable.GetString5()),
                    Telephone = DataConvert.GetString(dr, 10, StringTable.GetString5()),
                    Extension = DataConvert.GetString(dr, 11, StringTable.GetString5()),
                    Fax = DataConvert.GetString(dr, 12, StringTable.GetString5()),

                    Active = DataConvert.GetBool(dr, 13, false),
                    Field1_100 = DataConvert.GetString(dr, 14, StringTable.GetString5()),
                    Field2_100 = DataConvert.GetString(dr, 15, StringTable.GetString5()),
                    Field3_50 = DataConvert.GetString(dr, 16, StringTable.GetString5()),
                    Field4_50 = DataConvert.GetString(dr, 17, StringTable.GetString5()),
                    Field5_50 = DataConvert.GetString(dr, 18, StringTable.GetString5()),
                    
                    Field6_50 = DataConvert.GetString(dr, 19, StringTable.GetString5()),
                    Field7_50 = DataConvert.GetString(dr, 20, StringTable.GetString5()),
                    Field8_50 = DataConvert.GetString(dr, 21, StringTable.GetString5()),
                    Field9_50 = DataConvert.GetString(dr, 22, StringTable.GetString5()),
                    Field10_50 = DataConvert.GetString(dr, 23, StringTable.GetString5()),
                    
                    Field11_50 = DataConvert.GetString(dr, 24, StringTable.GetString5()),
                    Field12_50 = DataConvert.GetString(dr, 25, StringTable.GetString5()),
                    Field13_Memo = DataConvert.GetString(dr, 26, StringTable.GetString5()),
                    Field14_50 = DataConvert.GetString(dr, 27, StringTable.GetString5()),

                    AntiPassbackUser = DataConvert.GetBool(dr, 28, false),
                    AlarmUser = DataConvert.GetBool(dr, 29, false),

                    AccessLevelId = DataConvert.GetInt(dr, 30, 0),
                };

                // Both values come from GetFieldText, so each field name must be a public instance
                // string property of Net2UserInfoExAzure.
                string azureID = GetFieldText(net2UserEx, azureIdField);
                string syncedString = GetFieldText(net2UserEx, markerField);

                if (addImageHash)
                {
                    net2UserEx.ImageHash = DataConvert.GetString(dr, 31, StringTable.GetString5());

                    // With image hashes, the marker has the form text;hash. For example, with
                    // markerText "S", the value "S;ab12" sets IsSynced true and CombinedHash to
                    // "ab12", while "X;ab12" sets IsSynced false.
                    string[] splitted = syncedString.Split(';');

                    if (splitted.Length != 0)
                    {
                        net2UserEx.IsSynced = splitted[0].Equals(markerText);
                    }

                    if (splitted.Length > 1)
                    {
                        net2UserEx.CombinedHash = splitted[1];
                    }
                }
                else
                {
                    // Without image hashes, any marker value that begins with markerText counts as
                    // synced.
                    net2UserEx.IsSynced = syncedString.StartsWith(markerText);
                }

                net2UserEx.IsHandled = false;

                // Users with no Azure id get a fresh GUID each load. That id is not written back
                // here, and such users cannot collide with others.
                if (string.IsNullOrWhiteSpace(azureID))
                {
                    azureID = Guid.NewGuid().ToString();
                    log.WarnFormat(StringTable.GetString64(), net2UserEx.ToString(), azureID);
                }

                net2UserEx.AzureID = azureID;

                // On a duplicate, getOnlyNotImported keeps the first user and only warns.
                // Otherwise, an active newcomer replaces an inactive kept user, and that kept user
                // is deleted. When both are active the newcomer is deleted, and an inactive
                // newcomer is always deleted. Because DeleteUser throws on failure, one failed
                // purge aborts the whole load.
                if (retOut.ContainsKey(azureID))
                {
                    if (getOnlyNotImported)
                    {
                        DiagnosticLog.HandledWarning(StringTable.GetString65() + retOut[azureID].FullUserString + StringTable.GetString66() + net2UserEx.FullUserString + StringTable.GetString67() + azureID + StringTable.GetString68());
                    }
                    else if (net2UserEx.Active)
                    {
                        if (!retOut[azureID].Active)  // The candidate user is active
                        {
                            // The earlier user is deleted before the warning is written, so the
                            // warning still reads its name from the entry that is about to be
                            // replaced.
                            DeleteUser(retOut[azureID].UserId);
                            DiagnosticLog.HandledWarning(StringTable.GetString69() + retOut[azureID].FullUserString + StringTable.GetString70() + net2UserEx.FullUserString + StringTable.GetString71() + azureID + StringTable.GetString72());

                            retOut[azureID] = net2UserEx;
                        }
                        else
                        {
                            DeleteUser(net2UserEx.UserId);
                            DiagnosticLog.HandledWarning(StringTable.GetString73() + retOut[azureID].FullUserString + StringTable.GetString66() + net2UserEx.FullUserString + StringTable.GetString67() + azureID + StringTable.GetString74());
                        }
                    }
                    else // The new candidate is not active.
                    {
                        DeleteUser(net2UserEx.UserId);
                        DiagnosticLog.HandledWarning(StringTable.GetString75() + net2UserEx.FullUserString + StringTable.GetString76());

                        // Do nothing, keep old record.
                    }

                    // Skips the Add below, which would otherwise throw for the repeated key.
                    continue;
                }

                retOut.Add(azureID, net2UserEx);
            }

            return retOut;
        }

        /// <summary>
        /// Purges the user through the manager. A false result becomes a non-critical exception
        /// with the id and last error.
        /// </summary>
        public void DeleteUser(int userId)
        {
            if (!db.PurgeUser(userId))
            {
                throw new Net2AzureSyncNonCriticalException(string.Format(StringTable.GetString77(), userId, db.GetLastError));
            }
        }

        /// <summary>
        /// Inserts a new user record. Both ActivationDate.Value and ExpiryDate.Value are read, so
        /// either one being null throws InvalidOperationException before the insert. On success,
        /// UserId is overwritten with the manager's last created id.
        /// </summary>
        public void RegisterUser(Net2UserInfoExAzure net2UserInfoEx)
        {
            string[] otherFields = db.GetCustomFieldValues(net2UserInfoEx);

            if (!db.AddUserRecord(net2UserInfoEx.AccessLevelId, net2UserInfoEx.DepartmentId, net2UserInfoEx.AntiPassbackUser, net2UserInfoEx.AlarmUser, net2UserInfoEx.FirstName, net2UserInfoEx.MiddleName, net2UserInfoEx.Surname, net2UserInfoEx.Telephone, net2UserInfoEx.Extension, net2UserInfoEx.PinCode, net2UserInfoEx.ActivationDate.Value, net2UserInfoEx.Active, net2UserInfoEx.Fax, net2UserInfoEx.ExpiryDate.Value, otherFields))
            {
                throw new Net2AzureSyncNonCriticalException(StringTable.GetString78() + net2UserInfoEx.ToString() + StringTable.GetString79() + db.GetLastError + StringTable.GetString12());
            }

            // if validation is good then just create a new user id:
            net2UserInfoEx.UserId = db.LastCreatedUserId();
        }

        /// <summary>
        /// Adds the user with reader areas from DeterminedPersonalAccessLevel, passing null as the
        /// third argument. UserId is then taken from the manager's last created id, and the call's
        /// result is not checked.
        /// </summary>
        public void RegisterUserAreas(Net2UserInfoExAzure net2UserInfoEx)
        {
            List<ReaderAreaView> readerAreaViews = GetPersonalToReaderAreaViews(net2UserInfoEx.DeterminedPersonalAccessLevel);
            db.AddUser(net2UserInfoEx, readerAreaViews, null);

            net2UserInfoEx.UserId = db.LastCreatedUserId();
        }

        /// <summary>
        /// Looks up a public instance property by its exact, case-sensitive name. A missing or
        /// write-only property yields null, and a property of a type other than string makes the
        /// cast throw InvalidCastException.
        /// </summary>
        private string GetFieldText(Net2UserInfoExAzure net2UserEx, string fieldName)
        {
            var prop = net2UserEx.GetType().GetProperty(fieldName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (null != prop && prop.CanRead)
            {
                return (string)prop.GetValue(net2UserEx, null);
            }
            return null;
        }

        /// <summary>
        /// Returns column 0 of the first row, or the GetString5 value when the table is empty. Only
        /// a null result or a missing table throws.
        /// </summary>
        public string GetUserImageHash(int user_id)
        {
            string query = string.Format(StringTable.GetString80(), user_id);
            DataSet ds = db.QueryDb<QueryGetUserImageHash>(query);

            if (ds == null || ds.Tables.Count < 1)
            {
                throw new Net2AzureSyncException(StringTable.GetString81() + db.GetLastError + StringTable.GetString12());
            }

            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataConvert.GetString(ds.Tables[0].Rows[0], 0, StringTable.GetString5());
            }
            else
            {
                return StringTable.GetString5();
            }
        }
    }
}
