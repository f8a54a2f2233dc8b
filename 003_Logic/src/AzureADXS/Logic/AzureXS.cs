/*
 * Signs in to Azure AD with the client credentials grant and runs read-only Microsoft Graph
 * queries for applications, schema extensions, groups, group members and user photos. Every query
 * reads the AccessToken property, which reuses a cached token until about a minute before it
 * expires and otherwise asks the tenant's token endpoint for a new one. List queries follow
 * odata_nextLink page by page, and a failed response goes through HandleAndThrowError, which may
 * record a message for LastError and then throws AzureException. The member queries start one
 * thread-pool task per group and gather the results into dictionaries keyed by group or root group
 * id.
 */
using AzureADXS.AzureDAOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ILog = log4net.ILog;

namespace AzureADXS.Logic
{
    /// <summary>
    /// Each instance holds one tenant's credentials and its own token cache, while LoginAddress and
    /// GraphAddress are static and shared by all instances.
    /// </summary>
    public class AzureXS
    {
        // Class-fields.
        private string m_clientId { get; }
        private string m_clientSecret { get; }
        private string m_tenantName { get; }

        /// <summary>
        /// The cached bearer token, its fetch time and its lifetime in seconds together decide
        /// TokenIsValid; the starting values MinValue and -1 make the first check fail, so the
        /// first query fetches a token.
        /// </summary>
        private string m_accessToken = "";
        private DateTime m_tokenTime = DateTime.MinValue;
        private int m_tokenLiveTimeSec = -1;
        /// <summary>
        /// Stays null until HandleAndThrowError parses an error body; a later success does not
        /// reset it, so LastError keeps reporting the most recent parsed failure.
        /// </summary>
        private string m_lastErrorResponse = null;
        /// <summary>
        /// One logger named AXS is shared by all instances.
        /// </summary>
        private static readonly ILog m_logger = log4net.LogManager.GetLogger("AXS");

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tenantName"></param>
        /// <param name="clientID"></param>
        /// <param name="clientSecret"></param>
        public AzureXS(string tenantName, string clientID, string clientSecret)
        {
            // The credentials are stored without any check; nothing is requested until the first
            // query or a call to IsValid.
            m_tenantName = tenantName;
            m_clientId = clientID;
            m_clientSecret = clientSecret;
        }
        // End Constructor.
        // ====================================

        private string AccessToken
        {
            get
            {
                // Any read may make a network call, because GetAccessToken fetches a new token
                // when the cached one is stale; each page request in the paging loops reads it
                // again, so a long listing can renew the token between pages.
                return GetAccessToken();
            }
        }
        public string LastError
        {
            get
            {
                // Gives the last parsed error as code and message, or as error and
                // error_description, and gives -Unknown- when none was recorded, which includes
                // failures that reached only the last-resort branch of HandleAndThrowError.
                return GetLastError();
            }
        }
        /// <summary>
        /// Bit flags for diagnostics; only bit 0x100 is read here, through ExtendedLoggingEnabled,
        /// and it switches on the Debug logging of URLs and results.
        /// </summary>
        public int LogFlags { set; get; } = 0;

        // Base addresses of the Azure AD sign-in and of Microsoft Graph; a setting may point them elsewhere
        public static string LoginAddress { set; get; } = "https://login.microsoftonline.com";
        public static string GraphAddress { set; get; } = "https://graph.microsoft.com";

        private bool ExtendedLoggingEnabled
        {
            get { return (LogFlags & 0x00000100) == 0x00000100; }
        }


        private string GetAccessToken()
        {
            // Check if we already have a valid access token for further requests.
            if (!TokenIsValid())
            {
                GetNewToken();
            }
            return m_accessToken;
        }

        private bool TokenIsValid()
        {
            // Treats the token as expired 60 seconds early: with expires_in 3599 it is reused
            // while fewer than 3539 seconds have passed since it was fetched. Before the first
            // fetch the limit is -61, which no elapsed time is below.
            return (DateTime.Now - m_tokenTime).TotalSeconds < m_tokenLiveTimeSec - 60;
        }

        /// <summary>
        /// Checks that the credentials work by always requesting a fresh token and ignoring any
        /// cached one; a success also replaces the cache. Every exception is logged and turned into
        /// false rather than rethrown.
        /// </summary>
        public bool IsValid()
        {
            bool bRet = false;
            try
            {
                GetNewToken();
                bRet = true;
            }
            catch (Exception ex)
            {
                m_logger.ErrorFormat("Error occurred while fetching a new token. Error: {0}", ex);
            }
            return bRet;
        }

        /// <summary>
        /// Turns a failed response into an AzureException, choosing the shape of the error body by
        /// status code and source. Forbidden, and BadRequest from any call except the token
        /// request, carry a Graph error object with code and message. BadRequest or Unauthorized
        /// from the token request carry the OAuth error and error_description fields. Only these
        /// two cases set m_lastErrorResponse.
        /// </summary>
        private void HandleAndThrowError(string content, System.Net.HttpStatusCode statusCode, string errSource)
        {
            m_logger.ErrorFormat("Fetching: '{0}' failed. Http status code: '{1}'. Response.content: '{2}'.",
                errSource, statusCode, content);

            // errSource must equal getNewToken exactly, as GetNewToken passes it, for the token
            // branch to apply; the comparison is case-sensitive.
            if (statusCode == System.Net.HttpStatusCode.Forbidden
                || (statusCode == System.Net.HttpStatusCode.BadRequest && !errSource.Equals("getNewToken")))
            {
                ErrorResponseError aErr = JsonConvert.DeserializeObject<ErrorResponseError>(content);
                m_lastErrorResponse = $"{aErr.error.code}, {aErr.error.message}";
                throw new AzureException($"Http status code: '{statusCode}', code: '{aErr.error.code}', " +
                                            $"message: '{aErr.error.message}'");

            }
            else if (statusCode == System.Net.HttpStatusCode.BadRequest
                        || statusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                if (errSource.Equals("getNewToken"))
                {
                    ErrorInvalidRequestResponse err = JsonConvert.DeserializeObject<ErrorInvalidRequestResponse>(content);
                    m_lastErrorResponse = $"{err.error}, {err.error_description}";
                    throw new AzureException($"Http status code: '{statusCode}', error: '{err.error}', " +
                                                $"description: '{err.error_description}'");
                }
            }
            // Reached for Unauthorized from Graph calls and for every other status that is not OK,
            // for example NotFound from a member query; with status OK the method returns without
            // throwing.
            if (statusCode != System.Net.HttpStatusCode.OK)
            {
                // Last resort.
                throw new AzureException($"Azure exception with an unknown cause. HttpStatus code: '{statusCode}'");
            }
        }
        private string GetLastError()
        {
            if (m_lastErrorResponse != null)
            {
                return m_lastErrorResponse;
            }
            return "-Unknown-";
        }

        /// <summary>
        /// Requests a token with the client credentials grant. It sends client id, secret and the
        /// Graph .default scope as request parameters in a POST to the v2.0 token path under
        /// LoginAddress and the tenant name. It then stores the token, the local time it arrived
        /// and expires_in for TokenIsValid.
        /// </summary>
        private void GetNewToken()
        {
            string url = string.Format($"{LoginAddress}/{m_tenantName}/oauth2/v2.0/token");
            RestClient client = new RestClient(url);
            client.UseSerializer(() => new JsonNetSerializer());

            var request = new RestRequest();
            request.AddParameter("grant_type", "client_credentials");
            request.AddParameter("client_id", m_clientId);
            request.AddParameter("client_secret", m_clientSecret);
            request.AddParameter("scope", "https://graph.microsoft.com/.default");

            request.Method = Method.POST;

            // Execute does not throw on HTTP errors; a failure shows in ErrorException or
            // IsSuccessful, which are checked next.
            IRestResponse<OAuthResponse> response = client.Execute<OAuthResponse>(request);

            if (response.ErrorException != null || !response.IsSuccessful)
            {
                // Only the URL and client id are logged before the error handler throws; the
                // secret is not written to the log.
                m_logger.ErrorFormat("Used url: '{0}', clientID: '{1}'.", url, m_clientId);
                HandleAndThrowError(response.Content, response.StatusCode, "getNewToken");
            }
            else if (ExtendedLoggingEnabled)
            {
                m_logger.DebugFormat("A new token is received for tenant: '{0}'", m_tenantName);
            }

            // If all good.
            m_accessToken = response.Data.access_token;
            // A failed status never gets here, since HandleAndThrowError throws for every status
            // other than OK.
            m_tokenTime = DateTime.Now;
            m_tokenLiveTimeSec = response.Data.expires_in;
        }

        /// <summary>
        /// Finds applications whose displayName equals the given name through an OData filter;
        /// several applications or none may match, and every page is collected.
        /// </summary>
        public List<AzureApplication> GetApplication(string applicationName)
        {
            // Single quotes are doubled to escape them inside the OData string literal before
            // percent-encoding, so Bob's App is filtered as Bob''s App; a null name throws at
            // Replace.
            var url = string.Format($"{GraphAddress}/v1.0/applications?$filter=displayName eq '{Uri.EscapeDataString(applicationName.Replace("'", "''"))}'");
            List<AzureApplication> lstAA = new List<AzureApplication>();

            if (ExtendedLoggingEnabled) { m_logger.Debug(url); }

            // Fetches page after page: each response's odata_nextLink is the complete address of
            // the next page and is null on the last one, which ends the loop. A new RestClient is
            // built for each page because the client is bound to one URL. The other list methods
            // page the same way.
            do 
            {
                RestClient client = new RestClient(url);
                client.UseSerializer(() => new JsonNetSerializer());

                RestRequest request = new RestRequest();
                request.Method = Method.GET;
                request.AddHeader("Authorization", "Bearer " + AccessToken);


                IRestResponse<AzureApplicationResponse> response = client.Execute<AzureApplicationResponse>(request);


                if (response.ErrorException != null || !response.IsSuccessful)
                {
                    HandleAndThrowError(response.Content, response.StatusCode, "GetApplication");
                }
                else if (ExtendedLoggingEnabled)
                {
                    // Logs only this page's names, so a result that spans several pages logs one
                    // line per page.
                    LogApplicationList(response.Data.value);
                }

                // If all good.
                lstAA.AddRange(response.Data.value);

                url = response.Data.odata_nextLink;

            } while (url != null);

            return lstAA;
        }

        /// <summary>
        /// Lists the extension properties of the application with the given object id and collects
        /// every page; unlike the other list calls it does no extended logging.
        /// </summary>
        public List<AzureApplicationExtProperty> GetApplicationExtensionProperties(string id)
        {
            var url = string.Format($"{GraphAddress}/v1.0/applications/{id}/extensionProperties");
            List <AzureApplicationExtProperty> lstAAEP = new List<AzureApplicationExtProperty>();

            do
            {
                RestClient client = new RestClient(url);
                client.UseSerializer(() => new JsonNetSerializer());
                RestRequest request = new RestRequest();
                request.Method = Method.GET;
                request.AddHeader("Authorization", "Bearer " + AccessToken);

                IRestResponse<AzureApplicationExtProperties> response =
                                    client.Execute<AzureApplicationExtProperties>(request);

                if (response.ErrorException != null || !response.IsSuccessful)
                {
                    HandleAndThrowError(response.Content, response.StatusCode, "GetApplicationExtensionProperties");
                }

                // If all good.
                lstAAEP.AddRange(response.Data.value);

                url = response.Data.odata_nextLink;

            } while (url != null);

            return lstAAEP;
        }

        public List<AzureSchemaExtension> GetUserAssignableSchemaExtensions()
        {
            // Passes a lower-case user, which matches the lower-casing applied to each target type
            // in GetAllSchemaExtensions.
            return GetAllSchemaExtensions("user");
        }

        /// <summary>
        /// Lists all schema extensions page by page and keeps either all of them or only those
        /// whose targetTypes contain targetType. The target types are lower-cased before the
        /// comparison but targetType is not, so a filter with upper-case letters matches nothing.
        /// </summary>
        public List<AzureSchemaExtension> GetAllSchemaExtensions(string targetType = null) // targetType = null for all
        {
            List<AzureSchemaExtension> lstASE = new List<AzureSchemaExtension>();
            var url = GraphAddress + "/v1.0/schemaExtensions";

            do
            {
                RestClient client = new RestClient(url);
                client.UseSerializer(() => new JsonNetSerializer());
                RestRequest request = new RestRequest();
                request.Method = Method.GET;
                request.AddHeader("Authorization", "Bearer " + AccessToken);

                IRestResponse<AzureAllSchemaExtensionsResponse> response =
                                    client.Execute<AzureAllSchemaExtensionsResponse>(request);

                if (response.ErrorException != null || !response.IsSuccessful)
                {
                    HandleAndThrowError(response.Content, response.StatusCode, "GetAllSchemaExtensions");
                }

                if (targetType != null) // If filtering.
                {
                    foreach (AzureSchemaExtension x in response.Data.value)
                    {
                        foreach (string s in x.targetTypes)
                        {
                            if (s.ToLower().Equals(targetType))
                            {
                                lstASE.Add(x);
                                // Stops after the first match, so an extension that lists the same
                                // type twice is added once.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // If all good.
                    lstASE.AddRange(response.Data.value);
                }
                // The next-page link is read after filtering, so a page with no matches still
                // moves the loop on.
                url = response.Data.odata_nextLink;

            } while (url != null);

            return lstASE;
        }

        public List<AzureApplicationIdAndName> GetAllApplicationNamesAndId()
        {
            // The $select asks only for the id and displayName of each application, so the
            // response holds nothing else.
            var url = string.Format($"{GraphAddress}/v1.0/applications?$select=id,displayName");
            List<AzureApplicationIdAndName> lstAA = new List<AzureApplicationIdAndName>();

            if (ExtendedLoggingEnabled) { m_logger.Debug(url); }


            do
            {
                RestClient client = new RestClient(url);
                client.UseSerializer(() => new JsonNetSerializer());

                RestRequest request = new RestRequest();
                request.Method = Method.GET;
                request.AddHeader("Authorization", "Bearer " + AccessToken);
                                
                IRestResponse<AzureApplicationIdAndNameResponse> response =
                                    client.Execute<AzureApplicationIdAndNameResponse>(request);

                if (response.ErrorException != null || !response.IsSuccessful)
                {
                    HandleAndThrowError(response.Content, response.StatusCode, "GetAllApplicationNamesAndId");
                }
                else if (ExtendedLoggingEnabled)
                {
                    LogApplicationIdAndNameList(response.Data.value);
                }

                // If all good.
                lstAA.AddRange(response.Data.value);

                url = response.Data.odata_nextLink;

            } while (url != null);

            return lstAA;
        }
        /// <summary>
        /// Returns every application with the default set of properties Graph returns, following
        /// all pages.
        /// </summary>
        public List<AzureApplication> GetAllApplications()
        {
            var url = string.Format($"{GraphAddress}/v1.0/applications");
            List<AzureApplication> lstAA = new List<AzureApplication>();

            if (ExtendedLoggingEnabled) { m_logger.Debug(url); }


            do
            {
                RestClient client = new RestClient(url);
                client.UseSerializer(() => new JsonNetSerializer());

                RestRequest request = new RestRequest();
                request.Method = Method.GET;
                request.AddHeader("Authorization", "Bearer " + AccessToken);


                IRestResponse<AzureApplicationResponse> response =
                                    client.Execute<AzureApplicationResponse>(request);

                if (response.ErrorException != null || !response.IsSuccessful)
                {
                    HandleAndThrowError(response.Content, response.StatusCode, "GetAllApplications");
                }
                else if (ExtendedLoggingEnabled)
                {
                    LogApplicationList(response.Data.value);
                }

                // If all good.
                lstAA.AddRange(response.Data.value);

                url = response.Data.odata_nextLink;

            } while (url != null);

            return lstAA;
        }

        public Task<List<AzureGroup>> GetAllGroupsTask()
        {
            try
            {
                // Runs GetAllGroups on the thread pool; failures inside it reach the caller when
                // the returned task is awaited.
                return Task.Run(() => GetAllGroups());
            }
            catch (Exception ex)
            {
                throw new AzureException("Failed to retrieve all group, ErrMessage: {0}.", ex.Message);
            }
        }

        /// <summary>
        /// Lists every group of the tenant with default properties, page by page.
        /// </summary>
        public List<AzureGroup> GetAllGroups()
        {
            List<AzureGroup> lstAG = new List<AzureGroup>();
            var url = GraphAddress + "/v1.0/groups";
            if (ExtendedLoggingEnabled) { m_logger.Debug(url); }

            do
            {
                RestClient client = new RestClient(url);
                client.UseSerializer(() => new JsonNetSerializer());
                RestRequest request = new RestRequest();
                request.Method = Method.GET;
                request.AddHeader("Authorization", "Bearer " + AccessToken);

                IRestResponse<AzureGroupResponse> response = client.Execute<AzureGroupResponse>(request);

                if (response.ErrorException != null || !response.IsSuccessful)
                {
                    HandleAndThrowError(response.Content, response.StatusCode, "GetAllGroups");
                }
                else if (ExtendedLoggingEnabled)
                {
                    LogGroupList(response.Data.value);
                }

                lstAG.AddRange(response.Data.value);
                url = response.Data.odata_nextLink;

            } while (url != null);
            return lstAG;
        }

        /// <summary>
        /// Starts one member query per group id at once, all on the thread pool, then waits for all
        /// of them. The result maps each group id to its members. An empty list gives an empty
        /// dictionary, a repeated group id makes ToDictionary throw ArgumentException, and if any
        /// query fails, the await rethrows its exception.
        /// </summary>
        public async Task<Dictionary<string, List<AzureUser>>> GetGroupUserMembersTask(List<string> lstGroupIds)
        {
            List<Task<KeyValuePair<string, List<AzureUser>>>> lstTasks = new List<Task<KeyValuePair<string, List<AzureUser>>>>();
            foreach (string groupId in lstGroupIds)
            {
                lstTasks.Add(GetGroupUserMembersTask(groupId));
            }

            Dictionary<string, List<AzureUser>> x =
                (new List<KeyValuePair<string, List<AzureUser>>>
                        ((await Task.WhenAll(lstTasks))))
                            .ToDictionary(kv => kv.Key, kv => kv.Value);

            return x;
        }


        /// <summary>
        /// Uses the same fan-out as the member list overload, but each value is the flat list of
        /// selected property pairs built by the private GetGroupUserMemberPropertiesTask. Empty
        /// input, repeated ids and failures are handled the same way.
        /// </summary>
        public async Task<Dictionary<string, List<KeyValuePair<string, object>>>> GetGroupUserMemberPropertiesTask(List<string> lstGroupIds, 
                                                                                                        IList<string> lstProperties)
        {
            List<Task<KeyValuePair<string, List<KeyValuePair<string, object>>>>> lstTasks = 
                                                                    new List<Task<KeyValuePair<string, List<KeyValuePair<string, object>>>>>();

            foreach (string groupId in lstGroupIds)
            {
                lstTasks.Add(GetGroupUserMemberPropertiesTask(groupId, lstProperties));
            }

            Dictionary<string, List<KeyValuePair<string, object>>> x =
                (new List<KeyValuePair<string, List<KeyValuePair<string, object>>>>
                        ((await Task.WhenAll(lstTasks))))
                            .ToDictionary(kv => kv.Key, kv => kv.Value);

            return x;
        }

        // Members of (root group, group) pairs: the members of each group are listed under its root group.
        public async Task<Dictionary<string, List<KeyValuePair<string, object>>>> GetGroupUserMemberPropertiesTask(List<string[]> lstRootAndGroupIds,
                                                                                                        IList<string> lstProperties)
        {
            List<Task<KeyValuePair<string, List<KeyValuePair<string, object>>>>> lstTasks = 
                                                                    new List<Task<KeyValuePair<string, List<KeyValuePair<string, object>>>>>();

            foreach (string[] rootAndGroupId in lstRootAndGroupIds)
            {
                // Only element 1, the group id, is queried; element 0 is read after the wait, so
                // each array needs at least two entries.
                lstTasks.Add(GetGroupUserMemberPropertiesTask(rootAndGroupId[1], lstProperties));
            }

            // Task.WhenAll returns its results in the order the tasks were added, so results[i]
            // belongs to lstRootAndGroupIds[i].
            KeyValuePair<string, List<KeyValuePair<string, object>>>[] results = await Task.WhenAll(lstTasks);
            Dictionary<string, List<KeyValuePair<string, object>>> x = new Dictionary<string, List<KeyValuePair<string, object>>>();
            // Pairs that share a root are merged in input order: R with G1 and R with G2 give R
            // the entries of G1 followed by those of G2. Repeated roots are therefore allowed
            // here, unlike the ids in the other overloads.
            for (int i = 0; i < results.Length; i++)
            {
                string rootId = lstRootAndGroupIds[i][0];
                if (!x.ContainsKey(rootId))
                {
                    x.Add(rootId, new List<KeyValuePair<string, object>>());
                }
                x[rootId].AddRange(results[i].Value);
            }
            return x;
        }

        public IEnumerable<string> GetNestedGroupMemberIDs(string groupId)
        {
            // The microsoft.graph.group cast segment limits the members to groups, so users and
            // other member types are left out; only direct members are listed, not deeper levels.
            var url = string.Format($"{GraphAddress}/v1.0/groups/{groupId}/members/microsoft.graph.group?$select=id,displayName");
            if (ExtendedLoggingEnabled) { m_logger.Debug(url); }

            List<string> lstIds = new List<string>();
            do
            {
                RestClient client = new RestClient(url);
                client.UseSerializer(() => new JsonNetSerializer());
                RestRequest request = new RestRequest();
                request.Method = Method.GET;
                request.AddHeader("Authorization", "Bearer " + AccessToken);

                IRestResponse<AzureGroupResponse> response = client.Execute<AzureGroupResponse>(request);

                if (response.ErrorException != null || !response.IsSuccessful)
                {
                    HandleAndThrowError(response.Content, response.StatusCode, "GetNestedGroupMemberIDs");
                }

                // Only each group's id is kept; the displayName in the $select is not used.
                lstIds.AddRange(response.Data.value.Select(g => g.id));
                url = response.Data.odata_nextLink;

            } while (url != null);
            return lstIds;
        }

        // The user's photo in the size photoSize x photoSize; null when the user has none
        public byte[] GetUserPhoto(string azureId, int photoSize)
        {
            // For photoSize 48 the path ends in photos/48x48/$value, which returns the image
            // itself rather than JSON.
            var url = string.Format($"{GraphAddress}/v1.0/users/{azureId}/photos/{photoSize}x{photoSize}/$value");
            if (ExtendedLoggingEnabled) { m_logger.Debug(url); }

            // No JSON serializer is set, since the body is binary and is handed back as RawBytes.
            RestClient client = new RestClient(url);
            RestRequest request = new RestRequest();
            request.Method = Method.GET;
            request.AddHeader("Authorization", "Bearer " + AccessToken);

            IRestResponse response = client.Execute(request);

            // NotFound is checked first because HandleAndThrowError would turn it into an
            // exception; here it yields null instead.
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }
            if (response.ErrorException != null || !response.IsSuccessful)
            {
                HandleAndThrowError(response.Content, response.StatusCode, "GetUserPhoto");
            }
            return response.RawBytes;
        }

        private Task<KeyValuePair<string, List<AzureUser>>> GetGroupUserMembersTask(string groupId)
        {
            try
            {
                // Wraps GetGroupUserMembers in a thread-pool task and pairs its result with the
                // group id so the public overload can build its dictionary.
                return Task.Run(() => {
                                        List<AzureUser> res = GetGroupUserMembers(groupId);
                                        return new KeyValuePair<string, List<AzureUser>>(groupId, res);
                                      });
            }
            catch (Exception ex)
            {
                throw new AzureException("Failed to retrieve group members, ErrMessage: {0}.", ex.Message);
            }
        }
        public List<AzureUser> GetGroupUserMembers(string groupId)
        {
            // Lists the direct members of a group, following every page, and deserializes them as
            // users.
            var url = string.Format($"{GraphAddress}/v1.0/groups/{groupId}/members");
            if (ExtendedLoggingEnabled) { m_logger.Debug(url); }

            List<AzureUser> lstAUsr = new List<AzureUser>();
            do
            {
                RestClient client = new RestClient(url);
                client.UseSerializer(() => new JsonNetSerializer());
                RestRequest request = new RestRequest();
                request.Method = Method.GET;
                request.AddHeader("Authorization", "Bearer " + AccessToken);

                IRestResponse<AzureUsersResponse> response =
                                    client.Execute<AzureUsersResponse>(request);

                if (response.ErrorException != null || !response.IsSuccessful)
                {
                    HandleAndThrowError(response.Content, response.StatusCode, "GetGroupUserMembers");
                }

                // Logs each page's members as display name and principal name.
                if (ExtendedLoggingEnabled) { LogUserMembersList(response.Data.value); }

                lstAUsr.AddRange(response.Data.value);
                url = response.Data.odata_nextLink;

            } while (url != null);
            return lstAUsr;
        }

        // ====================================================== 

        private Task<KeyValuePair<string, List<KeyValuePair<string, object>>>> GetGroupUserMemberPropertiesTask(string groupId,
                                                                                        IList<string> lstUserProperties)
        {
            try
            {
                // Runs the whole paged query on the thread pool and returns the group id with one
                // flat list of property name and value pairs, a run of pairs for each member user
                // in the order Graph returns them.
                return Task.Run(() => {

                    // The microsoft.graph.user cast segment keeps only members that are users.
                    var url = string.Format($"{GraphAddress}/v1.0/groups/{groupId}/members/microsoft.graph.user");
                    // With the properties id and mail the query ends in ?$select=id,mail; an empty
                    // property list still appends ?$select= with nothing after it.
                    url += "?$select=" + string.Join(",", lstUserProperties);

                    if (ExtendedLoggingEnabled) { m_logger.Debug(url); }

                    List<KeyValuePair<string, object>> lstKVExtended = new List<KeyValuePair<string, object>>();
                    KeyValuePair<string, List<KeyValuePair<string, object>>> results;
                    do
                    {
                        RestClient client = new RestClient(url);
                        client.UseSerializer(() => new JsonNetSerializer());
                        RestRequest request = new RestRequest();
                        request.Method = Method.GET;
                        request.AddHeader("Authorization", "Bearer " + AccessToken);

                        IRestResponse<AzureGeneralResponse> response = client.Execute<AzureGeneralResponse>(request);

                        if (response.ErrorException != null || !response.IsSuccessful)
                        {
                            HandleAndThrowError(response.Content, response.StatusCode, "GetGroupUserMemberProperties");
                        }

                        AzureGeneralResponse azRespObj = response.Data;

                        // NOTE: There can be more than one block of user related records listed
                        foreach (JToken jt1 in azRespObj.value)
                        {
                            // Members that come back as empty objects add no pairs.
                            if (jt1.HasValues)
                            {
                                // Works with all kind of property fields, including nested array ones.
                                foreach (JProperty jprop in jt1.Children())
                                {
                                    string name = jprop.Name;
                                    object val = null;

                                    // An object with properties becomes a list of inner name and
                                    // JToken pairs. An array of scalars becomes one string joined
                                    // with semicolons, so a, b and c give a;b;c. Children that are
                                    // neither properties nor scalars, such as objects inside an
                                    // array, are skipped, so an array of objects yields an empty
                                    // string.
                                    if (jprop.Value.HasValues)
                                    {
                                        List<KeyValuePair<string, object>> lstKVInner = null;

                                        string vals = "";
                                        foreach (JToken jprop4 in jprop.Value.Children())
                                        {
                                            if (jprop4.GetType() == typeof(JProperty))
                                            {
                                                JProperty jprop2 = (JProperty)jprop4;
                                                string name2 = jprop2.Name;
                                                object val2 = jprop2.Value;

                                                if (lstKVInner == null)
                                                {
                                                    lstKVInner = new List<KeyValuePair<string, object>>();
                                                }
                                                lstKVInner.Add(
                                                        new KeyValuePair<string, object>(name2, val2));
                                            }
                                            else if (jprop4.GetType() == typeof(JValue))
                                            {
                                                if (!"".Equals(vals)) { vals += ";"; }
                                                // Convert.ChangeType uses the IConvertible support
                                                // of JValue to get the scalar's text.
                                                vals += Convert.ChangeType(jprop4, typeof(string));
                                            }
                                        }
                                        if (lstKVInner == null)
                                        {
                                            val = vals;
                                        }
                                        else
                                        {
                                            val = lstKVInner;
                                        }
                                    }
                                    // NOTE: Only one side empty.
                                    else if (jprop.Value.GetType() == typeof(JArray))
                                    {
                                        // An empty array becomes an empty string, the same type as
                                        // the joined form of a filled scalar array.
                                        val = "";
                                    }
                                    else
                                    {
                                        // Scalars, nulls and empty objects are kept as their
                                        // JToken.
                                        val = jprop.Value;
                                    }

                                    // The pairs of all users go into one list, so the boundary
                                    // between users shows only through a repeated key such as id.
                                    lstKVExtended.Add(new KeyValuePair<string, object>(name, val));
                                }
                            } // End of jt1.HasValues
                        }
                        // Advances to the next page, or ends the loop when there is none.
                        url = azRespObj.odata_nextLink;

                    } while (url != null);

                     results = new KeyValuePair<string, List<KeyValuePair<string, object>>>(groupId, lstKVExtended);
                    if (ExtendedLoggingEnabled)
                    {
                        // The group's pairs are logged once, after all pages are read.
                        LogGroupUserMemberProperties(results);
                    }
                    return results;

                });
            }
            catch (AzureException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AzureException("Failed to retrieve group members, ErrMessage: {0}.", ex.Message);
            }
        }

    /// <summary>
    /// Writes one Debug line with the name and id of each application; items and their fields use
    /// the same comma separator, so two applications print as A, 1, B, 2.
    /// </summary>
    private void LogApplicationIdAndNameList(List<AzureApplicationIdAndName> lastAzNameId)
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach (AzureApplicationIdAndName az in lastAzNameId)
            {
                if (first == true) { first = false; } else { sb.Append(", "); }
                sb.Append(az.displayName).Append(", ").Append(az.id);
            }
            sb.Append("\n");
            m_logger.Debug(sb.ToString());
        }
        /// <summary>
        /// Writes one page's application display names as a single comma-separated Debug line.
        /// </summary>
        private void LogApplicationList(List<AzureApplication> lstAA)
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach (AzureApplication az in lstAA)
            {
                if (first == true) { first = false; } else { sb.Append(", "); }
                sb.Append(az.displayName);
            }
            sb.Append("\n");
            m_logger.Debug(sb.ToString());
        }
        /// <summary>
        /// Writes one page's group display names as a single comma-separated Debug line.
        /// </summary>
        private void LogGroupList(List<AzureGroup> lstAG)
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach (AzureGroup az in lstAG)
            {
                if (first == true) { first = false; } else { sb.Append(", "); }
                sb.Append(az.displayName);
            }
            sb.Append("\n");
            m_logger.Debug(sb.ToString());
        }
        /// <summary>
        /// Writes one page's members as display name followed by PN and the user principal name,
        /// separated by commas.
        /// </summary>
        private void LogUserMembersList(List<AzureUser> lstAU)
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach (AzureUser az in lstAU)
            {
                if (first == true) { first = false; } else { sb.Append(", "); }
                sb.Append(az.displayName).Append(" PN: ").Append(az.userPrincipalName);
            }
            sb.Append("\n");
            m_logger.Debug(sb.ToString());
        }
        /// <summary>
        /// Starts a new line at every id key, so when id is selected each user appears on its own
        /// line. Values are printed through ToString, so a nested property list prints as its type
        /// name rather than its contents.
        /// </summary>
        private void LogGroupUserMemberProperties(KeyValuePair<string, List<KeyValuePair<string, object>>> keyVal)
        {
            StringBuilder sb = new StringBuilder("GroupId: ");
            sb.Append(keyVal.Key);
            bool first = true;
            foreach (KeyValuePair<string, object> az in keyVal.Value)
            {
                if (az.Key.Equals("id")) { sb.Append("\n"); first = true; }
                if (first == true) { first = false; } else { sb.Append(", "); }
                sb.Append(az.Key).Append(": ").Append(az.Value.ToString());
            }
            sb.Append("\n");
            m_logger.Debug(sb.ToString());
        }


    }

}
