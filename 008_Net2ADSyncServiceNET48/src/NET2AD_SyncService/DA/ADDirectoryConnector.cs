/*
 * Reads user accounts from a directory service and turns them into Net2 user records.
 * ADDirectoryConnector keeps an ordered list of servers and moves the server saved in a local
 * settings file to the front. It connects to the first server that answers, builds a map from
 * group names to access-level names, and runs a filtered query whose validator attaches those
 * names to each user; it can also write attribute changes back. With the first constructor,
 * Connect must run before any query, and BuildGroupMap must run before FetchUsers so the validator
 * has groups to match. UserInfoMapper then copies linked attributes onto a Net2UserInfoEx by
 * reflection, converting types and cutting strings to each field's length.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using ADXS;
using Net2ADSyncServer.DAO;
using Net2Base.DAO;
using AL_MergeHandling.DAOs;
using B;
using a;
using StringTables;
using DatabaseClient = AcuClient.AcuManager;

namespace AdSync {
    /// <summary>
    /// Holds the connection settings and server list for one directory source. The group map, the
    /// inactive counter and the failed-server set are instance state shared by the query, the
    /// validator and the failover methods.
    /// </summary>
    public class ADDirectoryConnector {
        private static readonly ILog Log = LogManager.GetLogger(StringCache.bl());
        /// <summary>
        /// Name of the file under the settings folder that stores the last server reached; the
        /// constructor reads it and SaveActiveServer writes it.
        /// </summary>
        private static readonly string LastServerFileName = StringCache.bM();
        
        /// <summary>
        /// Filled by AddPermissionSets only when the second constructor was called with
        /// obtainADAttriuteNames set to true; otherwise the backing list is never created and this
        /// returns null.
        /// </summary>
        public List<string> CollectedGroupNames {
            get {
                return collectedGroupNames;
            }
        }
        
        /// <summary>
        /// Before any client exists this returns a fixed string, because adClient is only set by
        /// Connect or by the second constructor.
        /// </summary>
        public string CurrentServer {
            get {
                if (adClient != null) {
                    return adClient.Server;
                }
                return StringCache.BV();
            }
        }
        
        /// <summary>
        /// Servers whose bare connection check failed in VerifyCurrentServer. SwitchToNextServer
        /// still moves onto such a server but returns false, and a later successful check removes
        /// it from the set.
        /// </summary>
        private HashSet<string> failedServers = new HashSet<string>();
        
        /// <summary>
        /// source AD, no changes, no creations
        /// </summary>
        ///<param name="uaLdapServers">additional servers, tried after the main server</param>
        ///<param name="user">user for the AD connection</param>
        ///<param name="pass">password for the AD connection</param>
        ///<param name="adDomain">Fully qualified domain of the active directory for fine configuration</param>
        ///<param name="adSecureConnection">True to use LDAPS, false to use normal LDAP</param>
        ///<param name="objectFilterType">Special filter for accounts</param>
        public ADDirectoryConnector(string mainLdapServer, List<string> uaLdapServers, string user, string pass, string adDomain, bool adSecureConnection, string objectFilterType = "(objectClass=user)") {
            secureConnection = adSecureConnection;
            searchBase = adDomain;
            userName = user;
            password = pass;
            objectFilter = objectFilterType;
            collectGroupNames = false;
            //main dc
            servers = new List<string>();
            // The main server always comes first, followed by the additional servers in the order
            // given; a null additional list leaves only the main server.
            servers.Add(mainLdapServer);
            //additional DCs
            if (uaLdapServers != null) {
                foreach (string s in uaLdapServers) {
                    servers.Add(s);
                }
            }

            //first try server last used
            string strLastTriedServer = LoadLastServer();
            // A server saved by an earlier run is moved to the front so it is tried first.
            // Example: servers A, B, C with C saved become C, A, B. Index 0 needs no move, and -1,
            // a saved name that is no longer configured, is ignored.
            if (!string.IsNullOrEmpty(strLastTriedServer)) {
                int nLastIndex = servers.IndexOf(strLastTriedServer);
                if (nLastIndex > 0) {
                    servers.RemoveAt(nLastIndex);
                    servers.Insert(0, strLastTriedServer);
                }
            }

            Log.DebugFormat(StringCache.Bv(), searchBase, userName, objectFilterType);
            Log.DebugFormat(StringCache.BW(),string.Join(StringCache.Bw(),servers));

            // The map starts empty. Until BuildGroupMap fills it, AddPermissionSets matches no
            // group and the validator rejects every user.
            groupMap = new GroupCombinations();
        }

        /// <summary>
        /// Wraps an existing client, so no server list is built and servers stays null, which makes
        /// SwitchToNextServer return false. The search base, user filter and credentials stay unset
        /// here; SetSearchBase and SetUserFilter can supply the first two.
        /// </summary>
        public ADDirectoryConnector(ADClient adClient, bool obtainADAttriuteNames) {
            this.adClient = adClient;
            secureConnection = adClient.SecureConnection; 
            collectGroupNames = obtainADAttriuteNames;
            if (obtainADAttriuteNames) {
                collectedGroupNames = new List<string>();
            }
            groupMap = new GroupCombinations();
        }


        /// <summary>
        /// Sets the type of each known attribute to string, bool or byte array according to the
        /// three property lists; keys that are in no list keep their type. The lists are applied in
        /// order, so a name found in more than one list ends with the type of the last list that
        /// contains it.
        /// </summary>
        public void ApplyAttributeTypes(Dictionary<string, Type> dictAD2Net2UserFields) {
            foreach (string adAttr in new ADStrProperties()) {
                if (dictAD2Net2UserFields.ContainsKey(adAttr)) {
                    dictAD2Net2UserFields[adAttr] = typeof (string);
                }
            }

            foreach (string adAttr in new ADBoolProperties()) {
                if (dictAD2Net2UserFields.ContainsKey(adAttr)) {
                    dictAD2Net2UserFields[adAttr] = typeof (bool);
                }
            }

            foreach (string adAttr in new ADPhotoProperties()) {
                if (dictAD2Net2UserFields.ContainsKey(adAttr)) {
                    dictAD2Net2UserFields[adAttr] = typeof (Byte[]);
                }
            }
        }

        /// <summary>
        /// queries the ActiveDirectory for the actual lengths of the specified attributes
        /// </summary>
        public void GetADFieldLengths(Dictionary<string, int> dictADFields) {
            // Each requested attribute is looked up one at a time under a base built from the
            // domain component of the search base. adClient must already be connected.
            if (dictADFields.Count > 0) {
                LdapPath ldapPath = new LdapPath(searchBase);
                string ldapBase = StringCache.BX() +
                                  ldapPath.GetDomainComponent();
                Dictionary<string, ADClient.ADDataType> adPropsToGet = new Dictionary<string, ADClient.ADDataType>();
                adPropsToGet.Add(StringCache.Bx(), ADClient.ADDataType.INTEGER);
                List<string> lToBeFixed = new List<string>();
                // The keys are copied first because the loop assigns into the same dictionary, and
                // on this framework that would invalidate an enumerator over its keys.
                lToBeFixed.AddRange(dictADFields.Keys);
                foreach (string adFieldNameToGetSizeOf in lToBeFixed) {
                    string sqlFindFieldSize = String.Format(StringCache.BY(), adFieldNameToGetSizeOf);
                    DataSet dsToCheckLength = adClient.GetQueryDataSet(sqlFindFieldSize, adPropsToGet, ldapBase);
                    // A missing result set aborts the whole lookup with an exception that names
                    // the attribute, while an empty result set only falls back to a length of 50.
                    if (dsToCheckLength == null || dsToCheckLength.Tables.Count < 1) {
                        throw new Exception(StringCache.By() + adFieldNameToGetSizeOf);
                    }
                    if (dsToCheckLength.Tables[0].Rows.Count > 0) {
                        // The length is read from the second column of the first row.
                        dictADFields[adFieldNameToGetSizeOf] = Convert.ToInt32(dsToCheckLength.Tables[0].Rows[0][1]);
                    } else {
                        dictADFields[adFieldNameToGetSizeOf] = 50;
                    }
                }
            }
        }

        public void SetSearchBase(string domain) {
            searchBase = domain;
        }

        public void SetUserFilter(string filter) {
            objectFilter = filter;
        }

        /// <summary>
        /// Tries each server in list order and stops at the first whose connection check passes;
        /// that server is saved for the next run. If every server fails, only the last server's
        /// error message is reported and thrown.
        /// </summary>
        public void Connect() {
            bool bIsConnectedAD = false;
            string candidateError = StringCache.BZ();
            foreach (string currentCandidate in servers) {
                try {
                    adClient = new ADClient(currentCandidate, userName, password, secureConnection, 200);
                    adClient.CheckConnection();
                    bIsConnectedAD = true;
                    // Saving here is what lets the constructor of a later instance reorder the
                    // list.
                    SaveActiveServer();
                    break;
                } catch (Exception e) {
                    candidateError = e.Message;
                    Log.WarnFormat(StringCache.Bz(), currentCandidate, candidateError);
                }
            }
            if (!bIsConnectedAD) {
                ErrorReporter.B(StringCache.bA(),candidateError);
                throw new Exception(candidateError);
            }
        }

        /// <summary>
        /// provides all users from the active directory matching the user filter
        /// and assigns the access levels of their group memberships
        /// </summary>
        public List<ADUserInfo> FetchUsers(short nMaxAttempts, short nDelay) {
            // Runs the filtered query with the retry count and delay passed on to the client,
            // collecting the users accepted by AcceptUser. It returns null both when the query is
            // aborted and when anything throws, so an empty directory gives an empty list while a
            // failure gives null.
            try {
                AppLog.A(String.Format(StringCache.ba(), nMaxAttempts), LogLevel.T1);
                // The delay is logged only when more than one attempt is allowed.
                if (nMaxAttempts > 1) {
                    AppLog.A(String.Format(StringCache.bB(), nDelay), LogLevel.T1);
                }
                bool queryAborted = false;
                List<ADUserInfo> adUsers = new List<ADUserInfo>();
                // Reset before each query because AcceptUser increments it while the query runs.
                inactiveCount = 0;
                adClient.Query<ADUserInfo>(adUsers, objectFilter, new ObjectValidator<ADUserInfo>(AcceptUser), nMaxAttempts, PollDelayCalculator.ToMilliseconds(nDelay), out queryAborted, searchBase);
                if (queryAborted) {
                    Log.Warn(StringCache.bb());
                    return null;
                }
                if (adUsers != null) {
                    // Chooses one of three message forms, for zero, one or several inactive users.
                    AppLog.A(string.Format(StringCache.bC(), adUsers.Count, inactiveCount==0? StringCache.M():
                        inactiveCount==1? StringCache.bD(): String.Format(StringCache.bc(),inactiveCount)),LogLevel.T2);
                }
                return adUsers;
            } catch (Exception e) {
                ErrorReporter.B(StringCache.bd(), e.Message);
                return null;
            }
        }
        
        /// <summary>
        /// Updates the entry found by a query formatted from the account name, under the search
        /// base, passing 1 as the last argument. Failures are not thrown: the error and every
        /// attempted key and value are logged, and false is returned.
        /// </summary>
        public bool UpdateUser(string accountName, Dictionary<string, object> values) {
            string str = String.Format(StringCache.bE(), accountName);
            try {
                adClient.Update(str, values, searchBase, 1);
                return true;
            }
            catch (Exception exception1) {
                ErrorReporter.B(StringCache.be(), new object[] { accountName, exception1.Message });
                Log.ErrorFormat(StringCache.bF(), accountName);
                foreach (KeyValuePair<string, object> kvp in values) {
                    Log.ErrorFormat(StringCache.bf(), kvp.Key, kvp.Value);
                }
                return false;
            }
        }

        /// <summary>
        /// Resets the map so that every listed group maps to a list containing only itself; a
        /// duplicate name is logged and keeps its first entry. When renewal is requested, the map
        /// is passed to adClient.AddNestedGroupNames and then rekeyed by ExpandGroupNames. Without
        /// renewal the keys are not cut, while AddPermissionSets cuts memberships to 50 characters,
        /// so a group name longer than 50 characters only matches after renewal.
        /// </summary>
        public void BuildGroupMap(List<string> groupNames, bool renewAdGroupMembershipRecords) {
            groupMap.Clear();
            foreach (string groupname in groupNames) {
                if (ADClient.HasLFx80Set) {
                    Log.DebugFormat(StringCache.bG(), groupname);
                }
                if (!groupMap.ContainsKey(groupname)) {
                    groupMap.Add(groupname, new List<string>{groupname});
                } else {
                    Log.WarnFormat(StringCache.bg(), groupname);
                }
            }
            if (renewAdGroupMembershipRecords) {
                adClient.AddNestedGroupNames(groupMap, searchBase, false);
                ExpandGroupNames();
            }
        }

        /// <summary>
        /// Moves the client to the next server in the list, wrapping from the last to the first;
        /// with servers A, B, C and current server C it picks A. If the current server is not in
        /// the list, IndexOf gives -1 and the first server is chosen. It returns true only if the
        /// new server is not in failedServers. With fewer than two servers it returns false and
        /// leaves the server unchanged.
        /// </summary>
        public bool SwitchToNextServer() {
            if (servers != null && servers.Count > 1) {
                string strCurrentServer = adClient.Server;
                int nIndex = servers.IndexOf(strCurrentServer);
                nIndex++;
                if (nIndex >= servers.Count) {
                    nIndex = 0;
                }
                string nextAvailableServer = servers[nIndex];
                adClient.Server = nextAvailableServer;
                Log.WarnFormat(StringCache.bH(), nextAvailableServer);
                if (!failedServers.Contains(nextAvailableServer)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the current server name to the settings file, creating the folder if needed.
        /// Write errors are only logged, so a failed save never breaks Connect.
        /// </summary>
        public void SaveActiveServer() {
            if (adClient == null) {
                return;
            }
            try {
                string folderPath = GetSettingsFolder();
                Directory.CreateDirectory(folderPath);
                File.WriteAllText(Path.Combine(folderPath, LastServerFileName), adClient.Server);
            } catch (Exception e) {
                Log.WarnFormat(StringCache.bh(), e.Message);
            }
        }

        /// <summary>
        /// With a single server there is nothing to fail over to, so no check is made. Otherwise
        /// the outcome of the bare check updates failedServers, which SwitchToNextServer consults,
        /// and a failure is rethrown to the caller.
        /// </summary>
        public void VerifyCurrentServer() {
            if (servers.Count > 1) {
                try {
                    adClient.CheckConnectionBare();
                    failedServers.Remove(adClient.Server);
                } catch (Exception e) {
                    failedServers.Add(adClient.Server);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Rebuilds the map with keys cut to their first 50 characters, matching the cut that
        /// AddPermissionSets applies to memberships. Only the first truncation per instance is
        /// reported. If two names share the same first 50 characters, the rebuild stops with an
        /// exception and the previous map stays in place.
        /// </summary>
        private void ExpandGroupNames() {
            GroupCombinations gcTempCollect = new GroupCombinations();
            foreach (KeyValuePair<string, List<string>> entry in groupMap) {
                string sKey;
                if (entry.Key.Length > 50) {
                    sKey = entry.Key.Substring(0, 50);
                    if (!truncationReported) {
                        ErrorReporter.A(StringCache.bI(), entry.Key, sKey);
                        truncationReported = true;
                    }
                } else {
                    sKey = entry.Key;
                }
                if (gcTempCollect.ContainsKey(sKey)) {
                    string s = String.Format(StringCache.bi(), entry.Key);
                    ErrorReporter.A(s);
                    throw new Exception(s);
                }
                if (ADClient.HasLFx80Set) {
                    Log.DebugFormat(StringCache.bJ(), sKey);
                }
                gcTempCollect.Add(sKey, entry.Value);
            }
            groupMap = gcTempCollect;
        }

        /// <summary>
        /// Validator passed to the query. A user is accepted only when at least one membership
        /// matches the group map, and accepted inactive users are counted for the summary log.
        /// </summary>
        private bool AcceptUser(ADUserInfo userInfo) {
            bool flag = AddPermissionSets(userInfo);
            if (flag && !userInfo.Active) {
                inactiveCount++;
            }
            return flag;
        }
        
        /// <summary>
        /// Merges the access-level lists of every mapped group the user belongs to into
        /// ADAccessLevelNames without duplicates. Example: memberships G1 and G2 mapped to [G1, X]
        /// and [G2, X] give G1, X, G2. Blank membership entries are logged and skipped. It returns
        /// true if any membership matched, even when all of that group's levels were already
        /// present.
        /// </summary>
        private bool AddPermissionSets(ADUserInfo userInfo) {
            bool retVal = false;
            if (ADClient.HasLFx80Set && userInfo.MemberOf.Count == 0) {
                Log.DebugFormat(StringCache.bj(), userInfo.FullUserString);
            }
            foreach (string sSingleMemberGroup in userInfo.MemberOf) {
                if (String.IsNullOrWhiteSpace(sSingleMemberGroup)) {
                    Log.InfoFormat(StringCache.bK(), userInfo.FullUserString);
                    continue;
                }

                string sMemberGroup = sSingleMemberGroup;
                if (ADClient.HasLFx80Set)
                   Log.DebugFormat(StringCache.bk(), userInfo.FullUserString,sSingleMemberGroup);
                // Cut to 50 characters to match the keys produced by ExpandGroupNames.
                if (sSingleMemberGroup.Length > 50) {
                    sMemberGroup = sSingleMemberGroup.Substring(0, 50);
                }
                // The collected names are the cut forms, and each is kept only once.
                if (collectGroupNames && !CollectedGroupNames.Contains(sMemberGroup)) {
                    CollectedGroupNames.Add(sMemberGroup);
                }
                if (groupMap.ContainsKey(sMemberGroup)) {
                    foreach (string permEntry in groupMap[sMemberGroup]) {
                        if (!userInfo.ADAccessLevelNames.Contains(permEntry)) {
                            userInfo.ADAccessLevelNames.Add(permEntry);
                        }
                    }
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// The folder lies under the local application data folder of the account running the code.
        /// </summary>
        private string GetSettingsFolder() {
            return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringCache.bL()), StringCache.B());
        }

        /// <summary>
        /// Any read error, including a missing file, is swallowed and a fixed fallback string is
        /// returned instead.
        /// </summary>
        private string LoadLastServer() {
            try {
                return File.ReadAllText(Path.Combine(GetSettingsFolder(), LastServerFileName));
            } catch (Exception) {
                return StringCache.M();
            }
        }

        /// <summary>
        /// Null until Connect or the second constructor sets it. Every query, update and failover
        /// goes through this client.
        /// </summary>
        private ADClient adClient;
        
        /// <summary>
        /// Maps a group name to the access-level names granted by membership. ExpandGroupNames
        /// replaces the map rather than changing it in place.
        /// </summary>
        private GroupCombinations groupMap;
        
        private string objectFilter;
        
        private string userName;
        
        private string password;
        
        private string searchBase;
        
        private bool collectGroupNames;
        
        /// <summary>
        /// Ensures the truncation notice is reported only once per instance.
        /// </summary>
        private bool truncationReported;
        
        private bool secureConnection;
        
        /// <summary>
        /// Number of accepted inactive users in the latest FetchUsers run.
        /// </summary>
        private int inactiveCount;
        
        /// <summary>
        /// Server candidates in the order they are tried; null when the instance was built from an
        /// existing client.
        /// </summary>
        private List<string> servers;
        
        private readonly List<string> collectedGroupNames;
    }

    /// <summary>
    /// Builds Net2 user records from directory users using the field link tables of Net2UserInfoEx.
    /// One instance carries the names of the account-name and marker fields, the photo settings and
    /// the flag defaults.
    /// </summary>
    public class UserInfoMapper {
        
        private string markerField;
        
        private string accountNameField;
        
        private string photoAttribute;
        
        private bool importPhoto;

        /// <summary>
        /// Set to true in the constructor; DisableWarnings turns off the conversion notices that
        /// depend on it.
        /// </summary>
        private bool logConversionValues;

        private bool alarmUserDefault;

        private bool antiPassbackUserDefault;

        private static readonly ILog Log = LogManager.GetLogger(StringCache.bU());
        
        public UserInfoMapper(string accountNameField, string markerField, string photoAttribute, bool importPhoto, bool alarmUserDefault, bool antiPassbackUserDefault) {
            this.accountNameField = accountNameField;
            this.markerField = markerField;
            this.photoAttribute = photoAttribute;
            this.alarmUserDefault = alarmUserDefault;
            this.antiPassbackUserDefault = antiPassbackUserDefault;
            this.importPhoto = importPhoto;
            logConversionValues = true;
        }
        
        /// <summary>
        /// Activation dates that are missing or earlier than the database's first date are raised
        /// to that date, and a missing expiry date is set to it. Directory-to-Net2 links are copied
        /// first, then Net2-to-directory links with each pair swapped, so CopyField always receives
        /// the directory attribute first; a later copy to the same field overwrites an earlier one.
        /// The account name and the marker are written last, so they override any linked value.
        /// </summary>
        public Net2UserInfoEx MapToNet2User(ADUserInfo adUser) {
            Net2UserInfoEx newNet2UserInfo = CreateNet2UserInfo();
            newNet2UserInfo.ActivationDate = adUser.ActivateDate == null || adUser.ActivateDate < DatabaseClient.GetFirstDate ? DatabaseClient.GetFirstDate : adUser.ActivateDate;
            newNet2UserInfo.ExpiryDate = adUser.ExpiryDate == null ? DatabaseClient.GetFirstDate : adUser.ExpiryDate;
            newNet2UserInfo.Active = adUser.Active;
            newNet2UserInfo.ADSyncValue =adUser.sAMAccountName;
            newNet2UserInfo.IsSynced = true;
            foreach(string[] sDestination_Source_Pair in Net2UserInfoEx.LinkedADToNet2Fields){
                CopyField(sDestination_Source_Pair[0],sDestination_Source_Pair[1], adUser, newNet2UserInfo);
            }
            foreach(string[] sDestination_Source_Pair in Net2UserInfoEx.LinkedNet2ToAdFields){
                CopyField(sDestination_Source_Pair[1],sDestination_Source_Pair[0], adUser, newNet2UserInfo);
            }

            // The photo is taken only when importing is enabled, the photo attribute is known, and
            // the bytes decode as an image; otherwise the photo fields keep their defaults.
            if (importPhoto && ADUserInfo.DictADAttributes.ContainsKey(photoAttribute)) {
                bool imageConversionOk;
                // The flag starts as whether any bytes exist and is cleared if decoding throws.
                if (imageConversionOk = adUser.ADPhotoByteArray != null) {
                    using (MemoryStream ms = new MemoryStream(adUser.ADPhotoByteArray)) {
                        try {
                            Image.FromStream(ms);        //lets see if we can convert byte[] to image, otherwise skip photo field
                        }
                        catch (Exception ex) {
                            imageConversionOk = false;
                            Log.WarnFormat(StringCache.j(), adUser.ToString(), ex.Message);
                        }
                    }

                    if (imageConversionOk) {
                        newNet2UserInfo.PhotoByteArray = adUser.ADPhotoByteArray;
                        newNet2UserInfo.PhotoMD5Sum = adUser.ADPhotoMD5Sum;
                    }
                }
            }
            SetFieldValue(newNet2UserInfo, accountNameField,adUser.sAMAccountName);
            SetFieldValue(newNet2UserInfo, markerField,StringCache.bm());
            return newNet2UserInfo;
        }

        private Net2UserInfoEx CreateNet2UserInfo() {
            return new Net2UserInfoEx(new DefaultUserFlags(alarmUserDefault,antiPassbackUserDefault));
        }

        
        public void DisableWarnings() {
            logConversionValues = false;
        }
        
        /// <summary>
        /// Splits on commas and succeeds only if there are no more parts than fields and each part
        /// fits its field's length; missing trailing parts are filled with the fallback string.
        /// Example: "Smith,John" with three fields gives Smith, John and the filler. Otherwise it
        /// returns null, which tells SplitValues to cut by length instead.
        /// </summary>
        private string[] TrySplitValues(string value, string[] fieldNames) {
            string[] sParts = value.Split(',');
            bool isValid = true;
            if (sParts.Length <= fieldNames.Length) {
                for (int i = 0; i < sParts.Length; i++) {
                    if (sParts[i].Length > Net2UserInfo.GetFieldLengthByName(fieldNames[i])) {
                        isValid = false;
                        break;
                    }
                }
                if (isValid) {
                    if (sParts.Length == fieldNames.Length) {
                        return sParts;
                    } else {
                        string[] retVal = new string[fieldNames.Length];
                        int num = 0;
                        foreach (string part in sParts)
                        {
                            retVal[num] = part;
                            num++;
                        }
                        for(; num < retVal.Length; num++) {
                            retVal[num] = StringCache.M();
                        }
                        return retVal;
                    }
                }
            }
            return null; 
        }

        
        /// <summary>
        /// Cuts the value into consecutive pieces of each field's length. Example with lengths 3
        /// and 4: "ABCDEFGHI" gives "ABC" and "DEFG" and leaves "HI" over, which is reported as a
        /// warning.
        /// </summary>
        private string[] CutToFieldLengths(string value, string[] fieldNames) {
            string[] sRet = new string[fieldNames.Length];
            string sSubString;
            string str = value;

            for (int i = 0; i < fieldNames.Length; i++) {
                int len = Net2UserInfo.GetFieldLengthByName(fieldNames[i]);
                if (str.Length > len) {
                    sSubString = str.Substring(0, len);
                    str = str.Substring(len);
                } else {
                    sSubString = str;
                    str = StringCache.M();
                }
                sRet[i] = sSubString;
            }
            if (str.Equals(StringCache.M()) == false) {
                //input string was longer than sum of field lengths
                ErrorReporter.Warn(StringCache.bN(), value);
            }
            return sRet;
        }

        
        /// <summary>
        /// Comma splitting is preferred; cutting by length is the fallback when the parts do not
        /// fit.
        /// </summary>
        private string[] SplitValues(string value, string[] fieldNames) {
            string[] sRet = TrySplitValues(value, fieldNames);
            if (sRet != null) {
                return sRet;
            }
            return CutToFieldLengths(value, fieldNames);
        }

        
        /// <summary>
        /// Destination names are separated by semicolons. A string value is split across them; any
        /// other non-null value is reported and, like a null value, leaves every destination set to
        /// the fallback string.
        /// </summary>
        private void AssignToMultipleFields(string destinationFields, object sourceValue, ADUserInfo adUser, Net2UserInfoEx net2User) {
            string[] sydestination_array = destinationFields.Split(';');
            if (sourceValue != null && sourceValue.GetType() == typeof (string)) {
                string[] strArray = SplitValues(sourceValue as string, sydestination_array);
                for (int i = 0; i < strArray.Length; i++) {
                    SetFieldValue(net2User, sydestination_array[i], strArray[i]);
                }
                return;
            }
            if (sourceValue != null) {
                ErrorReporter.A(StringCache.bn(), sourceValue);
            }
            foreach (string destinationField in sydestination_array){
                SetFieldValue(net2User, destinationField, StringCache.M());
            }
        }
        
        /// <summary>
        /// Attributes missing from ADUserInfo.DictADAttributes are reported and nothing is set. A
        /// net2Field that contains a semicolon names several destinations.
        /// </summary>
        private void CopyField(string adAttribute, string net2Field, ADUserInfo adUser, Net2UserInfoEx net2User) {
            if (ADUserInfo.DictADAttributes.ContainsKey(adAttribute)) {
                object sourceVal = adUser.GetADAttributeValue(adAttribute);
                //multiple linked fields, NET2 must be always string
                if (net2Field.Contains(';')) {
                    AssignToMultipleFields(net2Field,sourceVal,adUser,net2User);
                } else {
                    SetFieldValue(net2User, net2Field, sourceVal);
                }
                return;
            }
            ErrorReporter.A(StringCache.bO(), adAttribute, net2Field);
        }
        
        /// <summary>
        /// Sets a public instance property by name, converting between string, bool and byte-array
        /// values and the property's type. Strings longer than the field length are cut and
        /// reported. For bool fields, SetBoolFieldValid records whether the text was a valid bool.
        /// Byte arrays become hex text, or are read as ASCII text for bool fields. Unknown or
        /// read-only properties are only logged, and any exception is reported instead of thrown.
        /// </summary>
        private void SetFieldValue(Net2UserInfoEx net2User, string fieldName, object value) {
            PropertyInfo pi = net2User.GetType().GetProperty(fieldName,BindingFlags.Instance|BindingFlags.Public);
            if (value == null) {
                //empty Strings mean dont change this value
                value = StringCache.M();
            }
            try{
                // The length is used only to cut string results.
                int fieldLen = Net2UserInfo.GetFieldLengthByName(fieldName);
                object sSetVal;

                if (pi != null && pi.CanWrite) {
                    if (value.GetType() == typeof(string)) {
                        if (pi.PropertyType == typeof(string)) {
                            if ((value as string).Length > fieldLen) {
                                sSetVal = (value as string).Substring(0, fieldLen);
                                ErrorReporter.A(StringCache.bo(), fieldName, value);
                            } else {
                                sSetVal = value;
                            }
                        } else if (pi.PropertyType == typeof(bool)) {
                            sSetVal = ADUtils.StringToBool(value);
                            //if the string representation of a bool field is invalid, don't set it
                            bool refVal =ADUtils.IsValidBoolString(value);
                            net2User.SetBoolFieldValid(fieldName, refVal);
                            if (logConversionValues && !refVal) {
                                Log.InfoFormat(StringCache.bP(), value, sSetVal, fieldName);
                            }
                        } else {
                            Log.WarnFormat(StringCache.bp(), fieldName, fieldName.GetType());
                            sSetVal = value;
                        }
                    } else if (value.GetType() == typeof (bool)) {
                        if (pi.PropertyType == typeof(string)) {
                            sSetVal = ADUtils.BoolToString((bool)value);
                        } else if (pi.PropertyType == typeof (bool)) {
                            sSetVal = value;
                        } else {
                            Log.WarnFormat(StringCache.bQ(),fieldName,fieldName.GetType());
                            sSetVal = null;
                        }
                    } else if (value.GetType() == typeof (Byte[])) {
                        if (pi.PropertyType == typeof(string)) {
                            if (logConversionValues) {
                                Log.WarnFormat(StringCache.bq(), fieldName);
                            }
                            sSetVal = ADUtils.ByteArrayToHexString((Byte[])value);
                            if ((sSetVal as string).Length > fieldLen) {
                                sSetVal = ((string)sSetVal).Substring(0, fieldLen);
                                ErrorReporter.A(StringCache.bR(), fieldName, sSetVal);
                            }
                        } else if (pi.PropertyType == typeof(bool)) {
                            if (logConversionValues) {
                                Log.WarnFormat(StringCache.br(), fieldName);
                            }
                            // The bytes are read as ASCII text and then parsed like a string bool.
                            string sIntermediate = System.Text.Encoding.ASCII.GetString(value as Byte[]);
                            sSetVal = ADUtils.StringToBool(sIntermediate);
                            //if the string representation of a bool field is invalid, don't set it
                            bool refVal = ADUtils.IsValidBoolString(sIntermediate);
                            if (!refVal) {
                                Log.WarnFormat(StringCache.bS(), sIntermediate, fieldName);
                            }
                            net2User.SetBoolFieldValid(fieldName, refVal);
                        } else {
                            Log.ErrorFormat(StringCache.bQ(),fieldName,fieldName.GetType());
                            sSetVal = null;
                        }
                    } else {
                        Log.ErrorFormat(StringCache.bs(), fieldName);
                        sSetVal = value;
                    }
                    // Reached from every conversion branch; if setting the value throws, the catch
                    // only reports the error.
                    pi.SetValue(net2User, sSetVal, null);
                } else {
                    Log.WarnFormat(StringCache.bT(), fieldName);
                }
            }
            catch (Exception e) {
                ErrorReporter.B(StringCache.bt(), e.Message);
            }
        }
    }
}
