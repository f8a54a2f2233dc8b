/*
 * Reads user records from a Net2 database connection and turns each row into a
 * Net2UserInfoMultiSync, attaching cards and, when APB sync is on, access level sets, reader areas
 * and access level names. LoadUsers is the main path: QueryUsers fetches the rows, LoadCards and
 * AccessLevelLoader add related data, GetZallerenId picks each user's key, and the result is a
 * dictionary keyed by that id. On a full refresh every user is keyed by its own UserId and stamped
 * with that id and this server's identifier; otherwise only users already stamped with this
 * server's identifier are kept. QueryUsersById, QueryUsersByField and LoadUsersByIds load narrower
 * sets in a similar way, and DeduplicateUsers picks out users that share a first name and surname.
 * The instance keeps state between calls: a temporary id counter, and the translated field names
 * that LoadUsers sets and WarnExistingIds logs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Net2Connection = AcuClient.AcuManager;
using AcuClient;
using Net2MultiSyncServer.Configuration;

namespace Net2Sync
{
    /// <summary>
    /// Because nextTemporaryId and the translated field names live on the instance, the result of
    /// one call can depend on calls made earlier on the same object.
    /// </summary>
    internal class UserLoader
    {

        /// <summary>
        /// Static logger, shared with the static QueryUsersFromDatabase.
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(Strings.StringPool.GetString123());

        /// <summary>
        /// Source of placeholder keys for users with no stored id on incremental loads; each one
        /// handed out is one lower than the last (-1, -2, -3, ...), and it is never reset, so these
        /// negative keys stay unique for the life of the instance.
        /// </summary>
        private int nextTemporaryId = -1;
        private Net2Connection connection;

        /// <summary>
        /// Both fields hold field identifiers rather than display names; they are what the
        /// Get…FromFieldName and SetValueByFieldName calls read and write, and they are spliced
        /// into query text.
        /// </summary>
        private string zallerenUserIdField; //ZallerenUserIDField
        private string net2UserIdField; //TextNet2UserIDField

        private bool populateFromNet2; //populateFromNet2
        private ImageLoader imageLoader;
        private ZallerenCardLoader cardLoader;
        private AccessLevelLoader accessLevelLoader;
        private bool syncApb; //syncAPB
        /// <summary>
        /// Readable names for the two fields, set by Translator.Translate in LoadUsers and used
        /// only in log and exception text; they stay null until LoadUsers has run once.
        /// </summary>
        private string zallerenUserIdFieldName;
        private string net2UserIdFieldName;

        private bool syncMultipleUsers; //syncMultipleUsers

        /// <summary>
        /// Stores the settings and builds the image, card and access level loaders on the same
        /// connection; syncMultipleUsers defaults to off, which makes DeduplicateUsers return null.
        /// </summary>
        public UserLoader(Net2Connection pDatalayer, string textZallerenUserIDField, string textNet2UserIDField, bool syncAPB, bool populateFromNet2, bool syncMultipleUsers = false)
        {
            connection = pDatalayer;
            zallerenUserIdField = textZallerenUserIDField;
            net2UserIdField = textNet2UserIDField;
            this.populateFromNet2 = populateFromNet2;

            imageLoader = new ImageLoader(pDatalayer);
            cardLoader = new ZallerenCardLoader(pDatalayer);
            accessLevelLoader = new AccessLevelLoader(pDatalayer);

            syncApb = syncAPB;
            this.syncMultipleUsers = syncMultipleUsers;
        }

        /// <summary>
        /// Returns users keyed by Zalleren id. Throws if two kept users end up with the same key,
        /// so one clashing id aborts the whole load rather than dropping a user.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> LoadUsers(
            bool isFullRefresh)
        {
            Log.InfoFormat(Strings.StringPool.GetString80(), (object)connection.ServerAddress);

            //Get users
            HashSet<Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> users = QueryUsers(isFullRefresh);

            // Cards are loaded once for the whole run with -1 and looked up per user below,
            // instead of one card query per user as in QueryUsersById.
            Dictionary<int, List<Net2MultiSyncServer.DAO.PaxtonCardMultiSync>> cards = LoadCards(-1);

            // Translated on every call and before the loop, because WarnExistingIds and the error
            // messages below need the display names.
            zallerenUserIdFieldName = Translator.Translate(zallerenUserIdField);
            net2UserIdFieldName = Translator.Translate(net2UserIdField);

            Dictionary<int, Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> resultUsers =
                new Dictionary<int, Net2MultiSyncServer.DAO.Net2UserInfoMultiSync>();
            Dictionary<int, Net2Base.Net2Proxy.AccessLevelsSet> AccessLevelSets = new Dictionary<int, Net2Base.Net2Proxy.AccessLevelsSet>();
            Dictionary<int, Net2Base.Net2Proxy.IIndividualReaderAreas> individualReaderAreas =
                new Dictionary<int, Net2Base.Net2Proxy.IIndividualReaderAreas>();
            Dictionary<int, string[]> advAccessLevels = new Dictionary<int, string[]>();

            // APB data is gathered for every queried user in a first pass, so these dictionaries
            // hold a key for each user and the lookups in the second loop cannot miss. Users later
            // skipped by the incremental check still cost these calls.
            if (syncApb)
            {
                foreach (Net2MultiSyncServer.DAO.Net2UserInfoMultiSync r in users)
                {
                    AccessLevelSets[r.UserId] = accessLevelLoader.BuildAccessLevelsSet(r.UserId);
                    individualReaderAreas[r.UserId] = accessLevelLoader.GetReaderAreas(r.UserId);
                    advAccessLevels[r.UserId] = accessLevelLoader.GetAccessLevelNames(r.UserId);
                }
            }

            foreach (Net2MultiSyncServer.DAO.Net2UserInfoMultiSync r in users)
            {
                // The key is chosen before the skip check, so on an incremental load even skipped
                // users without a stored id use up a temporary id.
                int zallerenID = GetZallerenId(r, isFullRefresh);
                string net2userid = String.Empty;

                // Full refresh: any ids already present are logged as warnings and then
                // overwritten, so the Net2 UserId becomes the Zalleren id and this server's
                // identifier marks the user as owned here.
                if (isFullRefresh)
                {
                    WarnExistingIds(r);

                    r.SetValueByFieldName(r.UserId, zallerenUserIdField, 50);
                    r.SetValueByFieldName(ServerSettings.ServerIdentifier, net2UserIdField, 50);
                }
                else
                {
                    // Incremental: the query for this case is built from the same field and
                    // identifier, and this check repeats the condition in code; users whose field
                    // is blank or holds another identifier are skipped.
                    net2userid = r.GetStrValueFromFieldName(net2UserIdField);

                    bool val = !String.IsNullOrWhiteSpace(net2userid) && ServerSettings.ServerIdentifier.Equals(net2userid);

                    if (!val) continue;

                    // A user owned by this server but with no usable stored id is logged as an
                    // error yet still kept, under the temporary negative key from GetZallerenId.
                    if (val && zallerenID < 0)
                    {
                        string warning = Strings.StringPool.GetString81();

                        Log.ErrorFormat(warning, r.GetFullName(true), zallerenUserIdFieldName);
                    }
                }

                // Users with no entry in the card dictionary keep whatever Cards the constructor
                // gave them.
                if (cards.ContainsKey(r.UserId)) r.Cards = cards[r.UserId].ToArray();

                if (syncApb)
                {
                    // True exactly when isFullRefresh equals populateFromNet2: true/true and
                    // false/false copy the access level set and reader areas, while true/false and
                    // false/true leave them unset. Advanced access level names are copied in every
                    // APB case.
                    if ((isFullRefresh && populateFromNet2) || (!isFullRefresh && !populateFromNet2)) //if isFullRefresh and populateFromNet2 are both the same value
                    {
                        r.AccessLevelSet = AccessLevelSets[r.UserId];
                        r.IndividualReaderAreas = individualReaderAreas[r.UserId];
                    }

                    r.AdvancedAccessLevels = advAccessLevels[r.UserId];
                }

                // Temporary negative keys never collide with each other, so a clash here means two
                // users share a stored or Net2 id; the message names both users, the field and the
                // server address.
                if (!resultUsers.ContainsKey(zallerenID))
                    resultUsers.Add(zallerenID, r);
                else
                    throw new Exception(
                        String.Format(Strings.StringPool.GetString82(), r.GetFullName(true), zallerenID, zallerenUserIdFieldName) +
                        String.Format(Strings.StringPool.GetString83(), resultUsers[zallerenID].GetFullName(true), zallerenID, zallerenUserIdFieldName) +
                        Strings.StringPool.GetString84() + connection.ServerAddress
                    );
            }

            return resultUsers;
        }

        /// <summary>
        /// Returns null when syncMultipleUsers is off, so callers must check. Otherwise returns
        /// only users whose first name and surname pair is shared with at least one other user; two
        /// users named Ann Lee and one named Bob Ray give back just the two Ann Lee entries.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> DeduplicateUsers(
            bool isFullRefresh, System.Collections.Generic.Dictionary<int, Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> originalUsers)
        {
            if (syncMultipleUsers) //If drilldown mode is on
            {
                Dictionary<int, Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> resultUsers =
                    new Dictionary<int, Net2MultiSyncServer.DAO.Net2UserInfoMultiSync>();

                // Process only duplicates at high level
                var duplicates = originalUsers.Values
                    .GroupBy(u => new Tuple<string, string>(u.FirstName, u.Surname))
                    .Where(g => g.Count() > 1)
                    .SelectMany(g => g)
                    .ToList();

                foreach (var user in duplicates)
                {
                    // Keys are recomputed rather than taken from originalUsers; on an incremental
                    // load a user without a stored id draws a new temporary id, so its key differs
                    // from the one LoadUsers gave it. A repeated key keeps the first user and
                    // drops the rest silently, where LoadUsers throws.
                    int zallerenID = GetZallerenId(user, isFullRefresh);

                    if (!resultUsers.ContainsKey(zallerenID))
                    {
                        resultUsers.Add(zallerenID, user);
                    }
                }

                return resultUsers;
            }

            return null;
        }


        /// <summary>
        /// Only logs and changes nothing; it is called before the stamping in LoadUsers and
        /// QueryUsersById so the old values are still there to report.
        /// </summary>
        private void WarnExistingIds(Net2MultiSyncServer.DAO.Net2UserInfoMultiSync user) 
        {
            string paxtonuserid = user.GetStrValueFromFieldName(zallerenUserIdField);
            string net2userid = user.GetStrValueFromFieldName(net2UserIdField);

            if (!String.IsNullOrWhiteSpace(paxtonuserid))
                Log.WarnFormat(Strings.StringPool.GetString85(), paxtonuserid, user.GetFullName(true), zallerenUserIdFieldName);

            if (!String.IsNullOrWhiteSpace(net2userid))
                Log.WarnFormat(Strings.StringPool.GetString86(), net2userid, user.GetFullName(true), net2UserIdFieldName);
        }

        /// <summary>
        /// Full refresh always uses the Net2 UserId. Otherwise a stored value of 0 or more is used,
        /// and anything read as below zero (the call passes -1 as its default) gets nextTemporaryId
        /// instead, e.g. -1 for the first such user and -2 for the next.
        /// </summary>
        private int GetZallerenId(Net2MultiSyncServer.DAO.Net2UserInfoMultiSync user, bool isFullRefresh)
        {
            if (isFullRefresh)
                return user.UserId;

            int zallerenID = user.GetIntValueFromFieldName(zallerenUserIdField, -1);

            if (zallerenID >= 0) return zallerenID;

            return nextTemporaryId--;

        }

        /// <summary>
        /// A full refresh runs the base query; otherwise the query text is built from the
        /// configured Net2 field and this server's identifier. Throws when RowValueReader.HasRows
        /// rejects the result, so no match ends the load with an exception rather than an empty
        /// dictionary.
        /// </summary>
        private System.Collections.Generic.HashSet<Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> QueryUsers(
            bool isFullRefresh)
        {
            string query = Strings.StringPool.GetString87();

            if (!isFullRefresh)
                query = Strings.StringPool.GetString88() + net2UserIdField + Strings.StringPool.GetString89() + ServerSettings.ServerIdentifier + Strings.StringPool.GetString90();

            DataSet data = connection.QueryDb<Net2MultiSyncServer.DAO.QueryGetNet2Users>(query);

            if (!RowValueReader.HasRows(data, true))
                throw new a.DataException(Strings.StringPool.GetString91());

            HashSet<Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> users =
                new HashSet<Net2MultiSyncServer.DAO.Net2UserInfoMultiSync>();


            // Null activation and expiry dates become SMALLEST_START_DATE and NEVER_EXPIRES_DATE,
            // whereas the int and bool columns read with Field<int> and Field<bool> throw
            // InvalidCastException if the database holds null.
            foreach (DataRow row in data.Tables[0].Rows)
            {
                Net2MultiSyncServer.DAO.Net2UserInfoMultiSync newuser = new Net2MultiSyncServer.DAO.Net2UserInfoMultiSync(
                    row.Field<int>(Strings.StringPool.GetString92()), syncApb, populateFromNet2)
                {
                    FirstName = row.Field<string>(Strings.StringPool.GetString93()),
                    MiddleName = row.Field<string>(Strings.StringPool.GetString94()),
                    Surname = row.Field<string>(Strings.StringPool.GetString95()),
                    ActivationDate = row.Field<DateTime?>(Strings.StringPool.GetString44()) ?? Net2Base.DAO.Net2UserInfo.SMALLEST_START_DATE,
                    ExpiryDate = row.Field<DateTime?>(Strings.StringPool.GetString46()) ?? Net2Base.DAO.Net2UserInfo.NEVER_EXPIRES_DATE,
                    PinCode = row.Field<string>(Strings.StringPool.GetString55()),
                    AccessLevelName = row.Field<string>(Strings.StringPool.GetString96()),
                    DepartmentId = row.Field<int>(Strings.StringPool.GetString97()),
                    DepartmentName = row.Field<string>(Strings.StringPool.GetString42()),
                    Active = row.Field<bool>(Strings.StringPool.GetString98()),
                    Telephone = row.Field<string>(Strings.StringPool.GetString99()),
                    Extension = row.Field<string>(Strings.StringPool.GetString52()),
                    Fax = row.Field<string>(Strings.StringPool.GetString100()),
                    Field1_100 = row.Field<string>(Strings.StringPool.GetString101()),
                    Field2_100 = row.Field<string>(Strings.StringPool.GetString102()),
                    Field3_50 = row.Field<string>(Strings.StringPool.GetString103()),
                    Field4_50 = row.Field<string>(Strings.StringPool.GetString104()),
                    Field5_50 = row.Field<string>(Strings.StringPool.GetString105()),
                    Field6_50 = row.Field<string>(Strings.StringPool.GetString106()),
                    Field7_50 = row.Field<string>(Strings.StringPool.GetString107()),
                    Field8_50 = row.Field<string>(Strings.StringPool.GetString108()),
                    Field9_50 = row.Field<string>(Strings.StringPool.GetString109()),
                    Field10_50 = row.Field<string>(Strings.StringPool.GetString110()),
                    Field11_50 = row.Field<string>(Strings.StringPool.GetString111()),
                    Field12_50 = row.Field<string>(Strings.StringPool.GetString112()),
                    Field13_Memo = row.Field<string>(Strings.StringPool.GetString53()),
                    Field14_50 = row.Field<string>(Strings.StringPool.GetString113()),
                    AntiPassbackUser = row.Field<bool>(Strings.StringPool.GetString50()),
                    AlarmUser = row.Field<bool>(Strings.StringPool.GetString48()),
                    LockDownExempt = row.Field<bool>(Strings.StringPool.GetString56())
                };

                users.Add(newuser);
            }

            return users;
        }

        /// <summary>
        /// Builds its query from the given id, adding this server's identifier unless on a full
        /// refresh, then attaches cards and APB data per user. Unlike LoadUsers it applies APB data
        /// whatever populateFromNet2 is, does not skip or key users, and throws the same exception
        /// as QueryUsers when nothing matches.
        /// </summary>
        public System.Collections.Generic.HashSet<Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> QueryUsersById(
            bool isFullRefresh, int zallerenID)
        {
            string query = Strings.StringPool.GetString114() + zallerenID.ToString();

            if (!isFullRefresh)
                query = Strings.StringPool.GetString114() + zallerenID.ToString() + Strings.StringPool.GetString115() + net2UserIdField + Strings.StringPool.GetString89() + ServerSettings.ServerIdentifier +
                        Strings.StringPool.GetString90();

            DataSet data = connection.QueryDb<Net2MultiSyncServer.DAO.QueryGetNet2Users>(query);

            if (!RowValueReader.HasRows(data, true))
                throw new a.DataException(Strings.StringPool.GetString91());

            HashSet<Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> users =
                new HashSet<Net2MultiSyncServer.DAO.Net2UserInfoMultiSync>();


            foreach (DataRow row in data.Tables[0].Rows)
            {
                Net2MultiSyncServer.DAO.Net2UserInfoMultiSync newuser = new Net2MultiSyncServer.DAO.Net2UserInfoMultiSync(
                    row.Field<int>(Strings.StringPool.GetString92()), syncApb, populateFromNet2)
                {
                    FirstName = row.Field<string>(Strings.StringPool.GetString93()),
                    MiddleName = row.Field<string>(Strings.StringPool.GetString94()),
                    Surname = row.Field<string>(Strings.StringPool.GetString95()),
                    ActivationDate = row.Field<DateTime?>(Strings.StringPool.GetString44()) ?? Net2Base.DAO.Net2UserInfo.SMALLEST_START_DATE,
                    ExpiryDate = row.Field<DateTime?>(Strings.StringPool.GetString46()) ?? Net2Base.DAO.Net2UserInfo.NEVER_EXPIRES_DATE,
                    PinCode = row.Field<string>(Strings.StringPool.GetString55()),
                    AccessLevelName = row.Field<string>(Strings.StringPool.GetString96()),
                    DepartmentId = row.Field<int>(Strings.StringPool.GetString97()),
                    DepartmentName = row.Field<string>(Strings.StringPool.GetString42()),
                    Active = row.Field<bool>(Strings.StringPool.GetString98()),
                    Telephone = row.Field<string>(Strings.StringPool.GetString99()),
                    Extension = row.Field<string>(Strings.StringPool.GetString52()),
                    Fax = row.Field<string>(Strings.StringPool.GetString100()),
                    Field1_100 = row.Field<string>(Strings.StringPool.GetString101()),
                    Field2_100 = row.Field<string>(Strings.StringPool.GetString102()),
                    Field3_50 = row.Field<string>(Strings.StringPool.GetString103()),
                    Field4_50 = row.Field<string>(Strings.StringPool.GetString104()),
                    Field5_50 = row.Field<string>(Strings.StringPool.GetString105()),
                    Field6_50 = row.Field<string>(Strings.StringPool.GetString106()),
                    Field7_50 = row.Field<string>(Strings.StringPool.GetString107()),
                    Field8_50 = row.Field<string>(Strings.StringPool.GetString108()),
                    Field9_50 = row.Field<string>(Strings.StringPool.GetString109()),
                    Field10_50 = row.Field<string>(Strings.StringPool.GetString110()),
                    Field11_50 = row.Field<string>(Strings.StringPool.GetString111()),
                    Field12_50 = row.Field<string>(Strings.StringPool.GetString112()),
                    Field13_Memo = row.Field<string>(Strings.StringPool.GetString53()),
                    Field14_50 = row.Field<string>(Strings.StringPool.GetString113()),
                    AntiPassbackUser = row.Field<bool>(Strings.StringPool.GetString50()),
                    AlarmUser = row.Field<bool>(Strings.StringPool.GetString48()),
                    LockDownExempt = row.Field<bool>(Strings.StringPool.GetString56())
                };

                users.Add(newuser);
            }

            foreach (Net2MultiSyncServer.DAO.Net2UserInfoMultiSync user in users)
            {
                // Cards are fetched per user with its own id, one card query per user.
                Dictionary<int, List<Net2MultiSyncServer.DAO.PaxtonCardMultiSync>> cards = LoadCards(user.UserId);

                if (cards.ContainsKey(user.UserId)) user.Cards = cards[user.UserId].ToArray();

                if (syncApb)
                {
                    user.AccessLevelSet = accessLevelLoader.BuildAccessLevelsSet(user.UserId);
                    user.IndividualReaderAreas = accessLevelLoader.GetReaderAreas(user.UserId);
                    user.AdvancedAccessLevels = accessLevelLoader.GetAccessLevelNames(user.UserId);
                }


                // Full refresh stamps ids as LoadUsers does, after cards and APB data are attached
                // and existing values are warned about.
                if (isFullRefresh)
                {
                    WarnExistingIds(user);

                    user.SetValueByFieldName(user.UserId, zallerenUserIdField, 50);
                    user.SetValueByFieldName(ServerSettings.ServerIdentifier, net2UserIdField, 50);
                }
            }

            return users;
        }

        /// <summary>
        /// Finds users by the value stored in the Zalleren id field, with no server identifier
        /// condition and no stamping; an empty result throws with its own message. Cards and APB
        /// data are attached as in QueryUsersById.
        /// </summary>
        public System.Collections.Generic.HashSet<Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> QueryUsersByField(
            int zallerenID)
        {
            string query = Strings.StringPool.GetString116() + zallerenUserIdField + Strings.StringPool.GetString89() + zallerenID.ToString() + Strings.StringPool.GetString90();

            DataSet data = connection.QueryDb<Net2MultiSyncServer.DAO.QueryGetNet2Users>(query);

            if (!RowValueReader.HasRows(data, true))
                throw new a.DataException(Strings.StringPool.GetString117());

            HashSet<Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> users =
                new HashSet<Net2MultiSyncServer.DAO.Net2UserInfoMultiSync>();


            foreach (DataRow row in data.Tables[0].Rows)
            {
                Net2MultiSyncServer.DAO.Net2UserInfoMultiSync newuser = new Net2MultiSyncServer.DAO.Net2UserInfoMultiSync(
                    row.Field<int>(Strings.StringPool.GetString92()), syncApb, populateFromNet2)
                {
                    FirstName = row.Field<string>(Strings.StringPool.GetString93()),
                    MiddleName = row.Field<string>(Strings.StringPool.GetString94()),
                    Surname = row.Field<string>(Strings.StringPool.GetString95()),
                    ActivationDate = row.Field<DateTime?>(Strings.StringPool.GetString44()) ?? Net2Base.DAO.Net2UserInfo.SMALLEST_START_DATE,
                    ExpiryDate = row.Field<DateTime?>(Strings.StringPool.GetString46()) ?? Net2Base.DAO.Net2UserInfo.NEVER_EXPIRES_DATE,
                    PinCode = row.Field<string>(Strings.StringPool.GetString55()),
                    AccessLevelName = row.Field<string>(Strings.StringPool.GetString96()),
                    DepartmentId = row.Field<int>(Strings.StringPool.GetString97()),
                    DepartmentName = row.Field<string>(Strings.StringPool.GetString42()),
                    Active = row.Field<bool>(Strings.StringPool.GetString98()),
                    Telephone = row.Field<string>(Strings.StringPool.GetString99()),
                    Extension = row.Field<string>(Strings.StringPool.GetString52()),
                    Fax = row.Field<string>(Strings.StringPool.GetString100()),
                    Field1_100 = row.Field<string>(Strings.StringPool.GetString101()),
                    Field2_100 = row.Field<string>(Strings.StringPool.GetString102()),
                    Field3_50 = row.Field<string>(Strings.StringPool.GetString103()),
                    Field4_50 = row.Field<string>(Strings.StringPool.GetString104()),
                    Field5_50 = row.Field<string>(Strings.StringPool.GetString105()),
                    Field6_50 = row.Field<string>(Strings.StringPool.GetString106()),
                    Field7_50 = row.Field<string>(Strings.StringPool.GetString107()),
                    Field8_50 = row.Field<string>(Strings.StringPool.GetString108()),
                    Field9_50 = row.Field<string>(Strings.StringPool.GetString109()),
                    Field10_50 = row.Field<string>(Strings.StringPool.GetString110()),
                    Field11_50 = row.Field<string>(Strings.StringPool.GetString111()),
                    Field12_50 = row.Field<string>(Strings.StringPool.GetString112()),
                    Field13_Memo = row.Field<string>(Strings.StringPool.GetString53()),
                    Field14_50 = row.Field<string>(Strings.StringPool.GetString113()),
                    AntiPassbackUser = row.Field<bool>(Strings.StringPool.GetString50()),
                    AlarmUser = row.Field<bool>(Strings.StringPool.GetString48()),
                    LockDownExempt = row.Field<bool>(Strings.StringPool.GetString56())
                };

                users.Add(newuser);
            }

            foreach (Net2MultiSyncServer.DAO.Net2UserInfoMultiSync user in users)
            {
                Dictionary<int, List<Net2MultiSyncServer.DAO.PaxtonCardMultiSync>> cards = LoadCards(user.UserId);

                if (cards.ContainsKey(user.UserId)) user.Cards = cards[user.UserId].ToArray();

                if (syncApb)
                {
                    user.AccessLevelSet = accessLevelLoader.BuildAccessLevelsSet(user.UserId);
                    user.IndividualReaderAreas = accessLevelLoader.GetReaderAreas(user.UserId);
                    user.AdvancedAccessLevels = accessLevelLoader.GetAccessLevelNames(user.UserId);
                }
            }

            return users;
        }

        /// <summary>
        /// Works in two steps: QueryUserIds collects matching UserId values, then each id is loaded
        /// by its own QueryUsersById call, so n ids cost n further user queries plus their card and
        /// access level queries. Only the first user of each result is kept, and since
        /// QueryUsersById throws on no match, one id that no longer matches aborts the whole call.
        /// </summary>
        public System.Collections.Generic.HashSet<Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> LoadUsersByIds(
            bool isFullRefresh, string net2UserID)
        {
            DataSet data = QueryUserIds(connection, net2UserID);

            if (!RowValueReader.HasRows(data, true))
                throw new a.DataException(Strings.StringPool.GetString117());

            List<int> ids = new List<int>();
            HashSet<Net2MultiSyncServer.DAO.Net2UserInfoMultiSync> users =
                new HashSet<Net2MultiSyncServer.DAO.Net2UserInfoMultiSync>();


            foreach (var row in data.Tables[0].Rows)
            {
                int id = ((System.Data.DataRow)row).Field<int>(Strings.StringPool.GetString92());
                ids.Add(id);
            }


            foreach (int id in ids)
            {
                Net2MultiSyncServer.DAO.Net2UserInfoMultiSync user = QueryUsersById(isFullRefresh, id).FirstOrDefault();
                users.Add(user);
            }

            return users;
        }

        /// <summary>
        /// Pass-through to ZallerenCardLoader; the result maps a user id to that user's cards, and
        /// callers only use entries that exist.
        /// </summary>
        private Dictionary<int, List<Net2MultiSyncServer.DAO.PaxtonCardMultiSync>> LoadCards(int zallerenID = -1)
        {
            return cardLoader.LoadZallerenCards(zallerenID);
        }

        /// <summary>
        /// Appends net2UserID after int.Parse, so a non-numeric value throws inside the try; that,
        /// like any query failure, is logged and turned into a null return. A null or empty
        /// net2UserID leaves the query text empty.
        /// </summary>
        private DataSet QueryUserIds(Net2Connection datalayer, string net2UserID)
        {
            try
            {
                string query = string.Empty;

                if (!string.IsNullOrEmpty(net2UserID))
                {
                    query = string.Format(Strings.StringPool.GetString121() + int.Parse(net2UserID));
                }

                return datalayer.QueryDb<Net2MultiSyncServer.DAO.QueryGetNet2UserId>(query);
            }
            catch (Exception e)
            {
                Log.Error(Strings.StringPool.GetString120(), e);
                return null;
            }
        }

        /// <summary>
        /// Static, so it uses no instance state; with no net2UserID it runs the unfiltered query,
        /// otherwise it appends the string as given without parsing. Failures are logged and return
        /// null instead of throwing, unlike the instance query methods.
        /// </summary>
        public static DataSet QueryUsersFromDatabase(Net2Connection datalayer, string net2UserID = null)
        {
            try
            {
                string query = string.Empty;

                if (string.IsNullOrEmpty(net2UserID))
                {
                    query = string.Format(Strings.StringPool.GetString122());
                }
                else
                {
                    query = string.Format(Strings.StringPool.GetString119() + net2UserID);
                }

                return datalayer.QueryDb<Net2MultiSyncServer.DAO.QueryGetNet2Users>(query);
            }
            catch (Exception e)
            {
                Log.Error(Strings.StringPool.GetString120(), e);
                return null;
            }
        }
    }
}
