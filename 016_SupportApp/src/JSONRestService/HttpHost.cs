/*
 * Hosts the HTTP and WebSocket server. It authenticates requests with Basic credentials taken from
 * the settings and serves one HTTP method from an optional zip of static files. Every other
 * request is dispatched by exact path to a handler class built with the request and the client.
 * Any failure in a request becomes an error body with a status code. It also keeps the open
 * WebSocket sessions, which ClientSession adds and removes and Broadcast sends event data to; only
 * one instance may exist, reached through Instance.
 */
using B;
using CertificateLoader = AcuClient.CertificateLookup;
using MimeTypes = AcuClient.NameResolver;
using log4net;
using Net2Base.WebSocket.Net;
using Net2Base.WebSocket.Server;
using Net2JsonRestServer.Json;
using Net2Web.Handlers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;

namespace App.ServerHost
{
	using AcuClient = global::AcuClient.AcuManager;
	public class HttpHost
	{
		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(Config.StringTable.Text130());

		private HttpServer m_server;

		/// <summary>
		/// Set by the constructor; ClientSession relies on it being set before any session opens.
		/// </summary>
		private static HttpHost s_instance = null;

		private AcuClient m_client;

		private ZipResourceStore m_resources;

		private List<ClientSession> m_sessions;

		private List<string> m_blockedCalls;

		private bool m_emailOption;

		private Dictionary<string, string> m_credentials;

		private readonly string m_realm = Config.StringTable.Text78();

		public static HttpHost Instance
		{
			get { return s_instance; }
		}

		public HttpHost(WebServerSettings settings, AcuClient client)
		{
			// A second construction throws, even after the first server was stopped, because
			// nothing clears s_instance.
			if (s_instance != null)
			{
				throw new Exception(Config.StringTable.Text79());
			}
			s_instance = this;
			m_client = client;
			m_emailOption = settings.G();
			m_sessions = new List<ClientSession>();
			// A nonzero WebInterface binds to loopback only; zero binds to the address parsed from
			// the string table.
			System.Net.IPAddress address = ((settings.WebInterface != 0) ? System.Net.IPAddress.Loopback : System.Net.IPAddress.Parse(Config.StringTable.Text80()));
			m_server = new HttpServer(address, settings.Port, settings.UseSSL);
			if (settings.UseSSL)
			{
				m_server.SslConfiguration.ServerCertificate = CertificateLoader.LoadFromFile(settings.CertFile, settings.CertPassword);
				m_server.SslConfiguration.EnabledSslProtocols = settings.SslProtocols;
			}
			m_credentials = new Dictionary<string, string>();
			// The WebUser2 entry is added first, so a WebUsers entry with the same name replaces
			// its password.
			m_credentials[settings.WebUser2] = settings.WebPassword2;
			List<KeyValuePair> users = settings.WebUsers;
			if (users != null && users.Count > 0)
			{
				foreach (KeyValuePair user in users)
				{
					m_credentials[user.GetKey()] = user.GetValue();
				}
			}
			m_server.AuthenticationSchemes = AuthenticationSchemes.Basic;
			m_server.Realm = Config.StringTable.Text81() + m_realm;
			m_server.UserCredentialsFinder = FindCredentials;
			m_server.C(OnRequest);
			m_server.F(OnRequest);
			m_server.AddWebSocketService<ClientSession>(Config.StringTable.Text82());
			// If the zip path is set but loading fails, m_resources stays null and every
			// static-file request answers 404.
			if (!string.IsNullOrWhiteSpace(settings.StaticFilesZip))
			{
				ZipResourceStore store = new ZipResourceStore(settings.StaticFilesZip);
				if (store.Load())
				{
					m_resources = store;
				}
			}
			m_blockedCalls = settings.BlockedCalls;
		}

		public void Start()
		{
			m_server.Start();
		}

		public void Stop()
		{
			m_server.Stop();
		}

		public void Broadcast(ACUEventData eventData)
		{
			// Serialized once, and the same text is sent to each session. The lock keeps sessions
			// from being added or removed during the loop.
			string message = JsonConvert.SerializeObject(eventData);
			lock (m_sessions)
			{
				foreach (ClientSession session in m_sessions)
				{
					session.SendMessage(message);
				}
			}
		}

		public void AddSession(ClientSession session)
		{
			lock (m_sessions)
			{
				Logger.DebugFormat(Config.StringTable.Text83(), session.SessionId);
				m_sessions.Add(session);
			}
		}

		public void RemoveSession(ClientSession session)
		{
			lock (m_sessions)
			{
				Logger.DebugFormat(Config.StringTable.Text84(), session.SessionId);
				m_sessions.Remove(session);
			}
		}

		private void OnRequest(object sender, HttpRequestEventArgs e)
		{
			Logger.Debug(Config.StringTable.Text85() + e.Request.HttpMethod + Config.StringTable.Text17() + e.Request.RawUrl + Config.StringTable.Text85());
			try
			{
				e.Response.ContentType = Config.StringTable.Text86();
				e.Response.SendChunked = true;
				string localPath = e.Request.Url.LocalPath;
				Logger.Debug(localPath);
				// The method name is upper-cased before comparison with the string-table value. A
				// match goes to HandleGet; every other method goes to HandleApiCall.
				if (e.Request.HttpMethod.ToUpper() == Config.StringTable.Text87())
				{
					HandleGet(e, localPath);
				}
				else
				{
					HandleApiCall(e, localPath);
				}
			}
			catch (Exception ex)
			{
				// Errors that are not HttpStatusException become 500 with the exception message.
				HttpStatusException error = ((!(ex is HttpStatusException)) ? new HttpStatusException(HttpStatusCode.InternalServerError, ex.Message) : (ex as HttpStatusException));
				// GetHashCode on an enum returns its underlying value, so NotFound yields 404.
				e.Response.StatusCode = error.StatusCode.GetHashCode();
				byte[] bytes = new ErrorRes(e.Response.StatusCode, ex.Message).GetBytes();
				e.Response.OutputStream.Write(bytes, 0, bytes.Length);
				Logger.Error(Config.StringTable.Text88() + ex.Message);
			}
			try
			{
				// HandleGet may already have closed the stream; any failure closing it again is
				// ignored.
				e.Response.OutputStream.Close();
			}
			catch
			{
			}
			Logger.DebugFormat(Config.StringTable.Text89(), e.Response.StatusCode);
		}

		private void HandleGet(HttpRequestEventArgs e, string path)
		{
			if (m_resources != null)
			{
				// Only one leading character is stripped, turning the URL path into a zip entry
				// name. If nothing remains, the default entry name from the string table is used.
				if (path.StartsWith(Config.StringTable.Text90()))
				{
					path = path.Substring(1);
					if (string.IsNullOrEmpty(path))
					{
						path = Config.StringTable.Text91();
					}
				}
				// Exact, case-sensitive match against the entry names listed at load time.
				if (m_resources.HasEntry(path))
				{
					byte[] content = m_resources.ReadEntry(path);
					FileInfo fileInfo = new FileInfo(path);
					// The content type comes from the file extension and overrides the default set
					// in OnRequest.
					e.Response.ContentType = MimeTypes.ResolveName(fileInfo.Extension);
					e.Response.OutputStream.Write(content, 0, content.Length);
					try
					{
						e.Response.OutputStream.Close();
					}
					catch
					{
					}
					return;
				}
			}
			throw new HttpStatusException(HttpStatusCode.NotFound, Config.StringTable.Text92());
		}

		private void HandleApiCall(HttpRequestEventArgs e, string path)
		{
			// Leading slashes are trimmed before checking the block list, so entries are listed
			// without them. A blocked path answers with the same 404 as an unknown one.
			if (m_blockedCalls != null && m_blockedCalls.Contains(path.TrimStart('/')))
			{
				Logger.WarnFormat(Config.StringTable.Text93(), path);
				throw new HttpStatusException(HttpStatusCode.NotFound, Config.StringTable.Text92());
			}
			// The first exact match decides, and each handler is only constructed; nothing else is
			// called on it here. One query handler class serves two paths that differ only in its
			// boolean argument. The mail handler also receives the option read from the settings.
			if (path == Config.StringTable.Text94())
				new ActivateIOBoardRelayHandler(e, m_client);
			else if (path == Config.StringTable.Text95())
				new AddAccessLevelHandler(e, m_client);
			else if (path == Config.StringTable.Text99())
				new AddCardHandler(e, m_client);
			else if (path == Config.StringTable.Text101())
				new StringQueryHandler(e, m_client);
			else if (path == Config.StringTable.Text96())
				new AddEventRecordHandler(e, m_client);
			else if (path == Config.StringTable.Text103())
				new AddNewUserHandler(e, m_client);
			else if (path == Config.StringTable.Text106())
				new AddTimezoneHandler(e, m_client);
			else if (path == Config.StringTable.Text102())
				new ControlDoorExHandler(e, m_client);
			else if (path == Config.StringTable.Text108())
				new IdLookupHandler(e, m_client);
			else if (path == Config.StringTable.Text111())
				new DeleteApplicationSettingHandler(e, m_client);
			else if (path == Config.StringTable.Text104())
				new StringLookupHandler(e, m_client);
			else if (path == Config.StringTable.Text112())
				new ReadByIdHandler(e, m_client);
			else if (path == Config.StringTable.Text97())
				new StatusByIdHandler(e, m_client);
			else if (path == Config.StringTable.Text107())
				new CheckAccessHandler(e, m_client);
			else if (path == Config.StringTable.Text119())
				new GetApplicationSettingHandler(e, m_client);
			else if (path == Config.StringTable.Text121())
				new GetDictionaryHandler(e, m_client);
			else if (path == Config.StringTable.Text123())
				new GetBase64ByIdHandler(e, m_client);
			else if (path == Config.StringTable.Text113())
				new VersionHandler(e, m_client);
			else if (path == Config.StringTable.Text114())
				new GetStatusHandler(e, m_client);
			else if (path == Config.StringTable.Text115())
				new ServerInfoHandler(e, m_client);
			else if (path == Config.StringTable.Text124())
				new IntQueryHandler(e, m_client);
			else if (path == Config.StringTable.Text100())
				new ExportHandler(e, m_client);
			else if (path == Config.StringTable.Text126())
				new GetResultByIdHandler(e, m_client);
			else if (path == Config.StringTable.Text125())
				new SendEmailHandler(e, m_client, m_emailOption);
			else if (path == Config.StringTable.Text120())
				new SetApplicationSettingHandler(e, m_client);
			else if (path == Config.StringTable.Text127())
				new SetTemporaryAccessHandler(e, m_client);
			else if (path == Config.StringTable.Text109())
				new UpdateAccessLevelHandler(e, m_client);
			else if (path == Config.StringTable.Text105())
				new UpdateCardHandler(e, m_client);
			else if (path == Config.StringTable.Text116())
				new UpdateDepartmentHandler(e, m_client);
			else if (path == Config.StringTable.Text98())
				new UpdateTimezoneHandler(e, m_client);
			else if (path == Config.StringTable.Text117())
				new UpdateUserRecordHandler(e, m_client);
			else if (path == Config.StringTable.Text128())
				new CheckUserHandler(e, m_client);
			else if (path == Config.StringTable.Text118())
				new ValidateOperatorHandler(e, m_client);
			else if (path == Config.StringTable.Text110())
				new QueryDbHandler(e, m_client, false);
			else if (path == Config.StringTable.Text122())
				new QueryDbHandler(e, m_client, true);
			else if (path == Config.StringTable.Text129())
				new GetUsersHandler(e, m_client);
			else
				throw new HttpStatusException(HttpStatusCode.NotFound, Config.StringTable.Text92());
		}

		/// <summary>
		/// Returns the stored password for a known user name, or null for any other name.
		/// </summary>
		private NetworkCredential FindCredentials(IIdentity identity)
		{
			Logger.DebugFormat(Config.StringTable.Text131(), identity.Name);
			if (m_credentials.ContainsKey(identity.Name))
			{
				string password = m_credentials[identity.Name];
				return new NetworkCredential(identity.Name, password, m_realm);
			}
			return null;
		}
	}
}
