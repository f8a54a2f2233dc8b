using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Net2WebAPI.DAOs;
using Newtonsoft.Json;

namespace Net2WebAPI
{
    // Client of the Net2 server's Local Web API: REST + JSON over http(s)://host:port/api/v1/...
    // Live and door-status events are fetched by a background poll of the server's event routes.
    public class ApiClient : IDisposable
    {
        public const int DEFAULT_API_PORT = 8080;
        public const string DEFAULT_API_USERNAME = "Net2WebAPI";
        private const int POLL_INTERVAL_MS = 1000;
        private const string JSON = "application/json";

        private readonly string _host;
        private readonly int _port;
        private readonly bool _allowSelfSignedCert;
        private readonly string _baseUrl;
        private string _clientId;
        private string _token;
        private string _userName;
        private string _password;
        private Thread _pollThread;
        private readonly ManualResetEvent _stop = new ManualResetEvent(false);
        private volatile bool _pollLive;
        private volatile bool _pollDoorStatus;
        private bool _connected;
        private int _lastEventId = -1;
        private int _lastDoorStatusId = -1;

        public event EventHandler OnConnect;
        public event EventHandler OnDisconnect;
        public event Action<List<ApiSignalRLiveEvent>> OnLiveEvents;
        public event Action<List<ApiSignalRDoorStatusEvent>> OnDoorStatusEvents;

        // A host given with "http://" or "https://" keeps its scheme; a bare host uses https when self-signed certificates are allowed.
        public ApiClient(string host, int port, string clientId, bool allowSelfSignedCert)
        {
            _host = host;
            _port = port;
            _clientId = clientId;
            _allowSelfSignedCert = allowSelfSignedCert;
            string hostPart = host;
            string scheme = allowSelfSignedCert ? "https" : "http";
            int sep = host.IndexOf("://", StringComparison.Ordinal);
            if (sep > 0)
            {
                scheme = host.Substring(0, sep);
                hostPart = host.Substring(sep + 3).TrimEnd('/');
            }
            _baseUrl = string.Format("{0}://{1}:{2}/api/v1/", scheme, hostPart, port);
        }

        public string GetHost() { return _host; }
        public int GetPort() { return _port; }
        public string GetClientId() { return _clientId; }
        public bool GetAllowSelfSignedSSLCertificate() { return _allowSelfSignedCert; }

        public static string ConvertCardTypeIdToApiCardType(int cardTypeId)
        {
            return cardTypeId == 7 ? "LicencePlate" : "Card";
        }

        #region Session

        public List<ApiVersion> GetVersion()
        {
            return Send<List<ApiVersion>>("GET", "version", null, false);
        }

        // Returns null when signed in, or the server's MFA challenge.
        public ApiMFAChallenge Authenticate(string clientId, string userName, string password)
        {
            if (clientId != null)
                _clientId = clientId;
            string form = string.Format("grant_type=password&username={0}&password={1}&client_id={2}",
                Uri.EscapeDataString(userName ?? ""), Uri.EscapeDataString(password ?? ""), Uri.EscapeDataString(_clientId ?? ""));
            HttpStatusCode status;
            string json = Request("POST", "authorization/tokens", form, "application/x-www-form-urlencoded", false, out status);
            if (status != HttpStatusCode.OK)
            {
                ApiMFAChallenge challenge = TryParse<ApiMFAChallenge>(json);
                if (challenge != null && challenge.Error == "mfa_required")
                    return challenge;
                throw Error(status, json);
            }
            Dictionary<string, string> token = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
            _token = token["access_token"];
            _userName = userName;
            _password = password;
            return null;
        }

        public void Dispose()
        {
            _stop.Set();
            Thread t = _pollThread;
            if (t != null && t != Thread.CurrentThread)
                t.Join(2 * POLL_INTERVAL_MS);
        }

        #endregion

        #region Server

        public List<ApiOperator> GetOperators() { return Send<List<ApiOperator>>("GET", "operators", null); }
        public ApiServerFeatures GetServerFeatures() { return Send<ApiServerFeatures>("GET", "server/features", null); }
        public string GetServerVersion() { return Send<string>("GET", "server/version", null); }
        public string GetProductType() { return Send<string>("GET", "server/producttype", null); }
        public ApiServerProperties GetServerProperties() { return Send<ApiServerProperties>("GET", "server/properties", null); }

        public List<T> Query<T>(string sql)
        {
            return Send<List<T>>("POST", "query", new Dictionary<string, string> { { "sql", sql } });
        }

        public List<Dictionary<string, string>> Query(string sql)
        {
            return Query<Dictionary<string, string>>(sql);
        }

        public ApiGetApplicationSetting GetApplicationSetting(string application, string setting, string user)
        {
            return Send<ApiGetApplicationSetting>("GET", SettingPath(application, setting, user), null);
        }

        public void SetApplicationSetting(ApiSetApplicationSetting value, string application, string setting, string user)
        {
            Send<object>("PUT", SettingPath(application, setting, user), value);
        }

        public void DeleteApplicationSetting(string application, string setting, string user)
        {
            Send<object>("DELETE", SettingPath(application, setting, user), null);
        }

        private static string SettingPath(string application, string setting, string user)
        {
            return string.Format("applicationsettings/{0}/{1}?user={2}", Uri.EscapeDataString(application ?? ""), Uri.EscapeDataString(setting ?? ""), Uri.EscapeDataString(user ?? ""));
        }

        #endregion

        #region Users and tokens

        public ApiUser GetUserWithAPsMinimalProjection(int userId) { return Send<ApiUser>("GET", "users/" + userId + "?projection=minimal", null); }
        public ApiUser NewUser(ApiUser user) { return Send<ApiUser>("POST", "users", user); }
        public ApiUser UpdateUser(ApiUser user) { return Send<ApiUser>("PUT", "users/" + user.ID, user); }
        public void DeleteUser(int userId, bool purge) { Send<object>("DELETE", "users/" + userId + "?purge=" + (purge ? "true" : "false"), null); }
        public void AssignUserDepartment(int userId, ApiNameId department) { Send<object>("PUT", "users/" + userId + "/department", department); }
        public void AddUserImage(int userId, byte[] jpeg) { Send<object>("POST", "users/" + userId + "/image", new ApiBase64 { Base64Data = Convert.ToBase64String(jpeg) }); }
        public void DeleteUserImage(int userId) { Send<object>("DELETE", "users/" + userId + "/image", null); }
        public List<ApiToken> GetTokens(int userId) { return Send<List<ApiToken>>("GET", "users/" + userId + "/tokens", null); }
        public ApiToken AddUserToken(int userId, ApiToken token) { return Send<ApiToken>("POST", "users/" + userId + "/tokens", token); }
        public ApiToken UpdateUserToken(int userId, ApiToken token) { return Send<ApiToken>("PUT", "users/" + userId + "/tokens/" + token.ID, token); }
        public void DeleteUserToken(int userId, int tokenId) { Send<object>("DELETE", "users/" + userId + "/tokens/" + tokenId, null); }

        public ApiSetTemporaryAccessResponse AddTemporaryAccess(int userId, ApiTemporaryAccess access)
        {
            return Send<ApiSetTemporaryAccessResponse>("POST", "users/" + userId + "/temporaryaccess", access);
        }

        public void DeleteTemporaryAccess(List<int> userIds)
        {
            Send<object>("DELETE", "users/temporaryaccess?userIds=" + string.Join(",", userIds), null);
        }

        public ApiHasTemporaryAccess GetTemporaryAccess(int userId) { return Send<ApiHasTemporaryAccess>("GET", "users/" + userId + "/temporaryaccess", null); }

        #endregion

        #region Access levels, departments, timezones

        public List<ApiNameId> GetAccessLevelIdNames() { return Send<List<ApiNameId>>("GET", "accesslevels", null); }
        public ApiAccessLevelDetails NewAccessLevel(ApiAccessLevelDetails level) { return Send<ApiAccessLevelDetails>("POST", "accesslevels", level); }
        public ApiAccessLevelDetails UpdateAccessLevel(ApiAccessLevelDetails level) { return Send<ApiAccessLevelDetails>("PUT", "accesslevels/" + level.ID, level); }
        public void DeleteAccessLevel(int accessLevelId) { Send<object>("DELETE", "accesslevels/" + accessLevelId, null); }
        public ApiNameId AddDepartment(ApiNameId department) { return Send<ApiNameId>("POST", "departments", department); }
        public ApiNameId UpdateDepartment(ApiNameId department) { return Send<ApiNameId>("PUT", "departments/" + department.ID, department); }
        public void DeleteDepartment(int departmentId) { Send<object>("DELETE", "departments/" + departmentId, null); }
        public ApiTimezoneDetails GetTimezoneWithTimeslots(int timezoneId) { return Send<ApiTimezoneDetails>("GET", "timezones/" + timezoneId, null); }
        public ApiTimezoneDetails NewTimezone(ApiTimezoneDetails timezone) { return Send<ApiTimezoneDetails>("POST", "timezones", timezone); }
        public ApiTimezoneDetails UpdateTimezone(ApiTimezoneDetails timezone) { return Send<ApiTimezoneDetails>("PUT", "timezones/" + timezone.ID, timezone); }
        public void DeleteTimezone(int timezoneId) { Send<object>("DELETE", "timezones/" + timezoneId, null); }

        #endregion

        #region Commands, IO boards, events

        public ApiCommandControlDoorResponse ControlDoor(ApiCommandControlDoor cmd) { return Send<ApiCommandControlDoorResponse>("POST", "commands/door/control", cmd); }
        public ApiCommandResponse FlashAccessDenied(ApiCommandFlash cmd) { return Send<ApiCommandResponse>("POST", "commands/reader/flashaccessdenied", cmd); }
        public ApiCommandResponse FlashAccessPermitted(ApiCommandFlash cmd) { return Send<ApiCommandResponse>("POST", "commands/reader/flashaccesspermitted", cmd); }
        public ApiCommandControlLockdownResponse ControlLockdown(ApiCommandControlLockdown cmd) { return Send<ApiCommandControlLockdownResponse>("POST", "commands/lockdown", cmd); }
        public ApiCommandSilenceAlarmsResponse SilenceAlarms(ApiCommandSilenceAlarms cmd) { return Send<ApiCommandSilenceAlarmsResponse>("POST", "commands/alarms/silence", cmd); }
        public ApiCommandAntiPassbackResetResponse ResetAntipassbackArea(ApiCommandAntiPassbackReset cmd) { return Send<ApiCommandAntiPassbackResetResponse>("POST", "commands/antipassback/reset", cmd); }
        public List<ApiIOBoard> GetIOBoards() { return Send<List<ApiIOBoard>>("GET", "ioboards", null); }
        public List<ApiIOBoardInput> GetIOBoardInputs(int boardId) { return Send<List<ApiIOBoardInput>>("GET", "ioboards/" + boardId + "/inputs", null); }
        public List<ApiIOBoardOutput> GetIOBoardOutputs(int boardId) { return Send<List<ApiIOBoardOutput>>("GET", "ioboards/" + boardId + "/outputs", null); }
        public void OpenIOBoardRelays(int ioBoardId, List<ApiIOBoardRelay> relays) { Send<object>("POST", "ioboards/" + ioBoardId + "/relays", relays); }
        public void AddEventRecord(ApiAddEvent ev) { Send<object>("POST", "events", ev); }

        #endregion

        #region Live events (background poll)

        private class EventPage<T>
        {
            [JsonProperty("lastId")]
            public int LastId { get; set; }

            [JsonProperty("events")]
            public List<T> Events { get; set; }
        }

        public void EngageEventHandling()
        {
            _pollLive = true;
            StartPolling();
        }

        // The poll delivers the events of every ACU; subscribers filter by address.
        public void MonitorAcu(int acuAddress)
        {
            _pollLive = true;
            StartPolling();
        }

        public void MonitorDoorStatus()
        {
            _pollDoorStatus = true;
            StartPolling();
        }

        private void StartPolling()
        {
            lock (_stop)
            {
                if (_pollThread != null)
                    return;
                _pollThread = new Thread(PollLoop) { IsBackground = true, Name = "Net2WebAPI events" };
                _pollThread.Start();
            }
        }

        private void PollLoop()
        {
            do
            {
                try
                {
                    List<ApiSignalRLiveEvent> live = _pollLive ? Poll<ApiSignalRLiveEvent>("events/live", ref _lastEventId) : null;
                    List<ApiSignalRDoorStatusEvent> doors = _pollDoorStatus ? Poll<ApiSignalRDoorStatusEvent>("doors/status/events", ref _lastDoorStatusId) : null;
                    if (!_connected)
                    {
                        _connected = true;
                        Raise(OnConnect);
                    }
                    if (live != null && live.Count > 0 && OnLiveEvents != null)
                        OnLiveEvents(live);
                    if (doors != null && doors.Count > 0 && OnDoorStatusEvents != null)
                        OnDoorStatusEvents(doors);
                }
                catch (ApiHttpException ex)
                {
                    if (ex.GetHttpStatusCode() == HttpStatusCode.Unauthorized && _userName != null)
                    {
                        try { Authenticate(null, _userName, _password); } catch { }
                    }
                    else if (_connected)
                    {
                        _connected = false;
                        Raise(OnDisconnect);
                    }
                }
                catch (Exception)
                {
                }
            }
            while (!_stop.WaitOne(POLL_INTERVAL_MS));
        }

        private List<T> Poll<T>(string path, ref int lastId)
        {
            EventPage<T> page = Send<EventPage<T>>("GET", path + "?after=" + lastId, null);
            bool first = lastId < 0 || page.LastId < lastId;
            lastId = page.LastId;
            return first ? null : page.Events;
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region HTTP

        private T Send<T>(string method, string path, object body, bool auth = true)
        {
            HttpStatusCode status;
            string json = Request(method, path, body == null ? null : JsonConvert.SerializeObject(body), JSON, auth, out status);
            if ((int)status < 200 || (int)status > 299)
                throw Error(status, json);
            return string.IsNullOrWhiteSpace(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }

        // Returns the response body and status; a server that can't be reached gives ApiHttpException(ServiceUnavailable).
        private string Request(string method, string path, string body, string contentType, bool auth, out HttpStatusCode status)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(_baseUrl + path);
            req.Method = method;
            req.Accept = JSON;
            req.Timeout = 30000;
            if (_allowSelfSignedCert)
                req.ServerCertificateValidationCallback = (sender, cert, chain, errors) => true;
            if (auth && _token != null)
                req.Headers[HttpRequestHeader.Authorization] = "Bearer " + _token;
            try
            {
                if (body != null)
                {
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    req.ContentType = contentType;
                    req.ContentLength = data.Length;
                    using (Stream s = req.GetRequestStream())
                        s.Write(data, 0, data.Length);
                }
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                    return Read(resp, out status);
            }
            catch (WebException ex)
            {
                HttpWebResponse resp = ex.Response as HttpWebResponse;
                if (resp == null)
                    throw new ApiHttpException(HttpStatusCode.ServiceUnavailable, ex.Message);
                using (resp)
                    return Read(resp, out status);
            }
        }

        private static string Read(HttpWebResponse resp, out HttpStatusCode status)
        {
            status = resp.StatusCode;
            using (StreamReader reader = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private static ApiHttpException Error(HttpStatusCode status, string json)
        {
            Dictionary<string, object> err = TryParse<Dictionary<string, object>>(json);
            object msg = null;
            if (err != null && !err.TryGetValue("message", out msg))
                err.TryGetValue("error_description", out msg);
            return new ApiHttpException(status, string.Format("{0} ({1}): {2}", (int)status, status, msg ?? json));
        }

        private static T TryParse<T>(string json) where T : class
        {
            try { return JsonConvert.DeserializeObject<T>(json); } catch { return null; }
        }

        #endregion
    }
}
