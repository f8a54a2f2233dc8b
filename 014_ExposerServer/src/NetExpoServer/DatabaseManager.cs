/*
 * Visitor data operations over an AcuClient.AcuManager: picking unused random user ids and card
 * PINs, listing expired and currently active visitors from formatted queries, adding visitors with
 * either a card or a PIN, and resolving or creating departments by name. Random values come from
 * NextSecure, which draws unbiased numbers from a RandomNumberGenerator. GenerateRandomInRange and
 * GenerateUniqueCode retry until the database reports the value as free or MaxAttempts is reached.
 * Several other methods simply forward to the database object or turn empty query results into
 * exceptions or defaults.
 */
using log4net;

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;

namespace App.Visitors
{
    public class VisitorService
    {
        #region FIELDS

        private static readonly ILog logger = LogManager.GetLogger(Caching.StringTable.Text026());

        /// <summary>
        /// Upper bound on retries for both random id and PIN generation before an exception is
        /// thrown.
        /// </summary>
        private const int MaxAttempts = 500;

        private const string VisitorLabel = "Visitor";

        private const string ApplicationName = "Net2ExpoServer";

        private const string LogDateFormat = "[yyyy-MM-dd HH:mm]";

        private const string DateOnlyFormat = "yyyy-MM-dd";

        private AcuClient.AcuManager database;

        #endregion

        #region CTOR

        public VisitorService(AcuClient.AcuManager n2sa)
        {
            database = n2sa;
        }

        #region OPERATIONS

        /// <summary>
        /// Returns an id in the inclusive range minValue..maxValue that IsIdTaken reports as free;
        /// maxValue + 1 is passed because NextSecure's upper bound is exclusive. Candidates are
        /// drawn independently, so the same taken value can be tried again, and after MaxAttempts
        /// misses the method throws. A database failure inside IsIdTaken propagates rather than
        /// counting as a miss.
        /// </summary>
        public int GenerateRandomInRange(int minValue, int maxValue)
        {
            using (var rng = RandomNumberGenerator.Create())
            {
                var i = 0;

                while (i++ < MaxAttempts)
                {
                    var candidate = NextSecure(rng, minValue, maxValue + 1);

                    if (!IsIdTaken(candidate))
                    {
                        return candidate;
                    }
                }
            }

            throw new Exception(String.Format(Caching.StringTable.Text012(), MaxAttempts));
        }

        /// <summary>
        /// Produces a PIN whose number runs from 1 to 10^length - 1, where length comes from the
        /// card format. With length 4 the range is 1..9999, so zero is never chosen. The number is
        /// formatted through a format string built from length before IsCardAssigned checks it, and
        /// after MaxAttempts assigned values the method throws.
        /// </summary>
        public string GenerateUniqueCode()
        {
            var length = database.GetCardFormat();

            using (var rng = RandomNumberGenerator.Create())
            {
                var i = 0;

                while (i++ < MaxAttempts)
                {
                    var number = NextSecure(rng, 1, (int)Math.Pow(10, length));

                    var pin = number.ToString(string.Format(Caching.StringTable.Text013(), length));

                    if (!database.IsCardAssigned(pin, 0))
                    {
                        return pin;
                    }
                }
            }

            throw new Exception(Caching.StringTable.Text014());
        }

        /// <summary>
        /// A null result or one with no tables throws DatabaseException, so a failed query is not
        /// mistaken for a free id; any row in the first table means the id is taken.
        /// </summary>
        public bool IsIdTaken(int id)
        {
            var query = string.Format(Caching.StringTable.Text015(), id);

            var dataSet = database.QueryDb<Net2ExpoServer.DAO.QueryGetCount>(query);

            if (dataSet == null || dataSet.Tables.Count == 0)
            {
                throw new CertificateTools.DatabaseException(String.Format(Caching.StringTable.Text016(), id));
            }

            return dataSet.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Collects ids from the first column of the expired-user query, whose bounds are the
        /// manager's first date and now, both formatted with the same table format. Rows whose id
        /// cannot be read get the default -1 and are skipped, so the list holds only non-negative
        /// ids and is empty when the query returns no rows.
        /// </summary>
        public List<int> GetExpiredUserIds()
        {
            var result = new List<int>();

            var query = string.Format(
                Caching.StringTable.Text017(),
                new object[]
                {
                    Caching.StringTable.Text018(),
                    Caching.StringTable.Text001(),
                    AcuClient.AcuManager.GetFirstDate.ToString(Caching.StringTable.Text019()),
                    DateTime.Now.ToString(Caching.StringTable.Text019()),
                });

            var dataSet = database.QueryDb<Net2ExpoServer.DAO.QueryGetUserId>(query);
            if (AcuClient.RowValueReader.HasRows(dataSet, true))
            {
                foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                {
                    var id = AcuClient.RowValueReader.GetInt(dataRow, 0, -1);

                    if (id >= 0)
                    {
                        result.Add(id);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one ActiveVisitor per row, with column 0 as the user id, 1 as the start time
        /// text, 2 as the removed value and 3 as the last event. The start text is parsed with the
        /// same format AddVisitorWithCard and AddVisitorWithNumber use for creation stamps. Rows
        /// with unparseable dates are logged and skipped; rows with a negative id or a start after
        /// now are dropped silently.
        /// </summary>
        public List<Net2ExpoServer.DAO.ActiveVisitor> GetActiveVisitors(bool showRemovedUsers)
        {
            List<Net2ExpoServer.DAO.ActiveVisitor> list = new List<Net2ExpoServer.DAO.ActiveVisitor>();

            // now is captured once so the query bound and every elapsed-minute calculation use the
            // same instant.
            var now = DateTime.Now;

            string dtNow = now.ToString(Caching.StringTable.Text019());

            string query = string.Format(
                Caching.StringTable.Text020(),
                Caching.StringTable.Text018(),
                Caching.StringTable.Text001(),
                dtNow);

            var set = database.QueryDb<Net2ExpoServer.DAO.QueryGetActiveVisitors>(query);

            if (AcuClient.RowValueReader.HasRows(set, true))
            {
                foreach (DataRow dataRow in set.Tables[0].Rows)
                {
                    var userId = AcuClient.RowValueReader.GetInt(dataRow, 0, -1);
                    var dateText = AcuClient.RowValueReader.GetString(dataRow, 1);
                    var removed = AcuClient.RowValueReader.GetInt(dataRow, 2, 0);

                    // Hiding removed users does not exclude their rows; it only reports their
                    // removed value as 0.
                    if (!showRemovedUsers && removed > 0)
                        removed = 0;

                    var lastEvent = AcuClient.RowValueReader.GetNullableDateTime(dataRow, 3, false);

                    DateTime startTime;

                    if (DateTime.TryParseExact(
                        dateText,
                        Caching.StringTable.Text021(),
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None,
                        out startTime))
                    {
                        // Elapsed minutes are floored: a start of 10:00:00 read at 10:02:59 gives
                        // 2.
                        var minutes = (int)Math.Floor((now - startTime).TotalMinutes);

                        if (userId >= 0 && minutes >= 0)
                        {
                            list.Add(new Net2ExpoServer.DAO.ActiveVisitor(userId, minutes, removed, lastEvent));
                        }
                    }
                    else
                    {
                        logger.ErrorFormat(Caching.StringTable.Text022(), userId, dateText);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Adds a card-based visitor and returns whatever AddNewUser returns. The creation time is
        /// stored as text in the stamp format that GetActiveVisitors parses back, and the card
        /// number and numeric card type fill the card slots. The position that AddVisitorWithNumber
        /// fills with the pin gets a table string here instead.
        /// </summary>
        public int AddVisitorWithCard(
            DateTime creationTime,
            int cardNumber,
            Net2Base.DAO.CardType cardType,
            int departmentId,
            int accessLevelId,
            DateTime validityFrom,
            DateTime validityTo,
            int validityDuration = 0,
            string email = null)
        {
            var creationStamp = creationTime.ToString(Caching.StringTable.Text021());

            string[] data = null;

            // Custom fields are built only when an email is given, with slot 9 holding the email;
            // otherwise null is passed for the whole set.
            if (!string.IsNullOrWhiteSpace(email))
            {
                data = database.EmptyCustomFields();

                data[9] = email;
            }

            return database.AddNewUser(
                accessLevelId,
                departmentId,
                true,
                false,
                Caching.StringTable.Text018(),
                Caching.StringTable.Text001(),
                creationStamp,
                Caching.StringTable.Text010(),
                Caching.StringTable.Text010(),
                Caching.StringTable.Text010(),
                validityFrom,
                cardNumber,
                (int)cardType,
                true,
                validityDuration.ToString(),
                validityTo,
                data);
        }

        /// <summary>
        /// Same as AddVisitorWithCard, but the visitor is identified by pin, and 0 is passed for
        /// both card number and card type.
        /// </summary>
        public int AddVisitorWithNumber(
            DateTime creationTime,
            string pin,
            int departmentId,
            int accessLevelId,
            DateTime validityFrom,
            DateTime validityTo,
            int validityDuration = 0,
            string email = null)
        {
            var creationStamp = creationTime.ToString(Caching.StringTable.Text021());

            string[] data = null;

            if (!string.IsNullOrWhiteSpace(email))
            {
                data = database.EmptyCustomFields();

                data[9] = email;
            }

            return database.AddNewUser(
                accessLevelId,
                departmentId,
                true,
                false,
                Caching.StringTable.Text018(),
                Caching.StringTable.Text001(),
                creationStamp,
                Caching.StringTable.Text010(),
                Caching.StringTable.Text010(),
                pin,
                validityFrom,
                0,
                0,
                true,
                validityDuration.ToString(),
                validityTo,
                data);
        }

        public bool PurgeUser(int id)
        {
            return database.PurgeUser(id);
        }
        
        /// <summary>
        /// Returns the id of the department whose name matches case-insensitively, creating the
        /// department when none matches. Throws if the department list has no rows, if a matching
        /// row has a negative id, or if creation or the follow-up lookup does not yield a
        /// non-negative id.
        /// </summary>
        public int FindDepartmentId(string name)
        {
            var id = -1;

            var departments = database.GetDepartments();

            if (!AcuClient.RowValueReader.HasRows(departments, true))
            {
                throw new Exception(Caching.StringTable.Text023());
            }

            foreach (DataRow dataRow in departments.Tables[0].Rows)
            {
                var departmentName = AcuClient.RowValueReader.GetString(dataRow, 1, Caching.StringTable.Text010());

                if (name.Equals(departmentName, StringComparison.InvariantCultureIgnoreCase))
                {
                    id = AcuClient.RowValueReader.GetInt(dataRow, 0, -1);

                    // A matched row with a valid id ends the search; a matched row with an
                    // unreadable id throws instead of moving on to later rows.
                    if (id >= 0)
                        break;

                    throw new Exception(Caching.StringTable.Text024() + departmentName);
                }
            }

            // Creation is attempted only when no match was found; GetDepartmentId then reads the
            // new id back.
            if (id < 0 && database.AddDepartment(name))
            {
                id = database.GetDepartmentId(name);
            }

            if (id < 0)
            {
                throw new Exception(Caching.StringTable.Text025() + name);
            }

            return id;
        }

        public string GetAccessLevelName(int id)
        {
            return database.GetAccessLevelName(id);
        }

        public Dictionary<int, string> GetAccessLevels()
        {
            var levels = database.GetAccessLevels();
            return levels.AccessLevelsDictionary();
        }

        /// <summary>
        /// Re-saves the user with the values just read, custom fields included, passing 0 as the
        /// second argument. A missing user and any exception both return false, so callers cannot
        /// tell the two apart.
        /// </summary>
        public bool UpdateUser(int id)
        {
            try
            {
                var user = database.GetUserView(id, false, true);

                if (user == null)
                    return false;

                var p = database.GetCustomFields(user);

                return database.UpdateUserRecord(
                    id,
                    0,
                    user.DepartmentId,
                    user.AntiPassbackUser,
                    user.AlarmUser,
                    user.FirstName,
                    user.MiddleName,
                    user.Surname,
                    user.Telephone,
                    user.Extension,
                    user.PIN,
                    user.ActivationDate,
                    user.Active,
                    user.Fax,
                    user.ExpiryDate,
                    p);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public string BuildErrorMessage()
        {
            return database.BuildErrorMessage();
        }

        #endregion

        #endregion

        /// <summary>
        /// Returns a uniformly distributed value in [minValue, maxValue) by rejection-sampling
        /// 32-bit random values. Equal bounds return minValue without reading random bytes. range
        /// is a long so that maxValue - minValue cannot overflow int.
        /// </summary>
        private static int NextSecure(RandomNumberGenerator rng, int minValue, int maxValue)
        {
            if (minValue > maxValue)
                throw new ArgumentOutOfRangeException(nameof(minValue));

            long range = (long)maxValue - minValue;
            if (range == 0)
                return minValue;

            var buffer = new byte[4];
            // Values above limit are rejected so that the count of accepted values is a multiple
            // of range and the modulo stays unbiased. For range 10: 2^32 % 10 = 6, so limit =
            // 4294967289, leaving 4294967290 accepted values, exactly 429496729 per remainder.
            ulong limit = uint.MaxValue - ((ulong)uint.MaxValue + 1) % (ulong)range;
            uint value;
            do
            {
                rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            }
            while (value > limit);

            return (int)(minValue + (long)(value % (ulong)range));
        }
    }
}
