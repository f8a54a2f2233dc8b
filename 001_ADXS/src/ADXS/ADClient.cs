/*
 * Reads and writes Active Directory objects over LDAP with a fixed server, account, password and
 * security mode, all set through SetParams. Every query builds its search base with GetSearchRoot,
 * runs a DirectorySearcher, and turns each hit into a typed object, a DataSet row or an update.
 * Typed objects are filled by reflection over properties that carry an ADAttribute. The
 * list-filling Query either walks results on the calling thread or fans them out to tasks, with a
 * semaphore capping how many run at once. Recursive group lookups and schema queries build on the
 * same connection settings.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Drawing;
using System.Reflection;
using System.Text;
using log4net;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Threading;
using System.DirectoryServices.ActiveDirectory;
using Impersonation = App.Admin.UserImpersonation;

namespace ADXS
{
    /// <summary>
    /// Signature of OnNumberToBeProcessedKnown, which the list-filling HandleSearch raises once
    /// with the number of search results before it reads any of them, so a listener can size a
    /// progress display.
    /// </summary>
    public delegate void NumberToBeProcessedKnownHandler(object source, int numberToBeProcessed);

    public partial class ADClient
    {
        #region Fields

        /// <summary>
        /// Static, so one setting is shared by every ADClient in the process; only the 0x80 bit is
        /// tested, and it switches on the verbose debug logging seen throughout the queries.
        /// </summary>
        private static int LogFlags = 0; // 0x00 => no debugging

        /// <summary>
        /// Any non-zero PageSize makes DirectorySearcher ask for paged results, so searches can
        /// return more entries than one server reply would hold; this is the page size used when
        /// the caller gives none.
        /// </summary>
        public const int DEFAULT_PAGE_SIZE = 200;

        #endregion

        #region Log

        private static readonly ILog m_logger = LogManager.GetLogger("ADXClient");

        #endregion

        #region Property

        /// <summary>
        /// True only when bit 0x80 of the shared LogFlags is set; the query and group code checks
        /// it before writing filters, paths and attribute values to the log.
        /// </summary>
        public static bool HasLFx80Set
        {
            get { return (ADClient.LogFlags & 0x80) == 0x80; }
            // Assignment replaces the whole flag word, so setting true leaves exactly 0x80 and
            // setting false clears every bit, not just this one.
            set { ADClient.LogFlags = value ? 0x80 : 0x00; }
        }

        /// <summary>
        /// When true, GetSearchRoot and the principal context append SECURE_PORT_EXT to the server
        /// name and use encrypted or SSL binds; when false they use the plain server name with a
        /// secure or signed and sealed bind.
        /// </summary>
        public bool SecureConnection { get; set; } // e.g. LDAP Server: <ServerFQDN>:636

        #endregion

        #region Public Constructors

        /// <summary>
        /// Leaves server, account, password and page size unset, so SetParams must be called before
        /// any query builds a search root.
        /// </summary>
        public ADClient()
        { }

        /// <summary>
        /// Same as calling SetParams right after the empty constructor.
        /// </summary>
        public ADClient(string server, string userName, string password, bool secureConnection, int pageSize = DEFAULT_PAGE_SIZE)
        {
            SetParams(server, userName, password, secureConnection, pageSize);
        }

        #endregion

        #region Public PropertyMethods

        /// <summary>
        /// Name of the first column in every table from GetQueryDataSet; it holds each row's
        /// LdapPath and can't collide with a caller's attribute unless one is named the same.
        /// </summary>
        private const string PATH_COL = "ldapPath";
        /// <summary>
        /// Appended to the server name for secure connections, turning e.g. "srv" into the address
        /// "srv:636".
        /// </summary>
        public const string SECURE_PORT_EXT = ":636";

        /// <summary>
        /// Selects both the DataColumn type and the reader used for each requested attribute in the
        /// DataSet search.
        /// </summary>
        public enum ADDataType { STRING, DATETIME, INTEGER, IMAGE, PATH_ARRAY };

        private string m_Server;
        private string m_UserName;
        private string m_Password;
        private int m_PageSize;
        /// <summary>
        /// Set by worker tasks and read by the thread that waits for them, which is why it is
        /// volatile; each list-filling search resets it before it starts.
        /// </summary>
        private volatile bool m_errorOccurred = false;

        /// <summary>
        /// Only stores the values; no connection is made until a query, CheckConnection or a schema
        /// call runs.
        /// </summary>
        public void SetParams(string server, string userName, string password, bool useSecureConnection, int pageSize = DEFAULT_PAGE_SIZE)
        {
            this.m_Server = server;
            this.m_UserName = userName;
            this.m_Password = password;
            this.m_PageSize = pageSize;
            this.SecureConnection = useSecureConnection;
            // The log line names user and server but leaves the password out.
            m_logger.DebugFormat("ADClient connects to {0}@{1} using page size {2} {3}", m_UserName, m_Server, m_PageSize, useSecureConnection ? "using a secure connection" : "");
        }

        /// <summary>
        /// Changing the server keeps the stored credentials and security mode, and only affects
        /// search roots and contexts built afterwards.
        /// </summary>
        public string Server
        {
            get { return this.m_Server; }
            set { this.m_Server = value; }
        }

        /// <summary>
        /// Lists the names of all domains in the forest, one entry per domain, in the order the
        /// forest returns them.
        /// </summary>
        public List<string> GetListOfDomains(string rootDomain)
        {
            m_logger.DebugFormat("Fetching list of domains, using the impersonation of user: {0}.", m_UserName);
            List<string> result = new List<string>();
            // Forest.GetCurrentForest works under the current thread's identity, so the stored
            // account is impersonated against rootDomain for the whole lookup and reverted when
            // the block ends.
            using (new Impersonation(m_UserName, rootDomain, m_Password))
            {
                using (Forest forest = Forest.GetCurrentForest())
                {
                    foreach (Domain item in forest.Domains)
                    {
                        // Each Domain object is disposed as soon as its name has been copied.
                        using (item)
                        {
                            m_logger.Debug(item.Name);
                            result.Add(item.Name);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Looks up the account given in SetParams, not the process identity, inside the container
        /// named by ldapPath, and returns its sAMAccountName, or null when it isn't found or any
        /// step throws.
        /// </summary>
        public string GetSAMAccouyntNameOfLogedOnUser(string ldapPath)
        {
            try
            {
                string address;
                ContextOptions options;
                // The secure path goes to the SSL port with Negotiate plus SSL; otherwise
                // Negotiate with signing and sealing protects the bind on the default port.
                if (SecureConnection)
                {
                    address = this.m_Server + SECURE_PORT_EXT;
                    options = ContextOptions.Negotiate | ContextOptions.SecureSocketLayer;
                }
                else
                {
                    address = this.m_Server;
                    options = ContextOptions.Negotiate | ContextOptions.Signing | ContextOptions.Sealing;
                }
                using (PrincipalContext pc = new PrincipalContext(ContextType.Domain, address, ldapPath, options, m_UserName, m_Password))
                {
                    // The configured user name is also the identity searched for, so the result is
                    // that account's own pre-Windows 2000 name.
                    UserPrincipal user = UserPrincipal.FindByIdentity(pc, m_UserName);

                    if (user != null)
                    {
                        return user.SamAccountName;
                    }
                    m_logger.ErrorFormat("Failed to find the sAMACount name for user: {0}.", m_UserName);
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as null, the same value as "not found", so
                // callers can't tell the two apart.
                m_logger.ErrorFormat("Failed to find the sAMACount name. Message: {0}.", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the sorted names of the properties on the user with the given sAMAccountName
        /// whose values are a string or string array, merged with the names the ADStrProperties set
        /// starts with.
        /// </summary>
        public List<string> GetStringPropertyNamesBySAMAccountName(string sAMAccountName)
        {
            try
            {
                // Names already in the starting set pass the Contains check below, so they are
                // kept without their type being inspected or logged.
                HashSet<string> result = new ADStrProperties();
                using (DirectoryEntry root = GetSearchRoot(""))
                {
                    using (DirectorySearcher search = new DirectorySearcher(root))
                    {
                        // The account name is escaped before it goes into the filter, so
                        // characters such as parentheses or an asterisk in it can't change the
                        // filter's structure.
                        search.Filter = string.Format("(&(objectCategory=person)(objectClass=user)(sAMAccountName={0}))", EscapeIllegalSearchFilterCharacters(sAMAccountName, true));
                        using (SearchResultCollection resulColl = search.FindAll())
                        {
                            if (resulColl != null)
                            {
                                // Check if user exists
                                foreach (var item in resulColl)
                                {
                                    using (DirectoryEntry de = GetResultEntry((SearchResult)item))
                                    {
                                        System.DirectoryServices.PropertyCollection pc = de.Properties;
                                        foreach (string propName in pc.PropertyNames)
                                        {
                                            // A name seen on an earlier matching entry is skipped,
                                            // so each property is classified only once even when
                                            // several users match.
                                            if (!result.Contains(propName))
                                            {
                                                // Only the runtime type of Value decides: a string
                                                // or string[] is added, any other type (numbers,
                                                // byte arrays, dates) is only logged.
                                                Type type = pc[propName].Value.GetType();
                                                if (type == typeof(string))
                                                {
                                                    result.Add(propName);
                                                    m_logger.InfoFormat("New String property: '{0}' added.", propName);
                                                }
                                                else if (type == typeof(string[]))
                                                {
                                                    result.Add(propName);
                                                    m_logger.InfoFormat("New String array property: '{0}' added.", propName);
                                                }
                                                else
                                                {
                                                    m_logger.InfoFormat("NOT added property: '{0}' as it is of type: '{1}'", propName, type.ToString());
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Return the result for ordering and sending out
                List<string> lstResult = result.ToList<string>();
                // The HashSet has no order, so the list is sorted to give callers a stable,
                // alphabetical result.
                lstResult.Sort();
                return lstResult;
            }
            catch (Exception ex)
            {
                // Any failure, including a failed bind or search, reaches the caller as an
                // ADException carrying the original message.
                throw new ADException("Error getting string property names from AD server: " + ex.Message);
            }
        }

        /// <summary>
        /// Binds to the default naming context and runs one group search; any bind or search error
        /// is thrown as is.
        /// </summary>
        public void CheckConnectionBare()
        {
            using (DirectoryEntry deRoot = GetSearchRoot(""))
            {
                using (DirectorySearcher search = new DirectorySearcher(deRoot))
                {
                    search.Filter = "(objectClass=group)";
                    // The result is ignored; the call only forces the bind and a round trip to the
                    // server, where credential or network errors surface.
                    search.FindOne();
                }
            }
        }

        /// <summary>
        /// Same check as CheckConnectionBare, but every failure is wrapped in an ADException.
        /// </summary>
        public void CheckConnection()
        {
            try
            {
                CheckConnectionBare();
            }
            catch (Exception x)
            {
                throw new ADException("Error connecting to AD server: " + x.Message);
            }
        }

        /// <summary>
        /// Throws ADException if failed to query the schema.
        /// </summary>
        /// <returns>The sorted names of the 'user' class attributes with a string or boolean syntax.</returns>
        public List<string> GetSortedStrBoolPropertyNames()
        {
            List<string> result = new List<string>();
            // Binds to the configured server with the stored credentials and reads its schema;
            // errors from this call are not wrapped in ADException.
            using (ActiveDirectorySchema schema = ActiveDirectorySchema.GetSchema(new DirectoryContext(DirectoryContextType.DirectoryServer, this.m_Server, m_UserName, this.m_Password)))
            {
                using (ActiveDirectorySchemaClass adsc = schema.FindClass("user"))
                {
                    if (adsc != null)
                    {
                        foreach (ActiveDirectorySchemaProperty p in adsc.GetAllProperties())
                        {
                            ActiveDirectorySyntax syntax = p.Syntax;
                            // Only DirectoryString and Bool syntaxes pass; for example an
                            // attribute of integer or DN syntax is left out.
                            if (syntax == ActiveDirectorySyntax.DirectoryString || syntax == ActiveDirectorySyntax.Bool)
                            {
                                result.Add(p.Name);
                            }
                        }
                    }
                    else
                    {
                        throw new ADException("Could not retrieve a 'ActiveDirectorySchemaClass' for class 'user'.");
                    }
                }
            }
            result.Sort();
            return result;
        }

        #endregion

        #region Public MethodsAndEvents

        /// <summary>
        /// Raised with the number of search results before the list-filling search reads them.
        /// </summary>
        public event NumberToBeProcessedKnownHandler OnNumberToBeProcessedKnown;

        /// <summary>
        /// Raised once per search result after it has been read, whether or not it was added to the
        /// list.
        /// </summary>
        public event EventHandler OnOneRecordProcessed;

        /// <summary>
        /// Drops all subscribers of both events at once, for example before a client is reused for
        /// another run.
        /// </summary>
        public void ClearEventHandlers()
        {
            OnNumberToBeProcessedKnown = null;
            OnOneRecordProcessed = null;
        }

        /// <param name="filter">The Active Directory search filter.</param>
        /// <param name="AddObjectValidator">Validating code may be passed here to execute validation on added objects.</param>
        /// <param name="ldapPath">The DN part of the full (LDAP) search path. Relative to the default naming context.</param>
        public List<T> Query<T>(string filter, ObjectValidator<T> AddObjectValidator, ADFieldNameSupplier<T> ADFieldNameSupplier, string ldapPath = "") where T : class, new()
        {
            // Returns a new list, filled by reading every search result in its own task; root and
            // searcher are disposed when the block is left, even on return.
            try
            {
                using (DirectoryEntry root = GetSearchRoot(ldapPath))
                {
                    using (DirectorySearcher search = new DirectorySearcher(root))
                    {
                        search.Filter = filter;
                        // Paged search, so large result sets aren't cut off at the server's
                        // single-reply limit.
                        search.PageSize = m_PageSize;
                        return HandleSearch<T>(search, AddObjectValidator, ADFieldNameSupplier);
                    }
                }
            }
            catch (Exception x)
            {
                m_logger.ErrorFormat("ADQuery Exception: {0}", x.ToString());
                // Any error, including the ADException raised by HandleSearch, is logged in full
                // and rethrown as a new ADException with only the message text.
                throw new ADException("Error performing query: " + x.Message);
            }
        }

        /// <param name="lstT">The list to which searched records of interest must be added.</param>
        /// <param name="filter">The Active Directory search filter.</param>
        /// <param name="AddObjectValidator">Validating code may be passed here to execute validation on added objects.</param>
        /// <param name="maximumADSyncThreads">Maximum number of concurrently executing 'tasks' that investigate individual search results, Active Directory wise. Subsequent different results thus demand and use re-used 'threads' from a limited ThreadPool.</param>
        /// <param name="problemOccurred">'False' if everything went fine, 'True' if a problem occurred and the 'list' should better be discarded.</param>
        /// <param name="ldapPath">The DN part of the full (LDAP) search path. Relative to the default naming context.</param>
        public void Query<T>(List<T> lstT, string filter, ObjectValidator<T> AddObjectValidator, short maximumADSyncThreads, int? adSyncTimeOut, out bool problemOccurred, string ldapPath = "") where T : class, new()
        {
            // Starts false; only an exception from the search or a failure reported by
            // HandleSearch sets it to true.
            problemOccurred = false;
            if (HasLFx80Set)
                m_logger.DebugFormat("Filter: '{0}', ldapPath: '{1}'", filter, ldapPath);
            try
            {
                using (DirectoryEntry root = GetSearchRoot(ldapPath))
                {
                    using (DirectorySearcher search = new DirectorySearcher(root))
                    {
                        search.Filter = filter;
                        search.PageSize = m_PageSize;
                        HandleSearch<T>(lstT, search, AddObjectValidator, maximumADSyncThreads, out problemOccurred, adSyncTimeOut);
                    }
                }
            }
            catch (Exception x)
            {
                // Unlike the list-returning overload, this one never throws: errors are logged and
                // only reported through problemOccurred.
                problemOccurred = true;
                m_logger.ErrorFormat("ADQuery Exception: {0}", x.ToString());
            }
        }

        /// <summary>
        /// Throws ADException if failed to query the schema.
        /// </summary>
        /// <param name="lstAttributeNames">An empty result upon empty parameter; attributes that can't be found are left out.</param>
        public Dictionary<string, ActiveDirectorySyntax> GetAttributeSyntaxes(List<string> lstAttributeNames)
        {
            Dictionary<string, ActiveDirectorySyntax> result = new Dictionary<string, ActiveDirectorySyntax>();
            // An empty name list returns an empty dictionary without contacting the server.
            if (lstAttributeNames.Count > 0)
            {
                using (ActiveDirectorySchema schema = ActiveDirectorySchema.GetSchema(new DirectoryContext(DirectoryContextType.DirectoryServer, this.m_Server, m_UserName, this.m_Password)))
                {
                    using (ActiveDirectorySchemaClass adsc = schema.FindClass("user"))
                    {
                        if (adsc != null)
                        {
                            foreach (ActiveDirectorySchemaProperty p in adsc.GetAllProperties())
                            {
                                // Matching is case-sensitive, so a name must be spelled exactly as
                                // in the schema, e.g. "givenName" and not "givenname".
                                foreach (string name in lstAttributeNames)
                                {
                                    if (p.Name.Equals(name))
                                    {
                                        // The break stops at the first match, so a name listed
                                        // twice still gives only one entry and no duplicate-key
                                        // error.
                                        result.Add(name, p.Syntax);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            throw new ADException("Could not retrieve a 'ActiveDirectorySchemaClass' for class 'user'.");
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a DataSet with one table named "Table": an ldapPath column plus one typed column
        /// per entry in properties, and one row per result entry.
        /// </summary>
        public DataSet GetQueryDataSet(string filter, Dictionary<string, ADDataType> properties, string ldapPath = "")
        {
            try
            {
                using (DirectoryEntry root = GetSearchRoot(ldapPath))
                {
                    using (DirectorySearcher search = new DirectorySearcher(root))
                    {
                        search.Filter = filter;
                        search.PageSize = m_PageSize;
                        return HandleSearch(search, properties);
                    }
                }
            }
            catch (Exception x)
            {
                m_logger.ErrorFormat("ADQuery Exception: {0}", x.Message);
                throw new ADException("Error performing query: " + x.Message);
            }
        }

        /// <summary>
        /// Updates the first entry matching the filter with the given attribute values and returns
        /// 1, or 0 when nothing matched.
        /// </summary>
        public int Update(string filter, Dictionary<string, object> values, string ldapPath, int recordLimit = 1)
        {
            int single = 0;
            try
            {
                using (DirectoryEntry root = GetSearchRoot(ldapPath))
                {
                    using (DirectorySearcher search = new DirectorySearcher(root))
                    {
                        search.Filter = filter;
                        foreach (KeyValuePair<string, object> item in values)
                        {
                            // Only the attributes being written are loaded, which is what
                            // HandleUpdate reads to compare the old value's type.
                            search.PropertiesToLoad.Add(item.Key);
                        }
                        search.PageSize = m_PageSize;
                        // Only the first match is used, so a filter matching several entries
                        // changes just one of them.
                        using (DirectoryEntry entry = GetResultEntry(search.FindOne()))
                        {
                            if (entry != null)
                            {
                                HandleUpdate(entry, values);
                                ++single;
                            }
                        }
                    }
                }
                // The count is 0 or 1; any failure in the search, the type handling or the commit
                // becomes an ADException.
                return single;
            }
            catch (Exception x)
            {
                throw new ADException("Error performing LDAP update: " + x.Message);
            }
        }

        /// <summary>
        /// Same update, with the path given as an LdapPath and turned into its string form.
        /// </summary>
        public int Update(string filter, Dictionary<string, object> values, LdapPath ldapPath, int recordLimit = 1)
        {
            return Update(filter, values, ldapPath.ToString(), recordLimit);
        }

        /// <summary>
        /// Adds, under each group name in dictGroupNames, the names of all groups nested inside it
        /// at any depth, searching below ldapPath.
        /// </summary>
        public void AddNestedGroupNames(GroupCombinations dictGroupNames, string ldapPath, bool useDCPathOnly = true)
        {
            // Nothing to search for; an empty OR clause would also make an invalid filter.
            if (dictGroupNames.Count == 0)
            {
                return;
            }

            // When useDCPathOnly is false the path is reduced to its domain component part, so the
            // search covers the whole domain rather than one container.
            if (!useDCPathOnly)
            {
                LdapPath lp = new LdapPath(ldapPath);
                ldapPath = lp.GetDomainComponent();
            }


            // Only the first name of each dictionary value is used; with two entries named A and B
            // the filter becomes (&(objectClass=group)(|(X=A)(X=B))), where X is the value of
            // SC.name and each name is escaped first.
            string filter = String.Format
                (
                    "(&(objectClass=group)(|{0}))", String.Join("", dictGroupNames.Select(x => String.Format("({0}={1})", SC.name, EscapeIllegalSearchFilterCharacters(x.Value[0], true))))
                );
            if (HasLFx80Set)
            {
                m_logger.DebugFormat("Main filter: '{0}'", filter);
                m_logger.DebugFormat("Path: '{0}'", ldapPath);
            }
            // Only these two attributes are loaded, which are the two read from each result below.
            string[] propertiesToLoad = new string[] { SC.name, SC.distinguishedName };
            using (DirectoryEntry searchRoot = GetSearchRoot(ldapPath))
            {
                using (DirectorySearcher searcher = new DirectorySearcher(searchRoot, filter, propertiesToLoad))
                {
                    using (SearchResultCollection results = searcher.FindAll())
                    {
                        if (HasLFx80Set)
                        {
                            m_logger.DebugFormat("--Found: {0} groups", results.Count);
                        }
                        int groupNumber = 1;
                        foreach (SearchResult result in results)
                        {
                            string distinguishedName = result.Properties["distinguishedName"][0].ToString();
                            string groupName = result.Properties["name"][0].ToString();
                            if (HasLFx80Set)
                            {
                                m_logger.InfoFormat("*Testing main group [{0}]: '{1}'", groupNumber, groupName);
                                groupNumber++;
                            }
                            // Each top-level group is the root of its own recursive walk, and its
                            // name is passed down unchanged as the owner of every group found
                            // beneath it.
                            AddNestedGroupNamesByDistinguishedGroupNames(dictGroupNames, groupName, distinguishedName, ldapPath);
                        }
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        private HashSet<string> GetDefaultPropertyNames()
        {
            HashSet<string> hashSetpr = new HashSet<string>();
            return hashSetpr;
        }

        /// <summary>
        /// Finds the groups whose memberOf holds distinguishedGroupName, records each one under
        /// name, and recurses into each newly recorded group.
        /// </summary>
        private void AddNestedGroupNamesByDistinguishedGroupNames(GroupCombinations lstGroupNames, string name, string distinguishedGroupName, string ldapPath)
        {
            // Distinguished names may contain parentheses, asterisks or backslashes, so the DN is
            // escaped before it goes into the memberof clause.
            distinguishedGroupName = EscapeIllegalSearchFilterCharacters(distinguishedGroupName, true);
            string filter = String.Format("(&(objectClass=group)(memberof={0}))", distinguishedGroupName);
            if (HasLFx80Set)
            {
                m_logger.InfoFormat("**Nested filter: '{0}'", filter);
            }
            using (DirectoryEntry searchRoot = GetSearchRoot(ldapPath))
            {
                // Loads the root's properties, which binds now so that a bad path or bad
                // credentials fail here rather than during the search.
                searchRoot.RefreshCache();
                using (DirectorySearcher searcher = new DirectorySearcher(searchRoot, filter))
                {
                    using (SearchResultCollection results = searcher.FindAll())
                    {
                        foreach (SearchResult result in results)
                        {
                            // Results are checked again for the group class before their name and
                            // DN are read.
                            if (result.Properties.Contains("objectClass") && result.Properties["objectClass"].Contains("group"))
                            {
                                string distinguishedGroupName2 = result.Properties["distinguishedName"][0].ToString();
                                string name2 = result.Properties["name"][0].ToString();
                                if (HasLFx80Set)
                                {
                                    m_logger.DebugFormat("***Recursively testing nested group: '{0}' now", name2);
                                }
                                // Descends only when AddIfNotPresent returns true, so a group it
                                // reports as already recorded under this owner is not searched
                                // again.
                                if (lstGroupNames.AddIfNotPresent(name2, name))
                                    AddNestedGroupNamesByDistinguishedGroupNames(lstGroupNames, name, distinguishedGroupName2, ldapPath);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs one task per result with no limit on how many run at once, reads each entry through
        /// ReadDirEntry with the field-name supplier, and keeps the objects that pass the
        /// validator.
        /// </summary>
        private List<T> HandleSearch<T>(DirectorySearcher search, ObjectValidator<T> objectValidator, ADFieldNameSupplier<T> adFieldNameSupplier) where T : class, new()
        {
            List<T> lstT = new List<T>();
            List<Task> searchResultTasks = new List<Task>();
            try
            {
                using (SearchResultCollection resulColl = search.FindAll())
                {
                    if (resulColl != null)
                    {
                        foreach (var item in resulColl)
                        {
                            // The cast result is copied to a variable declared inside the loop, so
                            // each task captures its own search result.
                            var searchResult = (SearchResult)item;
                            // Define a task for the search result of the current search result item
                            searchResultTasks.Add(Task.Factory.StartNew(() =>
                            {
                                using (DirectoryEntry resultDirEntry = GetResultEntry(searchResult))
                                {
                                    if (resultDirEntry != null)
                                    {
                                        T objT = ReadDirEntry<T>(resultDirEntry, adFieldNameSupplier);
                                        // A null validator accepts every object; the list is
                                        // locked because several tasks may add at the same time.
                                        if (objectValidator == null || objectValidator.Invoke(objT))
                                            lock (lstT)
                                                lstT.Add(objT);
                                    }
                                }
                            }));
                        }
                    }
                    // Waits for every task; any exception thrown inside one comes back here as an
                    // AggregateException.
                    Task.WaitAll(searchResultTasks.ToArray());
                }
            }
            catch (AggregateException ae)
            {
                // Logs each inner error and marks all as handled, so the ADException below, which
                // includes the flattened errors, is the only thing thrown.
                ae.Handle(x => { m_logger.ErrorFormat("AE: {0}", x.Message); return true; });
                throw new ADException(String.Format("Failed to handle Query! Errors: {0}", ae.Flatten()));
            }
            return lstT;
        }

        /// <summary>
        /// Fills lstT from the search, on the calling thread when the thread limit works out to 1
        /// or with at most that many concurrent tasks otherwise, and sets problemOccurred when any
        /// result fails or the wait times out.
        /// </summary>
        private void HandleSearch<T>(List<T> lstT, DirectorySearcher search, ObjectValidator<T> objectValidator, short maximumADSyncThreads, out bool problemOccurred, int? adSyncTimeOut = null) where T : class, new()
        {
            problemOccurred = false;
            // Get a valid setting for maximum AD sync threads
            maximumADSyncThreads = GetValidMaximumADSyncThreads(maximumADSyncThreads);
            // Handle the special and typical case
            if (maximumADSyncThreads == 1)
            {
                // Reset the error flag
                m_errorOccurred = false;
                // Single-thread path: results are read in order, and an error on one result is
                // logged and does not stop the others.
                using (SearchResultCollection resulColl = search.FindAll())
                {
                    if (resulColl != null)
                    {
                        // Fired before the loop with the full result count, so a listener knows
                        // the total before the per-record events start.
                        OnNumberToBeProcessedKnown?.Invoke(this, resulColl.Count);
                        foreach (var item in resulColl)
                        {
                            var searchResult = (SearchResult)item;
                            string searchPath = searchResult.Path;
                            try
                            {
                                using (DirectoryEntry resultDirEntry = GetResultEntry(searchResult))
                                {
                                    // Only entries whose schema class is "user" become objects
                                    // here; other entries are skipped but still counted by
                                    // OnOneRecordProcessed.
                                    if (resultDirEntry != null && resultDirEntry.SchemaClassName.Equals("user"))
                                    {
                                        T objT = ReadDirEntry<T>(resultDirEntry);
                                        if (objectValidator == null || objectValidator.Invoke(objT))
                                            lock (lstT)
                                                lstT.Add(objT);
                                    }
                                }
                                // Raised only when reading the result succeeded; a failing result
                                // goes to the catch and raises no event.
                                OnOneRecordProcessed?.Invoke(this, EventArgs.Empty);
                            }
                            catch (Exception x)
                            {
                                // One failure marks the whole run, and the list is cleared after
                                // the loop.
                                m_errorOccurred = true;
                                m_logger.ErrorFormat("Caught a 'task' exception. SearchDirPath: '{0}'.\nMessage: {1}.", searchPath, x);
                            }
                        }
                    }
                }
                // On the single-thread path a failed run leaves the caller an empty list as well
                // as problemOccurred set to true.
                if (m_errorOccurred)
                {
                    problemOccurred = true;
                    lstT.Clear();
                }
            }
            else
            {
                // Define a list of tasks
                List<Task> tasks = new List<Task>();
                // Reset the error flag
                m_errorOccurred = false;
                //
                // USE THREADING TO RATE-LIMIT THE RESULT DOWNLOADS
                //
                try
                {
                    // CREATE SEMAPHORE ******************************************************************
                    // This is the critical part of the code that ensures our multi-threaded program never has more threads than the specified maximum at any point in time.
                    SemaphoreSlim semaphore = new SemaphoreSlim(maximumADSyncThreads, maximumADSyncThreads);
                    // THE PROCESSING ********************************************************************
                    using (SearchResultCollection resulColl = search.FindAll())
                    {
                        if (resulColl != null)
                        {
                            // Same count event as on the single-thread path, raised before any
                            // task starts.
                            OnNumberToBeProcessedKnown?.Invoke(this, resulColl.Count);
                            // Each iteration blocks on semaphore.Wait until a slot is free; the
                            // continuation attached to each task releases its slot whether the
                            // task succeeded or failed, so no more than maximumADSyncThreads
                            // entries are read at once.
                            foreach (var item in resulColl)
                            {
                                var searchResult = (SearchResult)item;

                                //
                                // Pause PAUSE the loop here until we can take a semaphore
                                //
                                semaphore.Wait();

                                // Define a task for the search result of the current search result item
                                tasks.Add(Task.Factory.StartNew(() =>
                                {
                                    // Placeholders so the error log shows how far a task got:
                                    // "UNKNOWN" if reading the search path failed, "--" if the
                                    // entry path was never reached.
                                    string searchPath = "UNKNOWN";
                                    string deSearchPath = "--";
                                    try
                                    {
                                        searchPath = searchResult.Path;
                                        if (HasLFx80Set)
                                            m_logger.DebugFormat("searchPath: '{0}'.", searchPath);

                                        // Unlike the single-thread path, entries are not filtered
                                        // by schema class here, so any entry the filter returns is
                                        // read into a T.
                                        using (DirectoryEntry resultDirEntry = GetResultEntry(searchResult))
                                        {   // Throws a DirectoryServicesCOMException when the search result item's path is invalid, i.e. points to nowhere meaningful.
                                            if (resultDirEntry != null)
                                            {
                                                deSearchPath = resultDirEntry.Path;
                                                if (HasLFx80Set)
                                                    m_logger.DebugFormat("Directory Entry path: '{0}'.", deSearchPath);

                                                T objT = ReadDirEntry<T>(resultDirEntry);
                                                if (objectValidator == null || objectValidator.Invoke(objT))
                                                    lock (lstT){
                                                        lstT.Add(objT);
                                                    }
                                            }
                                        }
                                        // Serialises the per-record event so subscribers are never
                                        // called from two tasks at once.
                                        lock (m_lock){
                                            OnOneRecordProcessed?.Invoke(this, EventArgs.Empty);
                                        }
                                    }
                                    catch (Exception x)
                                    {
                                        // The error flag is only ever set to true by tasks, so the
                                        // order in which they finish doesn't change the outcome.
                                        m_errorOccurred = true;
                                        m_logger.ErrorFormat("Caught a 'task' exception. SrPath: '{0}', DePath: '{1}'.\nMessage: {2}.", searchPath, deSearchPath, x);
                                    }
                                }).ContinueWith(x => semaphore.Release()));

                            } // End of Foreach
                        }
                        // AWAIT ALL: Now wait for the tasks to all finish before we spit out result!
                        int adSyncTimeOutValid = GetValidADSyncTimeOut(adSyncTimeOut);
                        // The list holds the continuations, so a task counts as done only after
                        // its semaphore slot is released; false means the time-out passed with
                        // tasks still running.
                        bool success = Task.WaitAll(tasks.ToArray(), adSyncTimeOutValid);
                        if (!success)
                        {
                            m_logger.WarnFormat("Querying AD reached its time-out of {0} milliseconds.", adSyncTimeOutValid);
                        }
                        // On the multi-thread path the list is not cleared after a time-out or
                        // error; only problemOccurred tells the caller to discard it.
                        if (!success || m_errorOccurred)
                        {
                            int completed = 0;
                            int running = 0;
                            foreach (var elem in tasks)
                            {
                                if (elem.IsCompleted)
                                {
                                    completed++;
                                }
                                else
                                {
                                    running++;
                                }
                            }
                            m_logger.WarnFormat("{0} tasks completed, {1} didn't! Error occurred: {2}.", completed, running, m_errorOccurred);
                            // Counts above are a snapshot taken when the wait ended; the flag is
                            // what the caller acts on.
                            problemOccurred = true;
                        }
                    }
                }
                catch (AggregateException ae)
                {
                    // Logs each inner exception, marks them handled, and throws a single
                    // ADException carrying the flattened errors.
                    m_logger.Warn("Caught an AggregateException..");
                    ae.Handle(x => { m_logger.ErrorFormat("AE: {0}", x.Message); return true; });
                    throw new ADException(String.Format("Failed to handle Query! Errors: {0}", ae.Flatten()));
                }
            }
        }

        /// <param name="timeout">Value is expressed in milliseconds.</param>
        private int GetValidADSyncTimeOut(int? timeout)
        {
            // The helper picks the time-out actually used; any change, including replacing null,
            // is logged with the original value shown as "null" when absent.
            int timeoutValid = ADClientHelper.GetValidADSyncTimeOutOrDefault(timeout);
            if (timeout != timeoutValid)
            {
                m_logger.WarnFormat("Illegal value ({0}) for AD sync time-out. Changed it to {1}.", timeout == null ? "null" : timeout.ToString(), timeoutValid);
            }
            return timeoutValid;
        }

        /// <summary>
        /// Like the time-out check: the helper's value wins and a changed value is logged; a result
        /// of 1 selects the single-thread path in HandleSearch.
        /// </summary>
        private short GetValidMaximumADSyncThreads(short maximumADSyncThreads)
        {
            short maximumADSyncThreadsValid = ADClientHelper.GetValidMaximumADSyncThreads(maximumADSyncThreads);
            if (maximumADSyncThreads != maximumADSyncThreadsValid)
            {
                m_logger.WarnFormat("Illegal value ({0}) for maximum AD sync threads. Changed it to {1}.", maximumADSyncThreads, maximumADSyncThreadsValid);
            }
            return maximumADSyncThreadsValid;
        }

        /// <summary>
        /// Creates a T and sets each public property that carries an ADAttribute from the entry
        /// value of the attribute it names.
        /// </summary>
        private T ReadDirEntry<T>(DirectoryEntry dirEntry, ADFieldNameSupplier<T> ADFieldNameSupplier) where T : class, new()
        {
            T obj = new T();
            PropertyInfo[] props = obj.GetType().GetProperties();

            foreach (PropertyInfo prop in props)
            {
                // Attributes are looked up with inherit set to true and only the first one found
                // is used.
                ADAttribute adAttr = (ADAttribute)prop.GetCustomAttributes(typeof(ADAttribute), true).FirstOrDefault();

                if (adAttr != null)
                {
                    // For a runtime attribute the supplier decides the directory attribute name
                    // just before the read; without a supplier the name already on the attribute
                    // is used.
                    if (adAttr is ADRuntimeAttribute && ADFieldNameSupplier != null)
                        adAttr.AttributeName = ADFieldNameSupplier((ADRuntimeAttribute)adAttr);

                    object value = ReadDirectoryEntryValue(dirEntry, adAttr);
                    // A missing attribute yields null, so the property keeps whatever value the T
                    // constructor gave it.
                    if (value != null)
                        prop.SetValue(obj, value, null);
                }
            }
            return obj;
        }

        /// <summary>
        /// Same reflection fill as the overload above, without the name supplier, followed by the
        /// extra attributes the object itself asks for.
        /// </summary>
        private T ReadDirEntry<T>(DirectoryEntry dirEntry) where T : class, new()
        {
            T obj = new T();
            PropertyInfo[] props = obj.GetType().GetProperties();
            foreach (PropertyInfo prop in props)
            {
                ADAttribute adAttr = (ADAttribute)prop.GetCustomAttributes(typeof(ADAttribute), true).FirstOrDefault();

                if (adAttr != null)
                {
                    object value = ReadDirectoryEntryValue(dirEntry, adAttr);
                    if (HasLFx80Set)
                        m_logger.DebugFormat("Attribute name: '{0}', value: '{1}'", adAttr.AttributeName, value);
                    if (value != null)
                        prop.SetValue(obj, value, null);
                }
            }
            // Objects that implement I_ADAdditionalPropertiesHandler list further attributes, and
            // each non-null converted value is handed back through SetValue under the attribute's
            // name.
            if (obj is I_ADAdditionalPropertiesHandler)
            {
                I_ADAdditionalPropertiesHandler handler = (I_ADAdditionalPropertiesHandler)obj;
                foreach (var adAttr in handler.GetLstADAttributes())
                {
                    object value = ReadDirectoryEntryValue(dirEntry, adAttr);
                    if (HasLFx80Set)
                        m_logger.DebugFormat("Additional attribute name: '{0}', value: '{1}'", adAttr.AttributeName, value);
                    if (value != null)
                        handler.SetValue(adAttr.AttributeName, value);
                }
            }
            return obj;
        }

        /// <summary>
        /// Returns null when the entry lacks the attribute; otherwise passes the raw value through
        /// the attribute's Convert.
        /// </summary>
        private object ReadDirectoryEntryValue(DirectoryEntry dirEntry, ADAttribute adAttribute)
        {
            object obj = null;
            if (dirEntry.Properties.Contains(adAttribute.AttributeName))
            {
                // Value gives one object for a single value and an object array when the attribute
                // holds several, so Convert must accept both forms.
                obj = dirEntry.Properties[adAttribute.AttributeName].Value;
                return adAttribute.Convert(obj);
            }
            return obj;
        }

        private DirectoryEntry GetSearchRoot(string ldapPath = "")
        {
            if (!ldapPath.Equals("") && !ldapPath.StartsWith("/"))
                ldapPath = "/" + ldapPath;
            // With no user name the entry binds as the current process identity, and no password
            // is passed.
            if (m_UserName == null || m_UserName.Length <= 0)
            {
                if (SecureConnection)
                {
                    return new DirectoryEntry("LDAP://" + m_Server + SECURE_PORT_EXT + ldapPath);
                }
                else
                {
                    return new DirectoryEntry("LDAP://" + m_Server + ldapPath);
                }
            }
            if (SecureConnection)
            {
                // Secure mode uses the SSL port with Encryption; otherwise the Secure flag selects
                // Kerberos or NTLM authentication on the default port.
                return new DirectoryEntry("LDAP://" + m_Server + SECURE_PORT_EXT + ldapPath, m_UserName, m_Password, AuthenticationTypes.Encryption);
            }
            else
            {
                return new DirectoryEntry("LDAP://" + m_Server + ldapPath, m_UserName, m_Password, AuthenticationTypes.Secure);
            }
        }

        /// <summary>
        /// Builds the table's columns from properties first, then one row per result entry, reading
        /// each requested attribute with the reader its ADDataType selects.
        /// </summary>
        private DataSet HandleSearch(DirectorySearcher search, Dictionary<string, ADDataType> properties)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable("Table");
            ds.Tables.Add(dt);

            // The path column comes first and holds an LdapPath object, not a string.
            DataColumn path = new DataColumn(PATH_COL, typeof(LdapPath));
            dt.Columns.Add(path);

            foreach (KeyValuePair<string, ADDataType> kvp in properties)
            {
                switch (kvp.Value)
                {
                    case ADDataType.STRING:
                        dt.Columns.Add(new DataColumn(kvp.Key, typeof(String)));
                        break;

                    case ADDataType.DATETIME:
                        dt.Columns.Add(new DataColumn(kvp.Key, typeof(DateTime)));
                        break;

                    case ADDataType.INTEGER:
                        dt.Columns.Add(new DataColumn(kvp.Key, typeof(int)));
                        break;

                    case ADDataType.IMAGE:
                        dt.Columns.Add(new DataColumn(kvp.Key, typeof(Image)));
                        break;

                    case ADDataType.PATH_ARRAY:
                        dt.Columns.Add(new DataColumn(kvp.Key, typeof(LdapPath[])));
                        break;

                    default:
                        // An enum value with no column type stops the query before any search
                        // runs.
                        throw new ADException("Programmer error: unhandled data type");
                }
            }

            using (SearchResultCollection resulColl = search.FindAll())
            {
                if (resulColl != null)
                {
                    foreach (var item in resulColl)
                    {
                        using (DirectoryEntry de = GetResultEntry((SearchResult)item))
                        {
                            if (de != null)
                            {
                                DataRow row = dt.NewRow();
                                // Each row carries the entry's own path, so callers can target it
                                // later, for example with Update.
                                row[PATH_COL] = new LdapPath(de.Path);

                                foreach (KeyValuePair<string, ADDataType> kvp in properties)
                                {
                                    switch (kvp.Value)
                                    {
                                        case ADDataType.STRING:
                                            row[kvp.Key] = SafeObj(GetString(de, kvp.Key));
                                            break;

                                        case ADDataType.DATETIME:
                                            // GetDateTime returns a nullable, so a missing date
                                            // becomes null and then DBNull.
                                            row[kvp.Key] = SafeObj((object)GetDateTime(de, kvp.Key));
                                            break;

                                        case ADDataType.INTEGER:
                                            // GetInteger returns 0 for a missing attribute, so
                                            // integer cells hold 0 rather than DBNull.
                                            row[kvp.Key] = SafeObj((object)GetInteger(de, kvp.Key));
                                            break;

                                        case ADDataType.IMAGE:
                                            row[kvp.Key] = SafeObj(GetImage(de, kvp.Key));
                                            break;

                                        case ADDataType.PATH_ARRAY:
                                            row[kvp.Key] = SafeObj(GetPathArray(de, kvp.Key));
                                            break;

                                        default:
                                            throw new ADException("Programmer error: unhandled data type");
                                    }
                                }
                                dt.Rows.Add(row);
                            }
                        }
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// DataRow cells need DBNull.Value rather than null to mark a missing value.
        /// </summary>
        private object SafeObj(object obj)
        {
            if (obj == null)
                return DBNull.Value;
            else
                return obj;
        }

        /// <summary>
        /// Writes each given value onto the entry, picking how to store it from the type of the
        /// value already there, then commits every change in one call.
        /// </summary>
        private void HandleUpdate(DirectoryEntry entry, Dictionary<string, object> atrrNameValues)
        {
            foreach (KeyValuePair<string, object> kvp in atrrNameValues)
            {
                Type objType = null;
                if (entry.Properties.Contains(kvp.Key))
                {
                    // objType stays null when the entry has no value for the attribute, which
                    // sends any non-empty value to the plain set-or-add branch below.
                    objType = entry.Properties[kvp.Key].Value.GetType();
                }
                object newvalue = kvp.Value;
                // A null value or one whose text is empty, such as "", clears the attribute.
                if (newvalue == null || String.IsNullOrEmpty(newvalue.ToString()))
                {
                    entry.Properties[kvp.Key].Clear();
                }
                else if (newvalue.GetType() == objType || objType == null)
                {
                    // Same type, or no existing value: an existing value is replaced, otherwise
                    // the value is added as the first one.
                    if (entry.Properties.Contains(kvp.Key))
                    {
                        entry.Properties[kvp.Key].Value = newvalue;
                    }
                    else
                    {
                        entry.Properties[kvp.Key].Add(newvalue);
                    }
                }
                else if (newvalue is DateTime && entry.Properties[kvp.Key].Value is ActiveDs.IADsLargeInteger)
                {
                    // A DateTime written to a large-integer attribute is stored as a UTC FILETIME,
                    // the 100-nanosecond tick count since 1601 that such attributes hold.
                    entry.Properties[kvp.Key].Value = ((DateTime)newvalue).ToFileTimeUtc();
                }
                else if (newvalue is Image && objType == typeof(byte[]))
                {
                    Image image = (Image)newvalue;
                    using (MemoryStream stream = new MemoryStream())
                    {
                        // The image is saved in its own raw format, so the bytes stored match the
                        // format it was loaded from.
                        image.Save(stream, image.RawFormat);
                        entry.Properties[kvp.Key].Value = stream.ToArray();
                    }
                }
                else if (newvalue is string && objType == typeof(object[]))
                {
                    entry.Properties[kvp.Key].Clear();
                    // A string written to a multi-valued attribute is split on ';', e.g. "a;b;c"
                    // replaces the old values with three values a, b and c; any type pairing not
                    // handled above is left unchanged.
                    string[] values = ((string)newvalue).Split(';');
                    entry.Properties[kvp.Key].AddRange(values);
                }
            }
            // One commit sends all changes to the server together; if it fails, the error surfaces
            // through Update as an ADException.
            entry.CommitChanges();
        }

        /// <summary>
        /// Returns the value's text form, or null when the entry is null or the attribute is
        /// missing or empty.
        /// </summary>
        private string GetString(DirectoryEntry entry, string prop)
        {
            string str = null;
            if (entry != null && entry.Properties.Contains(prop) && entry.Properties[prop].Value != null)
            {
                str = entry.Properties[prop].Value.ToString();
            }
            return str;
        }

        /// <summary>
        /// Returns 0 when the attribute is missing, so 0 can't be told apart from absence.
        /// </summary>
        private int GetInteger(DirectoryEntry entry, string prop)
        {
            int num = 0;
            if (entry != null && entry.Properties.Contains(prop) && entry.Properties[prop].Value != null)
            {
                // A direct unboxing cast, so the stored value must be a boxed int; any other type
                // throws.
                num = (int)entry.Properties[prop].Value;
            }
            return num;
        }

        /// <summary>
        /// Returns null when the attribute is missing; when present, the attribute must hold a byte
        /// array.
        /// </summary>
        private Image GetImage(DirectoryEntry entry, string prop)
        {
            Image retVal = null;
            if (entry != null && entry.Properties.Contains(prop) && entry.Properties[prop] != null)
            {
                // The stream must stay open for the lifetime of the image.
                MemoryStream ms = new MemoryStream(entry.Properties[prop].Value as byte[]);
                // The stream is not disposed here because the comment above requires it to live as
                // long as the image.
                retVal = Image.FromStream(ms);
            }
            return retVal;
        }

        /// <summary>
        /// Converts through ADUtils using both the value and its runtime type; returns null when
        /// the attribute is missing or empty, and entry must not be null.
        /// </summary>
        private DateTime? GetDateTime(DirectoryEntry entry, string prop)
        {
            if (entry.Properties.Contains(prop) && entry.Properties[prop].Value != null)
            {
                Object value = entry.Properties[prop].Value;
                Type type = value.GetType();
                return ADUtils.GetDateTime(value, type);
            }
            return null;
        }

        /// <summary>
        /// Turns each non-null value of a multi-valued attribute into an LdapPath, and returns an
        /// empty array rather than null when there are none.
        /// </summary>
        private LdapPath[] GetPathArray(DirectoryEntry entry, string prop)
        {
            List<LdapPath> paths = new List<LdapPath>();
            if (entry != null && entry.Properties.Contains(prop) && entry.Properties[prop] != null)
            {
                foreach (Object val in entry.Properties[prop])
                {
                    if (val != null)
                    {
                        paths.Add(new LdapPath(val.ToString()));
                    }
                }
            }
            return paths.ToArray();
        }

        private object GetDateTimeValue(object obj, DateTime? value)
        {
            return null;
        }

        /// <summary>
        /// True unless the account-disabled flag is set; any value with that bit set returns false,
        /// whatever other flags it has.
        /// </summary>
        private bool IsUserActive(int userAccountControl)
        {
            return !Convert.ToBoolean((userAccountControl & (int)UserAccountControlValues.ADS_UF_ACCOUNTDISABLE));
        }

        #endregion

        /// <summary>
        /// Guards the per-record event raised from worker tasks in the multi-threaded search.
        /// </summary>
        private object m_lock = new object();
    }
}
