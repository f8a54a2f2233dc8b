/*
 * Runs an HTTPS server with Basic authentication that takes requests on a fixed set of paths,
 * reads each body and hands the parsed data to subscriber delegates, then writes a UTF-8 reply.
 * HandleRequest is the single entry point for every request. It sends GET to HandleGet, which
 * always answers not found, and every other method to HandlePost, which picks an action by the
 * exact local path. Each action reads the whole body, validates it, raises its delegate when one
 * is set and finishes through SendResponse. A failure inside an action surfaces as an
 * HttpStatusException, which HandleRequest turns into a status code and an error body. The same
 * file also holds small data classes for a parsed three-part client version, a date period, an
 * active visitor and query result rows.
 */
using System.Security.Cryptography.X509Certificates;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Net2Base.WebSocket.Server;
using Net2Base.WebSocket.Net;
using System.Security.Authentication;
using log4net;
using Newtonsoft.Json;
using Net2ExpoServer.HTTP;


namespace App.Visitors
{
    public class WebApiServer
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(Caching.StringTable.Text180());

        private Net2Base.WebSocket.Server.HttpServer server;
        private bool debugLogging;

        /// <summary>
        /// Set by the constructor and not cleared by Stop, so GetInstance returns null until the
        /// first server is built and returns that same object afterwards.
        /// </summary>
        private static WebApiServer instance = null;


        public static WebApiServer GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// The subscriber gets the parsed client version and a freshly constructed
        /// InitializeDataType to fill in. Whatever it sets is serialized as the reply, so with no
        /// subscriber the reply is the default object.
        /// </summary>
        public delegate void InitializeHandler(object p0,
                         Net2ExpoServer.DAO.ClientVersion p1,
                         Net2ExpoServer.HTTP.InitializeDataType p2);
        public WebApiServer.InitializeHandler OnInitialize;


        public delegate void BaseDataHandler(object p0, Net2ExpoServer.HTTP.BaseDataType p1);

        public WebApiServer.BaseDataHandler OnBaseData;
        public delegate void EmailDataHandler(object p0, Net2ExpoServer.HTTP.EmailDataType p1);

        public WebApiServer.EmailDataHandler OnEmail;


        /// <summary>
        /// The string the subscriber returns is sent verbatim as the response body. A null return
        /// makes SendResponse fall back to its default text.
        /// </summary>
        public delegate string BaseDataQueryHandler(object p0, Net2ExpoServer.HTTP.BaseDataType p1);

        public WebApiServer.BaseDataQueryHandler OnBaseDataQuery;
        /// <summary>
        /// Only one instance may exist per process. The certificate file is resolved against the
        /// application base directory, so the current working directory does not affect where it is
        /// loaded from.
        /// </summary>
        public WebApiServer(
               int port,
               string password,
               bool debugLogging = false)
        {

            if (WebApiServer.instance != null)
            {
                // Thrown before the field is assigned, so the first instance stays registered.
                throw new System.Exception(Caching.StringTable.Text158());
            }
            // The instance is registered before the server and certificate are set up, so if a
            // later step throws, the field still holds this object and any further construction
            // throws too.
            WebApiServer.instance = this;
            this.debugLogging = debugLogging;

            System.Net.IPAddress address = System.Net.IPAddress.Parse(Caching.StringTable.Text159());
            bool secure = true;
            this.server = new Net2Base.WebSocket.Server.HttpServer(address, port, secure);
            string certificatePath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, Caching.StringTable.Text160());
            this.server.SslConfiguration.ServerCertificate = AcuClient.CertificateLookup.LoadFromFile(certificatePath, Caching.StringTable.Text161());

            this.server.SslConfiguration.EnabledSslProtocols = System.Security.Authentication.SslProtocols.Tls | System.Security.Authentication.SslProtocols.Tls11 | System.Security.Authentication.SslProtocols.Tls12;
            if (password != null)
            {
                // The password is adjusted by replacing one fixed substring before the credentials
                // finder captures it. A null password skips this step and is captured as null.
                password = password.Replace(Caching.StringTable.Text162(), Caching.StringTable.Text010());
            }

            this.server.AuthenticationSchemes = Net2Base.WebSocket.Net.AuthenticationSchemes.Basic;
            this.server.Realm = Caching.StringTable.Text163();


            // Called with the identity taken from the Basic header. A credential is returned only
            // for the single fixed user name, and null means no credential exists for any other
            // name.
            this.server.UserCredentialsFinder = delegate (System.Security.Principal.IIdentity identity)
            {
                bool isKnownUser = identity.Name == Caching.StringTable.Text233();
                Net2Base.WebSocket.Net.NetworkCredential result;
                if (!isKnownUser)
                {
                    result = null;
                }

                else
                {
                    result = new Net2Base.WebSocket.Net.NetworkCredential(Caching.StringTable.Text233(), password, Caching.StringTable.Text001(), Array.Empty<string>());
                }
                return result;

            };
            // The same handler is registered through both C and F, so both feed into the
            // method-based routing in HandleRequest.
            this.server.C(new System.EventHandler<Net2Base.WebSocket.Server.HttpRequestEventArgs>(this.HandleRequest));
            this.server.F(new System.EventHandler<Net2Base.WebSocket.Server.HttpRequestEventArgs>(this.HandleRequest));
        }

        /// <summary>
        /// Call after construction; no request reaches the action methods before this.
        /// </summary>
        public void Start()
        {
            this.server.Start();
        }

        public void Stop()
        {
            this.server.Stop();
        }

        /// <summary>
        /// Sets the content type and chunked sending before dispatch, then catches everything the
        /// dispatch throws. An HttpStatusException keeps its own status, and any other exception
        /// becomes 500 with its message. The output stream is closed at the end in every case.
        /// </summary>
        private void HandleRequest(object sender,
                       Net2Base.WebSocket.Server.HttpRequestEventArgs args)
        {
            if (this.debugLogging)
            {
                Log.Debug(Caching.StringTable.Text164() + args.Request.HttpMethod + Caching.StringTable.Text165() + args.Request.RawUrl + Caching.StringTable.Text164());
            }
            try
            {
                args.Response.ContentType = Caching.StringTable.Text166();
                args.Response.SendChunked = true;

                string localPath = args.Request.Url.LocalPath;
                if (this.debugLogging)
                {
                    Log.Debug(Caching.StringTable.Text167() + localPath);
                }


                // The method is compared upper-cased, so "get" and "GET" both route to HandleGet.
                // Every other method, including HEAD or PUT, is routed to HandlePost.
                if (args.Request.HttpMethod.ToUpper() == Caching.StringTable.Text168())
                {
                    this.HandleGet(args, localPath);
                }

                else
                {
                    this.HandlePost(args, localPath);
                }
            }
            catch (System.Exception ex)
            {
                HttpStatusException statusException;
                if (ex is HttpStatusException)
                {
                    statusException = ex as HttpStatusException;
                }
                else
                {
                    // Reached mainly for exceptions raised outside the action methods, because
                    // each action already wraps its own failures in HttpStatusException.
                    statusException = new HttpStatusException(Net2Base.WebSocket.Net.HttpStatusCode.InternalServerError, ex.Message);
                }

                args.Response.StatusCode = (int)statusException.StatusCode();
                // The error body is the string form of an AccessBadge built from the status just
                // set and the exception message, encoded as UTF-8.
                byte[] array = this.ToBytes(new AccessBadge(args.Response.StatusCode, ex.Message).ToString());
                args.Response.OutputStream.Write(array, 0, array.Length);
                Log.Error(Caching.StringTable.Text169() + ex.Message);
            }
            // Successful actions have already closed the response in SendResponse, so this second
            // close may fail, and any error from it is discarded.
            try
            {
                args.Response.OutputStream.Close();
            }
            catch
            {
            }
            if (this.debugLogging)
            {
                // For a successful request this logs 200, the status that SendResponse set.
                Log.DebugFormat(Caching.StringTable.Text170(), args.Response.StatusCode);
            }

        }

        /// <summary>
        /// Every GET answers 404 with the same message as an unknown POST path, whatever the path
        /// is.
        /// </summary>
        private void HandleGet(Net2Base.WebSocket.Server.HttpRequestEventArgs args,
                       string localPath)
        {
            throw new HttpStatusException(Net2Base.WebSocket.Net.HttpStatusCode.NotFound, Caching.StringTable.Text171());
        }
        /// <summary>
        /// Compares the local path with five fixed strings using exact, case-sensitive equality.
        /// The query string is not part of LocalPath, so it does not affect routing. Any unmatched
        /// path throws 404.
        /// </summary>
        private void HandlePost(Net2Base.WebSocket.Server.HttpRequestEventArgs args,
                          string localPath)
        {
            if (localPath == Caching.StringTable.Text172())
            {
                this.Acknowledge(args);
            }

            else
            {
                if (localPath == Caching.StringTable.Text173())
                {
                    this.QueryBaseData(args);
                }

                else
                {
                    if (localPath == Caching.StringTable.Text174())
                    {
                        this.SendEmail(args);
                    }

                    else
                    {
                        if (localPath == Caching.StringTable.Text175())
                        {
                            this.Initialize(args);
                        }

                        else
                        {
                            if (localPath == Caching.StringTable.Text176())
                            {
                                this.ReceiveBaseData(args);
                            }

                            else
                            {

                                throw new HttpStatusException(Net2Base.WebSocket.Net.HttpStatusCode.NotFound, Caching.StringTable.Text171());
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Used only for the error body; SendResponse does its own encoding.
        /// </summary>
        private byte[] ToBytes(string text)
        {
            return System.Text.Encoding.UTF8.GetBytes(text);
        }

        /// <summary>
        /// The body is treated as plain text, not JSON, and passed straight to ClientVersion. A
        /// body of "2.10.3" gives Major 2, Minor 10 and Patch 3. A body of "2.10" gives an invalid
        /// version, but the handler is still raised with it.
        /// </summary>
        private void Initialize(Net2Base.WebSocket.Server.HttpRequestEventArgs args)
        {
            try
            {

                string body;
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(args.Request.InputStream))
                {
                    body = streamReader.ReadToEnd();
                }
                try
                {
                    Net2ExpoServer.HTTP.InitializeDataType initializeDataType = new Net2ExpoServer.HTTP.InitializeDataType();
                    InitializeHandler eventHandler = this.OnInitialize;
                    if (eventHandler != null)
                    {
                        eventHandler(this, new Net2ExpoServer.DAO.ClientVersion(body), initializeDataType);
                    }

                    this.SendResponse(args.Response, Newtonsoft.Json.JsonConvert.SerializeObject(initializeDataType));
                }
                catch (System.Exception)
                {

                    // Any failure in the handler or in serialization is replaced by one fixed
                    // message, so the original detail is lost. The outer catch then turns it into
                    // a 500.
                    throw new System.Exception(Caching.StringTable.Text177());
                }
            }
            catch (System.Exception ex)
            {
                // The same rethrow-or-wrap pattern closes every action: status exceptions pass
                // through unchanged, and everything else becomes a 500 carrying the message.
                if (ex is HttpStatusException)
                {
                    throw;
                }
                throw new HttpStatusException(Net2Base.WebSocket.Net.HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Ignores the request body and answers 200 with the default text.
        /// </summary>
        private void Acknowledge(Net2Base.WebSocket.Server.HttpRequestEventArgs args)
        {
            this.SendResponse(args.Response, null);
        }


        /// <summary>
        /// Requires a JSON body with both dates present and EndDate not earlier than StartDate.
        /// Equal dates are accepted. A body of "null" deserializes to null and is rejected.
        /// </summary>
        private void QueryBaseData(Net2Base.WebSocket.Server.HttpRequestEventArgs args)
        {
            try
            {
                string text;
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(args.Request.InputStream))
                {
                    text = streamReader.ReadToEnd();
                }

                Net2ExpoServer.HTTP.BaseDataType baseDataType;
                try
                {
                    baseDataType = Newtonsoft.Json.JsonConvert.DeserializeObject<Net2ExpoServer.HTTP.BaseDataType>(text);
                    bool isValid = baseDataType != null && baseDataType.StartDate != null && baseDataType.EndDate != null && baseDataType.EndDate.Value >= baseDataType.StartDate.Value;
                    if (!isValid)
                    {
                        throw new System.Exception();
                    }
                }
                catch (System.Exception)
                {
                    // Malformed JSON and failed validation both end here with the same message,
                    // and the outer catch makes that a 500 rather than a client error.
                    throw new System.Exception(Caching.StringTable.Text178());
                }

                BaseDataQueryHandler eventHandler = this.OnBaseDataQuery;
                string str;
                if (eventHandler == null)
                {
                    str = null;
                }
                else
                {
                    // With no subscriber, str stays null and SendResponse sends its default text.
                    str = eventHandler(this, baseDataType);
                }
                this.SendResponse(args.Response, str);
            }
            catch (Exception ex)
            {
                if (ex is HttpStatusException)
                {
                    throw;
                }
                throw new HttpStatusException(Net2Base.WebSocket.Net.HttpStatusCode.InternalServerError, ex.Message);
            }

        }

        /// <summary>
        /// Validation is stricter here than in ReceiveBaseData. It needs both dates in order and a
        /// non-empty RecipientEmail, although the address format itself is not checked.
        /// </summary>
        private void SendEmail(Net2Base.WebSocket.Server.HttpRequestEventArgs args)
        {
            try
            {
                string body;
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(args.Request.InputStream))
                {
                    body = streamReader.ReadToEnd();
                }
                Net2ExpoServer.HTTP.EmailDataType emailDataType;
                try
                {
                    emailDataType = Newtonsoft.Json.JsonConvert.DeserializeObject<Net2ExpoServer.HTTP.EmailDataType>(body);
                    if (emailDataType == null || emailDataType.StartDate == null || emailDataType.EndDate == null || string.IsNullOrEmpty(emailDataType.RecipientEmail) || emailDataType.EndDate.Value < emailDataType.StartDate.Value)
                    {

                        throw new System.Exception();
                    }
                }
                catch (System.Exception)
                {
                    throw new System.Exception(Caching.StringTable.Text178());
                }

                WebApiServer.EmailDataHandler eventHandler = this.OnEmail;
                if (eventHandler != null)
                {
                    eventHandler(this, emailDataType);
                }


                // The handler returns nothing, so the reply is always the default text.
                this.SendResponse(args.Response, null);
            }
            catch (Exception ex)
            {
                if (ex is HttpStatusException)
                {
                    throw;
                }
                throw new HttpStatusException(Net2Base.WebSocket.Net.HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Only a reversed range with both dates present is rejected. A JSON null body or missing
        /// dates pass validation, so the handler can receive null or a BaseDataType whose dates are
        /// null.
        /// </summary>
        private void ReceiveBaseData(Net2Base.WebSocket.Server.HttpRequestEventArgs args)
        {
            try
            {
                string body;
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(args.Request.InputStream))
                {
                    body = streamReader.ReadToEnd();
                }
                Net2ExpoServer.HTTP.BaseDataType baseDataType;
                try
                {
                    baseDataType = Newtonsoft.Json.JsonConvert.DeserializeObject<Net2ExpoServer.HTTP.BaseDataType>(body);
                    bool isReversed = baseDataType != null && baseDataType.StartDate != null && baseDataType.EndDate != null && baseDataType.EndDate.Value < baseDataType.StartDate.Value;
                    if (isReversed)
                    {
                        throw new System.Exception();
                    }
                }
                catch (System.Exception)
                {
                    throw new System.Exception(Caching.StringTable.Text178());
                }
                WebApiServer.BaseDataHandler eventHandler = this.OnBaseData;
                if (eventHandler != null)
                {
                    eventHandler(this, baseDataType);
                }
                this.SendResponse(args.Response, null);
            }
            catch (System.Exception ex)
            {
                if (ex is HttpStatusException)
                {
                    throw;
                }
                throw new HttpStatusException(Net2Base.WebSocket.Net.HttpStatusCode.InternalServerError, ex.Message);
            }
        }


        /// <summary>
        /// Always replies 200 and closes the response, which ends the request for every action that
        /// reaches it.
        /// </summary>
        private void SendResponse(Net2Base.WebSocket.Net.HttpListenerResponse response,
                       string content = null)
        {
            response.StatusCode = 200;
            // ContentLength64 is set from the UTF-8 byte count, not the character count. For
            // example, "é" is one character but two bytes.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(content == null ? Caching.StringTable.Text179() : content);
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }

}
namespace Net2ExpoServer.DAO
{
    /// <summary>
    /// Plain holder whose constructor copies four values. LastAccessTime may be null.
    /// </summary>
    public class ActiveVisitor
    {
        /// <summary>
        /// The user's ID number.
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// The visitor's minimum age.
        /// </summary>
        public int AgeMin { get; set; }

        /// <summary>
        /// How long the validation stays valid.
        /// </summary>
        public int ValidityDuration { get; set; }

        /// <summary>
        /// Time when this user was last validated/accessed.
        /// </summary>
        public DateTime? LastAccessTime { get; set; }

        public ActiveVisitor(int userID, int ageMin, int validityDuration, DateTime? lastAccessTime)
        {
            UserID = userID;
            AgeMin = ageMin;
            ValidityDuration = validityDuration;
            LastAccessTime = lastAccessTime;
        }
    }
}
namespace Net2ExpoServer.DAO
{
    /// <summary>
    /// Parses its input once, in the constructor. IsValid is true only when the value is exactly
    /// three dot-separated digit groups, each of which fits in an int.
    /// </summary>
    public class ClientVersion
    {
        /// <summary>
        /// The pattern is anchored at both ends, but .NET's $ also matches before one trailing
        /// newline, so "1.2.3\n" is accepted. \d also matches non-ASCII digits, which is why
        /// ParseInt can still fail after a match.
        /// </summary>
        private const string VERSION_REGEX = @"^(\d+)\.(\d+)\.(\d+)$";

        private bool m_isValid = false;

        public int Major { get; set; }
        public int Minor { get; set; }
        public int Patch { get; set; }


        public ClientVersion(string value)
        {
            // A null value makes Match throw, and that exception is not caught here. Initialize
            // always passes a string from ReadToEnd.
            Regex regex = new Regex(VERSION_REGEX);
            var match = regex.Match(value);
            if (match.Success)
            {
                try
                {
                    Major = ParseInt(match.Groups[1].Value);
                    Minor = ParseInt(match.Groups[2].Value);
                    // "99999999999.0.0" matches the pattern, but the major part overflows int.
                    // ParseInt then throws, the catch swallows it, and the version stays invalid.
                    Patch = ParseInt(match.Groups[3].Value);
     
                    // Set only after all three parts parse. If a later part fails, the earlier
                    // properties keep their parsed values even though IsValid is false.
                    m_isValid = true;
                }
                catch(Exception )
                {
                    // leave m_isValid as false
                }
            }
        }


        public bool IsValid
        {
            get
            {
                return m_isValid;
            }
        }

        /// <summary>
        /// Normalizes leading zeros: an input of "01.02.3" prints as "1.2.3".
        /// </summary>
        public override string ToString()
        {
            if (IsValid)
            {
                return string.Format("{0}.{1}.{2}", Major, Minor, Patch);
            }
            else
            {
                return "INVALID";
            }
        }


        /// <summary>
        /// Turns a TryParse failure into an exception so the constructor's single catch handles all
        /// three groups the same way.
        /// </summary>
        private int ParseInt(string value)
        {
            if (int.TryParse(value, out int result))
            {
                return result;
            }
            throw new Exception("Invalid integer: " + value);
        }
    }
}
namespace Net2ExpoServer.DAO
{
    /// <summary>
    /// StartDate and EndDate are settable, but IsOriginallyForTodayOnly is computed once in the
    /// constructor and does not change if they are edited later.
    /// </summary>
    public class Period
    {
        private bool m_isOriginallyForTodayOnly = false;
        private DateTime m_creationDateTime;

        /// <summary>
        /// Date and time which this period starts.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Date and time which this period ends.
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Returns `true` if this was created for a single day, which is today, `false` if it was
        /// otherwise manually created.
        /// </summary>
        public bool IsOriginallyForTodayOnly { get { return m_isOriginallyForTodayOnly; } }
        /// <summary>
        /// The date and time when this was created.
        /// </summary>
        public DateTime CreationDateTime => m_creationDateTime;

        /// <summary>
        /// Creates a period; a date that is not given defaults to the start of today.
        /// </summary>
        public Period(DateTime? startDate = null, DateTime? endDate = null)
        {
            // Now is read once so that the default dates, the creation time and the today
            // comparison all agree, even if the call runs across midnight.
            DateTime dt = DateTime.Now;

            // A missing date defaults to today's local midnight. Period() therefore spans midnight
            // to midnight of today and reports true for the today-only flag.
            StartDate = (startDate == null ? new DateTime(dt.Year, dt.Month, dt.Day) : startDate.Value);
            EndDate = (endDate == null ? new DateTime(dt.Year, dt.Month, dt.Day) : endDate.Value);

            m_creationDateTime = dt;

            // Compares calendar dates only, ignoring times. Start at now and end at 23:00 today
            // gives true. Any end on a later day, or a start on another day, gives false.
            m_isOriginallyForTodayOnly = StartDate.Year == dt.Year && StartDate.Month == dt.Month && StartDate.Day == dt.Day &&
                                         StartDate.Year == EndDate.Year && StartDate.Month == EndDate.Month && StartDate.Day == EndDate.Day;
        }
    }
}
namespace Net2ExpoServer.DAO
{
    /// <summary>
    /// Cnt is nullable, so an absent count stays null instead of becoming 0.
    /// </summary>
    public class QueryGetCount
    {
        /// <summary>
        /// The record count for the query.
        /// </summary>
        public int? Cnt { get; set; }
    }
}


namespace Net2ExpoServer.DAO
{
    /// <summary>
    /// Row shape for active visitors. UserID and LastAccessTime are nullable, so absent values stay
    /// null rather than taking defaults.
    /// </summary>
    public class QueryGetActiveVisitors
    {
        /// <summary>
        /// The user's ID number.
        /// </summary>
        public int? UserID { get; set; }

        /// <summary>
        /// The user's surname/family name.
        /// </summary>
        public string Surname { get; set; }

        /// <summary>
        /// The user's fax number.
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// Last time the user was validated/accessed.
        /// </summary>
        public DateTime? LastAccessTime { get; set; }
    }
}
namespace Net2ExpoServer.DAO
{
    /// <summary>
    /// Row shape holding a single nullable UserID, which is null when no value is present.
    /// </summary>
    public class QueryGetUserId
    {
        /// <summary>
        /// The user's ID number.
        /// </summary>
        public int? UserID { get; set; }
    }
}
