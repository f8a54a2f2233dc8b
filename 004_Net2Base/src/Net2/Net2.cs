/*
 * Wraps one OemProxyClient connection to an access-control server and offers door, relay, IO
 * board, user, card, access level, timezone, event, department and settings operations on top of
 * it. TryConnect or Configure must run first: Configure builds the proxy, checks reachability and
 * credentials, caches the operator level, server version code and advanced-permission flag, and
 * routes the proxy's reconnect, disconnect and pushed-event notifications back into this object.
 * Most public methods then call EnsureConnected and lock syncRoot before calling proxyClient,
 * either directly or through QueryDb with a query text taken from StringTable. IsConnected is
 * switched by the proxy's disconnect and reconnect notifications, which also fire the registered
 * callbacks. StartPolling can add a background thread that queries chosen event types and raises
 * AcuEvent for them, while OnAcuEvent drops pushed events of those types; Dispose stops that
 * thread before releasing the proxy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using App.Admin;
using App.Strings;
using CertificateTools;
using Net2WebAPI;
using a;

namespace AcuClient
{
	/// <summary>
	/// One instance owns at most one proxyClient at a time: Configure replaces it and Dispose
	/// releases it. All proxy calls are serialised through syncRoot.
	/// </summary>
	public class AcuManager : IDataSession, IDisposable {

		/// <summary>
		/// TruncatePassword cuts passwords to this many characters in Configure, ValidateOperator
		/// and IsCurrentOperator. A longer password is therefore stored, sent and compared as its
		/// first 19 characters.
		/// </summary>
		public static readonly int MaxPasswordLength = 19;
		public static readonly int ShortMaxLength = 8;

		#region Settings source
		/// <summary>
		/// Static, so every AcuManager in the process shares it. When set before TryConnect, it
		/// replaces the stored configuration as the source of server, port, certificate flag and
		/// credentials.
		/// </summary>
		private static FileRecord connectionSettings = null;

		/// <summary>
		/// Write-only. Setting null makes TryConnect read from ConfigSourceBase again.
		/// </summary>
		public static FileRecord SetSettingsSource
		{
			set
			{
				AcuManager.connectionSettings = value;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Not cached. Each read goes through ReadLanguageCode, which fetches an application
		/// setting from the server, so it needs a live connection and can throw without one.
		/// </summary>
		public string CurrentLanguage
		{
			get
			{
				return this.ReadLanguageCode();
			}
		}

		public string ServerAddress
		{
			get
			{
				return this.serverAddress;
			}
		}

		public bool UseEncryption
		{
			get
			{
				return this.allowSelfSignedCert;
			}
		}

		public int Port
		{
			get
			{
				return this.port;
			}
		}

		/// <summary>
		/// Set at the end of a successful Configure, then switched by OnServerDisconnected and
		/// OnServerReconnected. EnsureConnected refuses calls while it is false, and the polling
		/// loop skips queries.
		/// </summary>
		public bool IsConnected
		{
			get
			{
				return this.connected;
			}
			private set
			{
				this.connected = value;
			}
		}

		public ApiClient GetWebApiClient
		{
			get
			{
				return this.proxyClient.WebApiClient;
			}
		}
		#endregion


		#region Events

		/// <summary>
		/// Multicast list of reconnect callbacks. It is changed only by the compare-and-swap loops
		/// below and invoked by RaiseReconnected.
		/// </summary>
		private CompletionCallback reconnectedCallbacks;

		/// <summary>
		/// Adds without a lock. It combines the callback with the list it read and publishes the
		/// result only if the field still holds that list. If another thread changed the field in
		/// between, CompareExchange returns the newer list and the loop retries with it. Adding the
		/// same callback twice puts it in the list twice.
		/// </summary>
		public void AddReconnectedListener(CompletionCallback callback)
		{
			CompletionCallback current = this.reconnectedCallbacks;
			CompletionCallback expected;
			do
			{
				expected = current;
				CompletionCallback combined = (CompletionCallback)Delegate.Combine(expected, callback);
				current = System.Threading.Interlocked.CompareExchange<CompletionCallback>(ref this.reconnectedCallbacks, combined, expected);
			}
			while (current != expected);
		}

		/// <summary>
		/// Same retry loop with Delegate.Remove, which drops the last matching occurrence. Removing
		/// a callback that is not in the list leaves it unchanged; removing the only one leaves
		/// null.
		/// </summary>
		public void RemoveReconnectedListener(CompletionCallback callback)
		{
			CompletionCallback current = this.reconnectedCallbacks;
			CompletionCallback expected;
			do
			{
				expected = current;
				CompletionCallback reduced = (CompletionCallback)Delegate.Remove(expected, callback);
				current = System.Threading.Interlocked.CompareExchange<CompletionCallback>(ref this.reconnectedCallbacks, reduced, expected);
			}
			while (current != expected);
		}
		/// <summary>
		/// Multicast list of ShutdownCallback delegates that RaiseDisconnected fires when the proxy
		/// reports the server lost.
		/// </summary>
		private ShutdownCallback disconnectedCallbacks;

		/// <summary>
		/// Lock-free add using the same compare-and-swap pattern as AddReconnectedListener.
		/// Callbacks added here run only on disconnect, not on reconnect.
		/// </summary>
		public void AddStateChangedListener(ShutdownCallback callback)
		{
			ShutdownCallback current = this.disconnectedCallbacks;
			ShutdownCallback expected;
			do
			{
				expected = current;
				ShutdownCallback combined = (ShutdownCallback)Delegate.Combine(expected, callback);
				current = System.Threading.Interlocked.CompareExchange<ShutdownCallback>(ref this.disconnectedCallbacks, combined, expected);
			}
			while (current != expected);
		}

		/// <summary>
		/// Lock-free removal, retried until no other thread has changed the list between the read
		/// and the swap.
		/// </summary>
		public void RemoveStateChangedListener(ShutdownCallback callback)
		{
			ShutdownCallback current = this.disconnectedCallbacks;
			ShutdownCallback expected;
			do
			{
				expected = current;
				ShutdownCallback reduced = (ShutdownCallback)Delegate.Remove(expected, callback);
				current = System.Threading.Interlocked.CompareExchange<ShutdownCallback>(ref this.disconnectedCallbacks, reduced, expected);
			}
			while (current != expected);
		}

		#endregion

		#region Constants

		/// <summary>
		/// One log4net logger shared by all instances; its name is taken from the string table.
		/// </summary>
		public static readonly log4net.ILog log = log4net.LogManager.GetLogger(StringTable.lC());

		/// <summary>
		/// Operator permission level that Configure caches. -1 means no level is known: before the
		/// first Configure and while a Configure call is still running.
		/// </summary>
		private int operatorLevel = -1;

		/// <summary>
		/// Set by StartPolling and cleared by Dispose. A non-null value means polling is active,
		/// which StartPolling and OnAcuEvent both test.
		/// </summary>
		private Thread pollingThread = null;

		/// <summary>
		/// Event type ids the polling thread queries. OnAcuEvent drops pushed events of these
		/// types, so each such event reaches AcuEvent only from the polling thread.
		/// </summary>
		private short[] polledEventTypes;
		/// <summary>
		/// Volatile so that the polling loop, which runs on its own thread, sees the true written
		/// by Dispose on its next check.
		/// </summary>
		private volatile bool stopPolling = false;

		/// <summary>
		/// Returns the operator level cached by Configure, not a count. It stays -1 until Configure
		/// has fetched a level.
		/// </summary>
		public int GetCount()
		{
			return this.operatorLevel;
		}

		/// <summary>
		/// Carries the three inputs StartPolling hands to PollEvents through the single object
		/// argument of ParameterizedThreadStart.
		/// </summary>
		private class PollingArguments
		{
			public short[] EventTypeIds { get; set; }

			public int[] DeviceIds { get; set; }

			public int PollIntervalMs { get; set; }
		}

		public static int UndefinedId = -9999;

		public static readonly int AdvancedAccessLevelBase = 100000000;
		/// <summary>
		/// Access level ids at or above this value take the advanced path. The UpdateUserRecord
		/// overloads route them to UpdateAdvancedUserRecord, where BuildAccessLevels and
		/// BuildReaderAreas copy the user's current advanced sets instead of using the id itself.
		/// </summary>
		public static readonly int AdvancedAccessLevelThreshold = 99999994;

		/// <summary>
		/// Fifteen entries indexed like the custom data arrays. Slot 0 holds the GetString56 text,
		/// and slots 1 to 14 are the same keys GetUserFieldItems gives its custom field items, so
		/// index n here matches custom field n.
		/// </summary>
		private static readonly string[] customFieldNames = {
				StringTable.GetString56(),
				StringTable.CachedText946(),
				StringTable.CachedText948(),
				StringTable.CachedText950(),
				StringTable.CachedText952(),
				StringTable.CachedText954(),
				StringTable.CachedText956(),
				StringTable.CachedText958(),
				StringTable.CachedText960(),
				StringTable.CachedText962(),
				StringTable.CachedText964(),
				StringTable.CachedText966(),
				StringTable.CachedText968(),
				StringTable.CachedText970(),
				StringTable.CachedText972()
			};
		#endregion

		#region Door status flags

		/// <summary>
		/// Door type ids that GetDoorTypeOptions uses as ComboItem values. Each language branch
		/// pairs them with its own labels.
		/// </summary>
		public const int IndexZero = 0;
		public const int IndexTen = 10;
		public const int IndexTwenty = 20;
		public const int IndexThirty = 30;
		public const int IndexForty = 40;
		public const int IndexFortyFive = 45;
		public const int IndexFortySeven = 47;
		#endregion Door status flags

		#region Door Mode Constants

		public const int DoorModeZero = 0;
		public const int DoorModeOne = 1;
		public const int DoorModeTwo = 2;

		#endregion  Door Mode Constants

		#region Reader type constants

		/// <summary>
		/// Reader type values that GetReaderIdsByType filters on for GetClockInReaderIds and
		/// GetClockOutReaderIds.
		/// </summary>
		private const int ClockInReaderType = 10;
		private const int ClockOutReaderType = 11;

		#endregion Reader type constants

		#region Instance Variables

		/// <summary>
		/// Null until Configure creates it, and null again after Dispose. Server access through
		/// this class goes through it while syncRoot is held.
		/// </summary>
		protected Net2Base.Net2Proxy.OemProxyClient proxyClient = null;
		private string serverAddress;

		/// <summary>
		/// Passed to the OemProxyClient constructor as its third argument and returned by
		/// UseEncryption.
		/// </summary>
		private bool allowSelfSignedCert;
		private int port;
		/// <summary>
		/// The stored password is already truncated, so IsCurrentOperator can compare it directly
		/// with a truncated input.
		/// </summary>
		private string username;
		private string password;
		private bool advancedPermissions;
		/// <summary>
		/// Major*100+minor from ParseServerVersionCode, set by InitializeServerInfo. PurgeUser
		/// compares it with 503.
		/// </summary>
		private int serverVersionCode;

		private int databaseVersionCode = 0;
		private bool connected;

		#endregion

		#region Door type options

		/// <summary>
		/// Builds a new list on each read, with the same seven door type ids in the same order.
		/// Only the labels change with the language, which costs a server round trip through
		/// ReadLanguageCode. Any language other than the three tested uses the last branch.
		/// </summary>
		public List<ComboItem> GetDoorTypeOptions
		{
			get
			{
				List<ComboItem> options = new List<ComboItem>();
				string language = this.ReadLanguageCode();
				// Compared with ==, so the language code must equal the table text exactly,
				// including case.
				if (language == StringTable.fQ())
				{
					options.Add(new ComboItem(IndexZero, StringTable.CachedText809()));
					options.Add(new ComboItem(IndexTen, StringTable.CachedText810()));
					options.Add(new ComboItem(IndexTwenty, StringTable.CachedText811()));
					options.Add(new ComboItem(IndexThirty, StringTable.CachedText812()));
					options.Add(new ComboItem(IndexForty, StringTable.CachedText813()));
					options.Add(new ComboItem(IndexFortyFive, StringTable.CachedText814()));
					options.Add(new ComboItem(IndexFortySeven, StringTable.CachedText815()));
				}
				else if (language == StringTable.fP())
				{
					options.Add(new ComboItem(IndexZero, StringTable.CachedText816()));
					options.Add(new ComboItem(IndexTen, StringTable.CachedText817()));
					options.Add(new ComboItem(IndexTwenty, StringTable.CachedText818()));
					options.Add(new ComboItem(IndexThirty, StringTable.CachedText819()));
					options.Add(new ComboItem(IndexForty, StringTable.CachedText820()));
					options.Add(new ComboItem(IndexFortyFive, StringTable.CachedText821()));
					options.Add(new ComboItem(IndexFortySeven, StringTable.CachedText822()));
				}
				else if (language == StringTable.fm())
				{
					options.Add(new ComboItem(IndexZero, StringTable.CachedText823()));
					options.Add(new ComboItem(IndexTen, StringTable.CachedText824()));
					options.Add(new ComboItem(IndexTwenty, StringTable.CachedText825()));
					options.Add(new ComboItem(IndexThirty, StringTable.CachedText826()));
					options.Add(new ComboItem(IndexForty, StringTable.CachedText827()));
					options.Add(new ComboItem(IndexFortyFive, StringTable.CachedText828()));
					options.Add(new ComboItem(IndexFortySeven, StringTable.CachedText829()));
				}
				else
				{
					options.Add(new ComboItem(IndexZero, StringTable.CachedText830()));
					options.Add(new ComboItem(IndexTen, StringTable.CachedText824()));
					options.Add(new ComboItem(IndexTwenty, StringTable.CachedText831()));
					options.Add(new ComboItem(IndexThirty, StringTable.CachedText832()));
					options.Add(new ComboItem(IndexForty, StringTable.CachedText833()));
					options.Add(new ComboItem(IndexFortyFive, StringTable.CachedText834()));
					options.Add(new ComboItem(IndexFortySeven, StringTable.CachedText835()));
				}
				return options;
			}
		}

		#endregion

		#region Areas and dates

		/// <summary>
		/// Reports whether areas are in use from the ProxyHasAreas query. It returns false when the
		/// first table has no rows, or has exactly one row whose column 1 is the boolean true, and
		/// true otherwise. Any exception is swallowed and gives false, including an empty Tables
		/// collection, which fails at Tables[0].
		/// </summary>
		public bool HasActiveAreas
		{
			get
			{
				try
				{
					string query = StringTable.CachedText836();
					DataSet areas = this.QueryDb<Net2Base.Net2Proxy.ProxyHasAreas>(query);
					if (areas.Tables[0] != null)
					{
						// Example: one row with column 1 = true gives false. One row with column 1
						// = false, or two rows of any content, gives true.
						if (areas.Tables[0].Rows.Count == 0
							|| (areas.Tables[0].Rows.Count == 1
								&& areas.Tables[0].Rows[0].ItemArray[1] is bool
								&& (bool)areas.Tables[0].Rows[0].ItemArray[1]))
						{
							return false;
						}
						return true;
					}
				}
				catch (Exception)
				{
				}
				return false;
			}
		}

		/// <summary>
		/// Parses a fixed string-table value with a fixed format on every read. If parsing fails,
		/// TryParseExact leaves date at default(DateTime), and that value is returned. UpdateUser
		/// uses this as the fallback activation date.
		/// </summary>
		public static DateTime GetFirstDate
		{
			get
			{
				DateTime date;
				DateTime.TryParseExact(StringTable.CachedText837(), StringTable.GetString174(), CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
				return date;
			}
		}

		/// <summary>
		/// Same parsing as GetFirstDate from a different source text. It also returns
		/// default(DateTime) when the text does not match the format.
		/// </summary>
		public static DateTime GetSecondDate
		{
			get
			{
				DateTime date;
				DateTime.TryParseExact(StringTable.CachedText838(), StringTable.GetString174(), CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
				return date;
			}
		}

		/// <summary>
		/// Returns a fresh dictionary of eleven card types on every read, so callers may change it
		/// freely. GetCardTypeTable uses it when GetLanguage reports On.
		/// </summary>
		public static Dictionary<Net2Base.DAO.CardType, string> GetCardTypeNames
		{
			get
			{
				return new Dictionary<Net2Base.DAO.CardType, string>
				{
					{ Net2Base.DAO.CardType.Unspecified, StringTable.CachedText839() },
					{ Net2Base.DAO.CardType.ProximityCard, StringTable.CachedText840() },
					{ Net2Base.DAO.CardType.ProximityISOCard, StringTable.CachedText841() },
					{ Net2Base.DAO.CardType.ProximityISONoMagCard, StringTable.CachedText842() },
					{ Net2Base.DAO.CardType.Keyfob, StringTable.CachedText843() },
					{ Net2Base.DAO.CardType.HandsfreeToken, StringTable.CachedText844() },
					{ Net2Base.DAO.CardType.HandsfreeKeyCard, StringTable.CachedText845() },
					{ Net2Base.DAO.CardType.WatchProx, StringTable.CachedText846() },
					{ Net2Base.DAO.CardType.LicensePlate, StringTable.CachedText847() },
					{ Net2Base.DAO.CardType.FingerprintCard, StringTable.CachedText848() },
					{ Net2Base.DAO.CardType.TelephoneNumber, StringTable.CachedText849() }
				};
			}
		}

		/// <summary>
		/// Has the same eleven keys as GetCardTypeNames and is used by GetCardTypeTable when
		/// GetLanguage reports Off. WatchProx has the same text in both maps.
		/// </summary>
		public static Dictionary<Net2Base.DAO.CardType, string> GetCardTypeDescriptions
		{
			get
			{
				return new Dictionary<Net2Base.DAO.CardType, string>
				{
					{ Net2Base.DAO.CardType.Unspecified, StringTable.CachedText850() },
					{ Net2Base.DAO.CardType.ProximityCard, StringTable.CachedText851() },
					{ Net2Base.DAO.CardType.ProximityISOCard, StringTable.CachedText852() },
					{ Net2Base.DAO.CardType.ProximityISONoMagCard, StringTable.CachedText853() },
					{ Net2Base.DAO.CardType.Keyfob, StringTable.CachedText854() },
					{ Net2Base.DAO.CardType.HandsfreeToken, StringTable.CachedText855() },
					{ Net2Base.DAO.CardType.HandsfreeKeyCard, StringTable.CachedText856() },
					{ Net2Base.DAO.CardType.WatchProx, StringTable.CachedText846() },
					{ Net2Base.DAO.CardType.LicensePlate, StringTable.CachedText857() },
					{ Net2Base.DAO.CardType.FingerprintCard, StringTable.CachedText858() },
					{ Net2Base.DAO.CardType.TelephoneNumber, StringTable.CachedText859() }
				};
			}
		}

		#endregion

		#region Constructors/Destructor

		/// <summary>
		/// Creates an unconnected instance. TryConnect or Configure must run before any server
		/// call, or EnsureConnected throws.
		/// </summary>
		public AcuManager()
		{
			this.proxyClient = null;
		}

		/// <summary>
		/// Lock for every proxyClient call. C# lock is re-entrant on the same thread, so a method
		/// already holding it can call QueryDb, GetLastError or BuildErrorMessage, which lock it
		/// again, without deadlocking.
		/// </summary>
		protected object syncRoot = new object();

		/// <summary>
		/// Initialise with preset connection data if set, otherwise with the stored settings
		/// </summary>
		/// <returns>Successfully initialised from saved settings</returns>
		public bool TryConnect()
		{
			// Replaces the lock object before connecting; methods called after this point lock the
			// new object.
			this.syncRoot = new object();
			String n2_server_id;
			bool n2_allow_self_signed = true;
			int n2_port;
			string n2_username;
			string n2_password;

			// Static settings set through SetSettingsSource take priority over the stored
			// configuration. The FileRecord members carry the values: Name is the server, IsActive
			// the self-signed flag, Priority the port, Path the username and Owner the password.
			if (connectionSettings != null)
			{
				// Set connection details externally & not via database
				n2_server_id = connectionSettings.Name;
				n2_allow_self_signed = connectionSettings.IsActive;
				n2_port = connectionSettings.Priority;
				n2_username = connectionSettings.Path;
				n2_password = connectionSettings.Owner;
			}
			else
			{
				// Otherwise the five values come from a new ConfigSourceBase and fill the same
				// variables as the branch above.
				ConfigSourceBase bs = new ConfigSourceBase();
				n2_server_id = bs.M();
				n2_allow_self_signed = bs.m();
				n2_port = bs.N();
				n2_username = bs.O();
				n2_password = bs.o();

			}
			// Any failure in Configure makes this return false instead of throwing: an unreachable
			// server, refused credentials, the version check or an unusable version string. Only
			// the exception message is logged, and Dispose releases the partly built connection.
			try
			{
				this.Configure(n2_username, n2_password, n2_server_id, n2_port, n2_allow_self_signed);
				return true;

			}
			catch (Exception ex)
			{
				log.Error(ex.Message);
				this.Dispose();
				return false;
			}
		}


		/// <summary>
		/// Test (only) connection to server
		/// </summary>
		/// <param name="n2_server_id">String containing name of server PC, or IP address, to connect to</param>
		/// <param name="n2_port">Integer containing Port number to connect to</param>
		/// <param name="n2_allow_self_signed">Boolean indicating whether a self-signed server certificate is accepted</param>
		/// <returns>boolean true if connection succeeded</returns>
		public bool Connect(string n2_server_id, int n2_port, bool n2_allow_self_signed)
		{
			// Builds a throwaway client for the given endpoint, runs only TestConnection, and
			// disposes the client. No credentials are sent, and proxyClient, the stored fields and
			// IsConnected are left untouched. It still takes syncRoot, so it waits behind any call
			// in progress.
			bool result = false;
			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.OemProxyClient client = new Net2Base.Net2Proxy.OemProxyClient(
					n2_server_id,
					n2_port,
					n2_allow_self_signed
					);

				result = client.TestConnection();
				client.Dispose();
			}
			return result;
		}

		/// <summary>
		/// Open connection to specified server using defined credentials
		/// </summary>
		/// <param name="n2_username">String containing valid operator username</param>
		/// <param name="n2_password">String containing valid operator password</param>
		/// <param name="n2_server_id">String containing name of server PC, or IP address, to connect to</param>
		/// <param name="n2_port">Integer containing Port number to connect to</param>
		/// <param name="n2_allow_self_signed">Boolean indicating whether a self-signed server certificate is accepted</param>
		public void Configure(String n2_username, String n2_password, String n2_server_id, int n2_port, bool n2_allow_self_signed)
		{

			// Truncation comes first, so the stored, logged and authenticated password are all the
			// same value of at most 19 characters.
			n2_password = TruncatePassword(n2_password);

			//Store important info which needs to be compared/restored
			this.serverAddress = n2_server_id;
			// These fields are written before any check, so ServerAddress, Port and the stored
			// credentials hold the new values even when the connection checks below fail.
			this.allowSelfSignedCert = n2_allow_self_signed;
			this.port = n2_port;
			username = n2_username;
			password = n2_password;

			// Logs the server, port, username, the password as passed through LogMasker.A, and one
			// of two texts chosen by the self-signed flag.
			log.InfoFormat(StringTable.CachedText860(), n2_server_id, n2_port, n2_username, LogMasker.A(n2_password, true), n2_allow_self_signed ? StringTable.CachedText862() : StringTable.CachedText861());

			// Invalidate current level
			operatorLevel = -1;

			// Stops any polling thread and disposes the previous proxy before building a new one,
			// so re-configuring never leaves two clients open. Polling must be restarted with
			// StartPolling afterwards.
			Dispose();

			lock (this.syncRoot)
			{
				// The new client is stored before it is checked. If a check throws, it stays in
				// proxyClient until TryConnect's Dispose or the next Configure releases it.
				this.proxyClient = new Net2Base.Net2Proxy.OemProxyClient(this.serverAddress, this.port, this.allowSelfSignedCert);

				//Test connection/username/password
				if (!this.proxyClient.TestConnection())
				{
					// GetLastError locks syncRoot again, which works because this thread already
					// holds it.
					throw new ConfigurationException(string.Format(StringTable.CachedText863(), n2_server_id, n2_port, this.GetLastError));
				}

				//Check account username & password
				if (this.proxyClient.AuthenticateUser(n2_username, n2_password) == null)
				{
					// A null result from AuthenticateUser means the username and password were
					// refused. The message includes the username but not the password.
					throw new ConfigurationException(string.Format(StringTable.CachedText864(), n2_username, this.GetLastError));
				}
				log.Info(StringTable.CachedText865());

				this.proxyClient.CheckMinimalViableNet2Version();

				// Cache operator permission level
				this.operatorLevel = this.proxyClient.GetOperatorLevel(n2_username);

				//Add auto reconnect when server dies...
				this.proxyClient.Net2ServerReconnected += new EventHandler(this.OnServerReconnected);
				// These two handlers are attached only to the new client. They drive IsConnected
				// and the registered callbacks through OnServerReconnected and
				// OnServerDisconnected.
				this.proxyClient.Net2ServerDisconnected += new EventHandler(this.OnServerDisconnected);
			}

			//Assume proxy server is connected.
			this.IsConnected = true;

			// Attached after IsConnected is set and outside the lock. Events the proxy pushes then
			// pass through OnAcuEvent to AcuEvent subscribers.
			this.proxyClient.AcuEvent += new Net2Base.Net2Proxy.AcuEventHandler(this.OnAcuEvent);

			// Get API version in case there is a special case needed for this installation
			this.InitializeServerInfo();

			// Reconnect callbacks fire after every successful Configure, including the first, not
			// only when the server comes back.
			this.RaiseReconnected();
		}

		/// <summary>
		/// Reads the proxy's version-check result under the lock. proxyClient is used directly, so
		/// this needs a configured proxy.
		/// </summary>
		public bool IsReady
		{
			get
			{
				lock (this.syncRoot)
				{
					return this.proxyClient.IsMinimalViableNet2Version;
				}
			}
		}
		/// <summary>
		/// Cuts the password to MaxPasswordLength characters; null and empty pass through
		/// unchanged. Example: a 25-character password keeps its first 19 characters, and a
		/// 10-character one is returned as it is.
		/// </summary>
		private string TruncatePassword(string n2_password)
		{
			if (string.IsNullOrEmpty(n2_password))
			{
				return n2_password;
			}
			return n2_password.Substring(0, Math.Min(MaxPasswordLength, n2_password.Length));
		}

		/// <summary>
		/// Returns the permission map when the proxy accepts the credentials and null when it
		/// refuses them. Any exception, including a missing connection, is logged as a warning and
		/// also gives null, so callers cannot tell a refusal from a failure.
		/// </summary>
		public Dictionary<string, int> ValidateOperator(string n2_username, string n2_password)
		{
			try
			{
				EnsureConnected();

				// Truncated the same way as in Configure, so an operator who connected with a long
				// password validates with the same input.
				n2_password = TruncatePassword(n2_password);

				lock (this.syncRoot)
				{
					Dictionary<string, int> permissions;
					//Check account username & password
					if (this.proxyClient.ValidateOperator(n2_username, n2_password, out permissions))
					{
						return permissions;
					}

					return null;
				}
			}
			catch (Exception ex)
			{
				log.WarnFormat(StringTable.CachedText866(), n2_username, ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Asks the server on every call instead of using the level Configure cached;
		/// GetOperatorLevelById does the same with a numeric id.
		/// </summary>
		public int GetOperatorLevelByName(string n2_username)
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.GetOperatorLevel(n2_username);
			}
		}

		public int GetOperatorLevelById(int n2_operator_id)
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.GetOperatorLevel(n2_operator_id);
			}
		}
		#endregion

		#region advanced_permissions
		/// <summary>
		/// Copies the proxy's advanced-permission flag into advancedPermissions, which AddNewUser
		/// and GetUserIndividualAreas read later. InitializeServerInfo turns a failure here into
		/// false.
		/// </summary>
		private void LoadAdvancedPermissions()
		{
			lock (this.syncRoot)
			{
				this.advancedPermissions = this.proxyClient.AdvancedPermissionsEnabled;
			}
		}
		#endregion

		#region version numbers
		/// <summary>
		/// Called by Configure after connecting. It reads the version string and turns it into
		/// serverVersionCode, which throws ConfigurationException for an unusable version and so
		/// aborts Configure. It then logs the version and loads the advanced-permission flag. Only
		/// the flag load is guarded: a failure there is logged and leaves advanced permissions off.
		/// </summary>
		public void InitializeServerInfo()
		{
			string n2_current_version = this.GetName();
			this.serverVersionCode = this.ParseServerVersionCode();
			log.InfoFormat(StringTable.CachedText867(), n2_current_version);
			try
			{
				this.LoadAdvancedPermissions();
			}
			catch (Exception)
			{
				log.Warn(StringTable.CachedText868());
				this.advancedPermissions = false;
			}
		}
		#endregion

		#region Miscellaneous

		/// <summary>
		/// Check if the marker file exists on the system drive
		/// </summary>
		/// <returns>True if found</returns>
		public static bool HasLicenseFile
		{
			// Joins the root of the drive that holds Environment.SystemDirectory with a fixed file
			// name and tests whether that file exists. No connection is needed.
			get
			{
				return File.Exists(Path.GetPathRoot(Environment.SystemDirectory) + StringTable.CachedText869());
			}
		}

		/// <summary>
		/// Runs a fixed camera query through QueryDb. A null result, or one without tables, becomes
		/// a ConfigurationException instead of a null return.
		/// </summary>
		public DataSet GetCameraUrls()
		{
			DataSet result = this.QueryDb<Net2Base.Net2Proxy.ProxyGetCameraUrls>(StringTable.CachedText870());

			if (result == null || result.Tables.Count <= 0)
			{
				throw new ConfigurationException(StringTable.CachedText871());
			}

			return result;
		}
		
		/// <summary>
		/// The image size text goes into the query through ClauseBuilder.QuoteText. As in
		/// GetCameraUrls, a result without tables throws.
		/// </summary>
		public DataSet GetImageData(string image_size)
		{ 
			DataSet result = this.QueryDb<Net2Base.Net2Proxy.ProxyGetImageData>(
				string.Format(StringTable.CachedText872(), ClauseBuilder.QuoteText(image_size))
			);

			if (result == null || result.Tables.Count <= 0)
			{
				throw new ConfigurationException(StringTable.CachedText873());
			}

			return result;
		}

		/// <summary>
		/// Never throws: any failure of ResetUserApb, including a missing connection, is only
		/// logged with the exception.
		/// </summary>
		public void ResetUserApbSafe(int n2_operator_id)
		{
			try
			{
				this.ResetUserApb(n2_operator_id);
			}
			catch (Exception ex)
			{
				log.ErrorFormat(StringTable.CachedText874(), ex);
			}
		}

		private void ResetUserApb(int n2_operator_id)
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				this.proxyClient.ResetUserAPB(n2_operator_id);
			}
		}
		#endregion

		#region Nano

		/// <summary>
		/// Returns the first column of the first row as an int, or 0 when that cell cannot be read.
		/// It throws with the proxy's last error appended when RowValueReader.HasRows rejects the
		/// result. QueryDb runs while syncRoot is already held, which the re-entrant lock allows.
		/// </summary>
		public int GetNumNanoDevices()
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				string get_devices_query = StringTable.CachedText875();
				DataSet ds = this.QueryDb<Net2Base.Net2Proxy.ProxyGetNumNanoDevices>(get_devices_query);
				if (!RowValueReader.HasRows(ds, false))
				{
					throw new ConfigurationException(StringTable.CachedText876() + this.GetLastError);
				}
				return RowValueReader.GetInt(ds.Tables[0].Rows[0], 0, 0);
			}
		}
		#endregion

		#region Operators - logon
		/// <summary>
		/// Used internally by package
		/// </summary>
		protected void EnsureConnected()
		{
			// Called at the start of most server-facing methods. The IsConnected test comes first,
			// so after the server drops, callers get that error even though the proxy still
			// exists. After Dispose, including the one TryConnect runs on failure, proxyClient is
			// null and the second error applies.
			if (!this.IsConnected)
			{
				throw new ConfigurationException(StringTable.CachedText877());
			}

			if (this.proxyClient == null)
			{
				throw new ConfigurationException(StringTable.CachedText878());
			}
		}
		#endregion

		#region users & operators

		/// <summary>
		/// Flattens the proxy's operator list into an id-to-name map and drops every entry with a
		/// negative id.
		/// </summary>
		public Dictionary<int, String> GetOperators()
		{
			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.IOperators ops = this.proxyClient.GetListOfOperators();
				Dictionary<int, String> result = new Dictionary<int, String>();
				foreach (KeyValuePair<int, string> pair in ops.UsersDictionary())
				{
					if (pair.Key >= 0)
					{
						result.Add(pair.Key, pair.Value);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Builds an id-to-name map from the system-engineers query. Column 0 is the id, -1 when
		/// unreadable, and column 1 the name, the GetString56 text when unreadable. Dictionary.Add
		/// throws if two rows share an id, so the query must return unique ids.
		/// </summary>
		public Dictionary<int, string> GetNameMap()
		{
			lock (this.syncRoot)
			{
				Dictionary<int, string> result = new Dictionary<int, string>();

				string system_engineers_by_id_query = StringTable.CachedText879();
				DataSet dss = this.QueryDb<Net2Base.Net2Proxy.ProxyGetSystemEngineers>(system_engineers_by_id_query);
				if (!RowValueReader.HasRows(dss, true))
				{
					throw new ConfigurationException(StringTable.CachedText880() + this.GetLastError);
				}

				foreach (DataRow dr in dss.Tables[0].Rows)
				{
					int userid = RowValueReader.GetInt(dr, 0, -1);
					string full_name = RowValueReader.GetString(dr, 1, StringTable.GetString56());
					result.Add(userid, full_name);
				}

				return result;
			}
		}

		/// <summary>
		/// Computed on each read by BuildErrorMessage. Exception messages across the class append
		/// it to report the proxy's last failure.
		/// </summary>
		public String GetLastError
		{
			get
			{
				return this.BuildErrorMessage();
			}
		}

		/// <summary>
		/// Starts from the proxy's last error message, or a fixed text when there is no proxy.
		/// While disconnected, one specific message is replaced by another text and any other
		/// message gets a prefix, so errors raised while disconnected are always marked as such.
		/// </summary>
		public string BuildErrorMessage()
		{
			lock (this.syncRoot)
			{
				string message = null;
				if (this.proxyClient != null)
				{
					message = this.proxyClient.LastErrorMessage;
				}
				else
				{
					message = StringTable.CachedText881();
				}
				if (!this.IsConnected)
				{
					if (string.Equals(StringTable.CachedText882(), message))
					{
						message = StringTable.CachedText883();
					}
					else
					{
						message = StringTable.CachedText884() + message;
					}
				}
				return message;
			}
		}
		#endregion

		#region Dispose

		/// <summary>
		/// Stops polling before touching the proxy. The flag ends the loop at its next check and
		/// Join waits for the thread to finish. Because of Join, Dispose must not run on the
		/// polling thread itself, for example from an AcuEvent handler that thread raised.
		/// IsConnected is left as it was; EnsureConnected still refuses calls afterwards because
		/// proxyClient is null. Calling Dispose again finds nothing to release.
		/// </summary>
		public void Dispose()
		{
			if (this.pollingThread != null)
			{
				this.stopPolling = true;
				this.pollingThread.Join();
				this.pollingThread = null;
			}

			lock (this.syncRoot)
			{
				if (this.proxyClient != null)
				{
					this.proxyClient.Dispose();
					this.proxyClient = null;
				}
			}
		}

		#endregion Dispose

		#region API properties
		/// <summary>
		/// Returns the live client without locking or EnsureConnected. It can be null before
		/// Configure or after Dispose, and calls made through it do not take syncRoot.
		/// </summary>
		public Net2Base.Net2Proxy.OemProxyClient GetProxyClient()
		{
			return this.proxyClient;
		}
		/// <summary>
		/// Runs a language-identifying query and returns On only when the first cell of the first
		/// row equals a specific string-table text. No rows, no tables or a null set give Off.
		/// GetCardTypeTable uses it to choose between card type names and descriptions.
		/// </summary>
		protected ToggleMode GetLanguage()
		{
			this.EnsureConnected();
			string translateLanguageIdentifierQuery = StringTable.CachedText885();
			DataSet dsIdentifiedLanguage = this.QueryDb<Net2Base.Net2Proxy.ProxyGetLang>(translateLanguageIdentifierQuery);
			if (dsIdentifiedLanguage != null
				&& dsIdentifiedLanguage.Tables.Count > 0
				&& dsIdentifiedLanguage.Tables[0].Rows.Count > 0
				&& (string)dsIdentifiedLanguage.Tables[0].Rows[0][0] == StringTable.CachedText886())
			{
				return ToggleMode.On;
			}
			else
			{
				return ToggleMode.Off;
			}
		}
		/// <summary>
		/// Central query path: checks the connection, then runs the query on the proxy under
		/// syncRoot with T passed through. The DataSet comes back as the proxy returns it and can
		/// be null, which most callers check before use.
		/// </summary>
		public DataSet QueryDb<T>(string query)
		{
			EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.QueryDb<T>(query);
			}
		}
		/// <summary>
		/// Asks the proxy on every call rather than caching the answer.
		/// </summary>
		public bool IsPro()
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.IsPro;
			}
		}

		#region Advanced permissions
		/// <summary>
		/// Do the integrations have advanced permissions (includes using the extra API method)
		/// </summary>
		public bool AdvancedPermissionsEnabled()
		{
			return this.advancedPermissions;
		}

		#endregion

		public bool IsProxyCreated()
		{
			return this.proxyClient != null;
		}

		#region Server language settings
		/// <summary>
		/// Keeps the part of the proxy's ServerLanguage before the first '-', so a value like
		/// "ab-CD" is tested as "ab". That part is returned only if it is one of the four supported
		/// codes; otherwise fn() is returned.
		/// </summary>
		private string GetServerLanguage()
		{
			string[] supportedLanguages = { StringTable.fn(), StringTable.fm(), StringTable.fQ(), StringTable.fP() };
			string currentLanguage = this.proxyClient.ServerLanguage.Split('-')[0];
			if (Array.IndexOf(supportedLanguages, currentLanguage) >= 0)
			{
				return currentLanguage;
			}
			else
			{
				return StringTable.fn();
			}
		}

		/// <summary>
		/// Reads the language setting and uses byte 3 as a selector. 0 defers to the server
		/// language, 2, 3 and 5 map to fm(), fQ() and fP(), and any other value, including 1 and 4,
		/// gives fn(). Example: bytes {x, x, x, 3} give fQ().
		/// </summary>
		public string ReadLanguageCode()
		{
			byte[] language = this.GetApplicationSetting(StringTable.CachedText887(), StringTable.gZ(), StringTable.CachedText888());
			if (language == null || language.Length < 4)
			{
				//Online system settings language not found - return language of server
				return this.GetServerLanguage();
			}

			switch (language[3])
			{
				case 0:
					return this.GetServerLanguage();
				case 2:
					return StringTable.fm();
				case 3:
					return StringTable.fQ();
				case 5:
					return StringTable.fP();
				default:
					return StringTable.fn();
			}
		}
		#endregion Server language settings

		#region Plugin version
		/// <summary>
		/// Reports the version of the assembly that defines the proxy client's type, not the
		/// version of this class. The fallback text is returned only when no assembly is found.
		/// </summary>
		public string GetClientVersion()
		{
			lock (this.syncRoot)
			{
				System.Reflection.Assembly getver = System.Reflection.Assembly.GetAssembly(this.proxyClient.GetType());
				if (getver != null)
				{
					return getver.GetName().Version.ToString();
				}
			}
			return StringTable.CachedText889();
		}

		#endregion

		#region Server version
		/// <summary>
		/// Raw version string from the proxy. GetIndexes and ParseServerVersionCode both split it
		/// on '.'.
		/// </summary>
		public String GetName()
		{
			return this.proxyClient.Net2ServerVersion;
		}

		/// <summary>
		/// Splits the version string on '.' and parses every part. Fewer than two parts throws
		/// ConfigurationException; a non-numeric part lets int.Parse's FormatException through
		/// unwrapped. Example: "6.2.8928" gives {6, 2, 8928}. IsLegacyVersion and
		/// AddLocalizedFieldItems read element 2, so they need a three-part version.
		/// </summary>
		public int[] GetIndexes()
		{
			string current_version = this.GetName();
			string[] components = current_version.Split('.');
			int[] n2version = new int[components.Length];
			if (components.Length < 2)
			{
				throw new ConfigurationException(StringTable.CachedText890() + current_version);
			}

			for (int i = 0; i < components.Length; i++)
			{
				n2version[i] = int.Parse(components[i]);
			}

			return n2version;
		}

		/// <summary>
		/// Generate an arithmetic version value from the server version string
		/// This is intended for use in simple version comparisons
		/// </summary>
		/// <returns>
		/// n2version[0]*100+n2version[1]
		/// 6.0 -> 6*100   = 600
		/// 6.1 -> 6*100+1 = 601
		/// 6.10-> 6*100+10= 610
		/// </returns>
		private int ParseServerVersionCode()
		{
			// Only the first two parts count: "6.5.9717" gives 605, and "5.03.1" gives 503 because
			// parsing drops the leading zero, which is the value PurgeUser checks for. Parse
			// failures are rethrown as ConfigurationException, so Configure fails on an unusable
			// version string.
			string current_version = this.GetName();
			string[] components = current_version.Split('.');
			if (components.Length < 2)
			{
				throw new ConfigurationException(StringTable.CachedText891() + current_version);
			}
			try
			{
				return int.Parse(components[0]) * 100 + int.Parse(components[1]);
			}
			catch
			{
				throw new ConfigurationException(StringTable.CachedText892());
			}
		}

		public int ServerVersionCode()
		{
			return this.serverVersionCode;
		}

		public int DatabaseVersionCode()
		{
			return this.databaseVersionCode;
		}

		/// <summary>
		/// Reverses the code built by ParseServerVersionCode: 610 splits into major 6 and minor 10,
		/// and 503 into 5 and 3, before both go into the string-table format.
		/// </summary>
		public static string FormatVersionCode(int versionCode)
		{
			int major = versionCode / 100;
			int minor = versionCode - major * 100;
			return string.Format(StringTable.CachedText893(), major, minor);
		}

		public string ServerVersionText()
		{
			return FormatVersionCode(this.serverVersionCode);
		}

		public string DatabaseVersionText()
		{
			return FormatVersionCode(this.databaseVersionCode);
		}

		/// <summary>
		/// Create a single version number from a standard (Major, Minor, Build) version number
		/// </summary>
		/// <param name="version">Version object to convert</param>
		/// <returns>single number representing version number</returns>
		public static int ToVersionCode(Version version)
		{
			// Computes Major*100+Minor and drops Build and Revision, so 6.5.1 and 6.5.9717 both
			// give 605. A minor of 100 or more would overflow into the major part.
			return version.Major * 100 + version.Minor;
		}


		/// <summary>
		/// Evaluate whether the target version (Major, Minor, Build) is greater than or equal to the given version.
		/// Returns false if either array holds fewer than 3 entries.
		/// </summary>
		public bool Overlaps(int[] n2_version, int[] n2_target)
		{
			// Compares major, then minor, then build. Example: version {6,2,8928} with target
			// {6,2,9000} has equal majors and minors and 9000 >= 8928, so the result is true.
			// Target {6,1,9999} gives false, because minor 1 is below 2 and the build is then
			// never compared.
			if (n2_target.Length >= 3 && n2_version.Length >= 3)
			{
				if (
					n2_target[0] > n2_version[0] ||
					(n2_target[0] == n2_version[0] && n2_target[1] > n2_version[1]) ||
					(n2_target[0] == n2_version[0] && n2_target[1] == n2_version[1] && n2_target[2] >= n2_version[2])
					)
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#endregion

		#region IO Boards
		/// <summary>
		/// Calls the proxy's IO board view under the lock. A null answer becomes a
		/// ConfigurationException carrying the last error.
		/// </summary>
		public DataSet GetIoBoards()
		{
			EnsureConnected();

			lock (this.syncRoot)
			{
				DataSet result = this.proxyClient.ViewIoBoards();
				if (result == null)
				{
					throw new ConfigurationException(StringTable.CachedText894() + this.GetLastError + StringTable.GetString285());
				}

				return result;
			}
		}


		/// <summary>
		/// Appends one IoBoard per row to the caller's list without clearing it. Each board is
		/// filled from columns 1, 2 and 0, with a fallback text, the GetString56 text and 0 as
		/// defaults. When HasRows rejects the set, it logs an error and returns false, leaving the
		/// list as it was.
		/// </summary>
		public bool LoadIoBoards(List<IoBoard> boards)
		{
			DataSet ds = this.GetIoBoards();
			if (RowValueReader.HasRows(ds, true))
			{
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					IoBoard board = new IoBoard();
					board.a(RowValueReader.GetString(dr, 1, StringTable.CachedText895()));
					board.A(RowValueReader.GetString(dr, 2, StringTable.GetString56()));
					board.A(RowValueReader.GetInt(dr, 0, 0));
					boards.Add(board);
				}
				return true;
			}
			log.Error(StringTable.CachedText896());
			return false;
		}

		/// <summary>
		/// Returns null, not an empty list, when LoadIoBoards reports failure.
		/// </summary>
		public List<IoBoard> GetIoBoardList()
		{
			List<IoBoard> result = new List<IoBoard>();
			if (this.LoadIoBoards(result))
			{
				return result;
			}
			return null;
		}

		/// <summary>
		/// Loads each board in turn. A board without input rows is only logged by LoadInputStates,
		/// and the loop continues.
		/// </summary>
		public void LoadInputStates(List<IoBoard> boards)
		{
			foreach (IoBoard ioboard in boards)
			{
				this.LoadInputStates(ioboard);
			}
		}

		/// <summary>
		/// Ignores the bool each LoadOutputStates call returns, so a failing board shows up only in
		/// the log.
		/// </summary>
		public void LoadOutputStates(List<IoBoard> boards)
		{
			foreach (IoBoard ioboard in boards)
			{
				this.LoadOutputStates(ioboard);
			}
		}

		/// <summary>
		/// Queries input states keyed by the board's a() value. For each row it passes index,
		/// description, boolean state and raw state to the board, with -1, a fallback text, false
		/// and -1 as defaults. No rows produces only an error log: no exception and no return
		/// value.
		/// </summary>
		public void LoadInputStates(IoBoard board)
		{
			string ioBoardInputStatesQuery = string.Format(
				StringTable.CachedText897(),
				board.a()
			);
			DataSet ioBoardInputStates = this.QueryDb<Net2Base.Net2Proxy.ProxyAddIOBoardInputStates>(ioBoardInputStatesQuery);
			if (RowValueReader.HasRows(ioBoardInputStates, true))
			{
				foreach (DataRow inputStateRow in ioBoardInputStates.Tables[0].Rows)
				{
					int index = RowValueReader.GetInt(inputStateRow, 0, -1);
					string description = RowValueReader.GetString(inputStateRow, 1, StringTable.CachedText898());
					int rawState = RowValueReader.GetInt(inputStateRow, 2, -1);
					bool state = RowValueReader.GetBool(inputStateRow, 3, false);
					board.A(index, description, state, rawState);
				}
			}
			else
			{
				log.ErrorFormat(StringTable.CachedText899(), board.B(), board.A());
			}
		}

		/// <summary>
		/// Output counterpart of LoadInputStates, except that it returns whether rows were found so
		/// callers can react.
		/// </summary>
		public bool LoadOutputStates(IoBoard board)
		{
			string ioBoardOutputStatesQuery = string.Format(
				StringTable.CachedText900(),
				board.a()
			);
			DataSet ioBoardOutputStates = this.QueryDb<Net2Base.Net2Proxy.ProxyAddIOBoardOutputStates>(ioBoardOutputStatesQuery);
			if (RowValueReader.HasRows(ioBoardOutputStates, true))
			{
				foreach (DataRow outputStateRow in ioBoardOutputStates.Tables[0].Rows)
				{
					int index = RowValueReader.GetInt(outputStateRow, 0, -1);
					string description = RowValueReader.GetString(outputStateRow, 1, StringTable.CachedText901());
					int rawState = RowValueReader.GetInt(outputStateRow, 2, -1);
					bool state = RowValueReader.GetBool(outputStateRow, 3, false);
					board.a(index, description, state, rawState);
				}
				return true;
			}
			log.ErrorFormat(StringTable.CachedText902(), board.B(), board.A());
			return false;
		}

		/// <summary>
		/// Sends one setting for each relay index from 0 to board.C() - 1: open when board.e(i) is
		/// true, closed otherwise, all with duration -1. All settings go in one ActivateRelays
		/// call, and a false result throws with the board id and last error.
		/// </summary>
		public void ActivateAllRelays(IoBoard board)
		{
			List<Net2Base.Net2Proxy.IoBoardRelaySetting> settings = new List<Net2Base.Net2Proxy.IoBoardRelaySetting>();

			for (int i = 0; i < board.C(); i++)
			{
				bool state = board.e(i);
				Net2Base.Net2Proxy.IoBoardRelaySetting relaySetting = new Net2Base.Net2Proxy.IoBoardRelaySetting
				{
					RelayIndex = (short)i,
					RelayOpenDuration = -1, //Indefinitely
					RelaySetting = state ?
						Net2Base.Net2Proxy.IoBoardRelaySetting.IoBoardSettingStates.IoBoardRelayOpen
						: Net2Base.Net2Proxy.IoBoardRelaySetting.IoBoardSettingStates.IoBoardRelayClosed,
				};
				settings.Add(relaySetting);
			}

			if (!this.ActivateRelays(board.A(), settings))
			{
				throw new ConfigurationException(string.Format(
					StringTable.CachedText903(),
					board.A(),
					GetLastError
				));
			}
		}

		/// <summary>
		/// Single-relay form of ActivateAllRelays. The relay's state comes from
		/// board.e(relayIndex), and a failure throws with the relay index, board id and last error.
		/// </summary>
		public void ActivateRelay(IoBoard board, int relayIndex)
		{
			List<Net2Base.Net2Proxy.IoBoardRelaySetting> settings = new List<Net2Base.Net2Proxy.IoBoardRelaySetting>();

			bool state = board.e(relayIndex);
			Net2Base.Net2Proxy.IoBoardRelaySetting relaySetting = new Net2Base.Net2Proxy.IoBoardRelaySetting
			{
				RelayIndex = (short)relayIndex,
				RelayOpenDuration = -1, //Indefinitely
				RelaySetting = state ?
					Net2Base.Net2Proxy.IoBoardRelaySetting.IoBoardSettingStates.IoBoardRelayOpen
					: Net2Base.Net2Proxy.IoBoardRelaySetting.IoBoardSettingStates.IoBoardRelayClosed,
			};
			settings.Add(relaySetting);

			if (!this.ActivateRelays(board.A(), settings))
			{
				throw new ConfigurationException(string.Format(
					StringTable.CachedText904(),
					relayIndex,
					board.A(),
					GetLastError
				));
			}
		}

		/// <summary>
		/// Sends all settings in one proxy call under the lock and returns the result. Unlike its
		/// two callers above, it does not throw on false.
		/// </summary>
		public bool ActivateRelays(int boardId, List<Net2Base.Net2Proxy.IoBoardRelaySetting> settings)
		{
			EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.ActivateIoBoardRelays(boardId, settings.ToArray());
			}
		}

		/// <summary>
		/// Converts seconds to the value RelayOpenDuration receives by multiplying by 1000, so 5
		/// becomes 5000. Values above 2,147,483 seconds leave int range after the multiplication.
		/// The setting is built before EnsureConnected, but a disconnected call still throws before
		/// reaching the proxy.
		/// </summary>
		public bool ActivateRelayForDuration(int boardId, int relayIndex, int durationSeconds, bool active)
		{
			Net2Base.Net2Proxy.IoBoardRelaySetting relaySetting = new Net2Base.Net2Proxy.IoBoardRelaySetting
			{
				RelayIndex = (short)relayIndex,
				RelayOpenDuration = durationSeconds * 1000,
				RelaySetting = active ?
					Net2Base.Net2Proxy.IoBoardRelaySetting.IoBoardSettingStates.IoBoardRelayOpen
					: Net2Base.Net2Proxy.IoBoardRelaySetting.IoBoardSettingStates.IoBoardRelayClosed,
			};

			EnsureConnected();

			lock (this.syncRoot)
			{
				//Open/close a single relay
				return this.proxyClient.ActivateIoBoardRelays(boardId, new Net2Base.Net2Proxy.IoBoardRelaySetting[] { relaySetting });
			}
		}

		/// <summary>
		/// Throws rather than returning null when the proxy has no input view for the board;
		/// GetIoBoardOutputs does the same for outputs.
		/// </summary>
		public DataSet GetIoBoardInputs(int boardId)
		{
			EnsureConnected();

			lock (this.syncRoot)
			{
				DataSet result = this.proxyClient.ViewIoBoardInputs(boardId);
				if (result == null)
				{
					throw new ConfigurationException(string.Format(StringTable.CachedText905(), boardId, GetLastError));
				}

				return result;
			}
		}
		public DataSet GetIoBoardOutputs(int boardId)
		{
			EnsureConnected();

			lock (this.syncRoot)
			{
				DataSet result = this.proxyClient.ViewIoBoardOutputs(boardId);
				if (result == null)
				{
					throw new ConfigurationException(string.Format(StringTable.CachedText906(), boardId, GetLastError));
				}

				return result;
			}
		}

		/// <summary>
		/// Looks up an output state by MAC address and index; EscapeSqlText doubles quotes in the
		/// MAC before it goes into the query. The first cell is read as a bool, false when
		/// unreadable. No row at all throws with the index and MAC.
		/// </summary>
		public bool GetMacOutput(string macAddress, short index)
		{
			string ioBoardOutputMacQuery = string.Format(
				StringTable.CachedText907(),
				index, EscapeSqlText(macAddress)
			);
			DataSet ioBoardOutputMac = this.QueryDb<Net2Base.Net2Proxy.ProxyGetIOMacOutput>(ioBoardOutputMacQuery);
			if (RowValueReader.HasRows(ioBoardOutputMac, false))
			{
				return RowValueReader.GetBool(ioBoardOutputMac.Tables[0].Rows[0], 0, false);
			}
			throw new ConfigurationException(string.Format(
				StringTable.CachedText908(),
				index, macAddress
			));
		}

		/// <summary>
		/// Input counterpart of GetMacOutput, with the same escaping, default and error rule.
		/// </summary>
		public bool GetMacInput(string macAddress, short index)
		{
			string ioBoardInputMacQuery = string.Format(
				StringTable.CachedText909(),
				index, EscapeSqlText(macAddress)
			);
			DataSet ioBoardInputMac = this.QueryDb<Net2Base.Net2Proxy.ProxyGetIOMacInput>(ioBoardInputMacQuery);
			if (RowValueReader.HasRows(ioBoardInputMac, false))
			{
				return RowValueReader.GetBool(ioBoardInputMac.Tables[0].Rows[0], 0, false);
			}
			throw new ConfigurationException(string.Format(
				StringTable.CachedText910(),
				index, macAddress
			));
		}

		/// <summary>
		/// Resolves the MAC to a board id before taking the lock; GetIoBoardIdByMac throws when
		/// none exists. Unlike ActivateRelayForDuration, duration is passed unchanged, so callers
		/// supply the value RelayOpenDuration expects; the default -1 matches the other relay
		/// calls. A false result throws with the last error.
		/// </summary>
		public void SetMacRelay(string macAddress, short relayIndex, bool active, int duration = -1)
		{
			EnsureConnected();
			int boardId = this.GetIoBoardIdByMac(macAddress);
			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.IoBoardRelaySetting setting = new Net2Base.Net2Proxy.IoBoardRelaySetting
				{
					RelayIndex = relayIndex,
					RelayOpenDuration = duration,
					RelaySetting = active ?
						Net2Base.Net2Proxy.IoBoardRelaySetting.IoBoardSettingStates.IoBoardRelayOpen
						: Net2Base.Net2Proxy.IoBoardRelaySetting.IoBoardSettingStates.IoBoardRelayClosed,
				};

				if (!this.proxyClient.ActivateIoBoardRelays(boardId, new Net2Base.Net2Proxy.IoBoardRelaySetting[] { setting }))
				{
					throw new ConfigurationException(this.GetLastError);
				}
			}
		}

		/// <summary>
		/// Takes column 0 of the first row as the board id. No row, an unreadable cell (default -1)
		/// or any negative id throws, so callers always receive an id of 0 or more.
		/// </summary>
		private int GetIoBoardIdByMac(string macAddress)
		{
			int boardId = -1;
			string ioBoardIdByMacQuery = string.Format(
				StringTable.CachedText911(),
				EscapeSqlText(macAddress)
			);
			DataSet ioBoardIdByMac = this.QueryDb<Net2Base.Net2Proxy.ProxyGetIOBoardIdByMac>(ioBoardIdByMacQuery);
			if (RowValueReader.HasRows(ioBoardIdByMac, false))
			{
				boardId = RowValueReader.GetInt(ioBoardIdByMac.Tables[0].Rows[0], 0, -1);
			}
			if (boardId >= 0)
			{
				return boardId;
			}
			throw new ConfigurationException(string.Format(
				StringTable.CachedText912(),
				macAddress
			));
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal: a'b becomes
		/// a''b. Null stays null, which string.Format then inserts as an empty string.
		/// </summary>
		private static string EscapeSqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		#endregion

		#region Access Levels

		/// <summary>
		/// Has no permission check, unlike GetUserIndividualAreas. The proxy's answer is returned
		/// as it is, null included.
		/// </summary>
		public Net2Base.Net2Proxy.IIndividualReaderAreas GetUserAdvancedAreas(int n2_user_id) //Advanced permissions only
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.ViewUserIndividualAccessAdvancedPermissions(n2_user_id);
			}
		}

		/// <summary>
		/// Throws ConfigurationException when advanced permissions were not detected at connect
		/// time, and again when the proxy returns nothing. Otherwise it returns the areas as a
		/// DataSet.
		/// </summary>
		public DataSet GetUserIndividualAreas(int n2_user_id) //Advanced permissions only
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				if (!this.advancedPermissions)
				{
					throw new ConfigurationException(StringTable.CachedText913());
				}
				Net2Base.Net2Proxy.IIndividualReaderAreas accessLevels = this.proxyClient.ViewUserIndividualAccessAdvancedPermissions(n2_user_id);
				if (accessLevels == null)
				{
					throw new ConfigurationException(string.Format(StringTable.CachedText914(), n2_user_id) + StringTable.CachedText915() + this.GetLastError + StringTable.GetString285());
				}
				return accessLevels.IndividualReaderAreasDataSource;
			}
		}

		/// <summary>
		/// Returns the proxy's access level object directly, null included, with no permission
		/// check.
		/// </summary>
		public Net2Base.Net2Proxy.IAccessLevels GetUserAccessLevels(int n2_user_id) //Advanced permissions only
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.ViewUserAccessLevelsAdvancedPermissions(n2_user_id);
			}
		}

		public Net2Base.Net2Proxy.IAccessLevels GetAccessLevels()
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.ViewAccessLevels();
			}
		}

		public Net2Base.Net2Proxy.IIndividualReaderAreas GetAccessLevelsById(int n2_access_level_id)
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{

				return this.proxyClient.ViewAccessLevels(n2_access_level_id);
			}
		}

		/// <summary>
		/// Returns null when the proxy has no details for the id; GetAccessLevelDetailData turns
		/// that into a null DataSet.
		/// </summary>
		public Net2Base.Net2Proxy.IAccessLevelDetails GetAccessLevelDetail(int n2_access_level_id)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.IAccessLevelDetails accessLevelDetails = this.proxyClient.ViewAccessLevelDetail(n2_access_level_id);
				if (accessLevelDetails != null)
				{
					return accessLevelDetails;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds one WHERE condition listing the area ids through ClauseBuilder.JoinIds. It throws
		/// when the result has no tables.
		/// </summary>
		public DataSet GetAccessLevelsForAreas(IEnumerable<int> n2_area_ids)
		{
			ClauseBuilder query = new ClauseBuilder(StringTable.CachedText916());
			query.AddWhere(string.Format(StringTable.CachedText917(), ClauseBuilder.JoinIds(n2_area_ids)));
			DataSet dss_access_levels =
				this.QueryDb<Net2Base.Net2Proxy.ProxyGetAccessLevelsForAreaIds>(query.ToString());

			if (dss_access_levels == null || dss_access_levels.Tables.Count <= 0)
			{
				throw new ConfigurationException(StringTable.CachedText918());
			}

			return dss_access_levels;
		}

		/// <summary>
		/// Needs a non-null access level view from the proxy and throws with the last error
		/// otherwise; it returns the view's data set.
		/// </summary>
		public DataSet GetAccessLevelsData()
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.IAccessLevels accessLevels = this.proxyClient.ViewAccessLevels();

				if (accessLevels == null)
				{
					throw new ConfigurationException(StringTable.CachedText919() + this.GetLastError + StringTable.GetString176());
				}

				return accessLevels.AccessLevelsDataSource;
			}
		}

		/// <summary>
		/// Returns the first cell of the first row cast to string; no row throws with the id.
		/// </summary>
		public String GetAccessLevelName(int n2_access_level_id)
		{
			string getAccessLevelNameQuery = string.Format(
				StringTable.CachedText920(),
				n2_access_level_id
			);
			DataSet dsAccessLevelName = this.QueryDb<Net2Base.Net2Proxy.ProxyGetAccessLevelName>(getAccessLevelNameQuery);
			if (dsAccessLevelName == null || dsAccessLevelName.Tables.Count < 1 || dsAccessLevelName.Tables[0].Rows.Count < 1)
			{
				throw new ConfigurationException(string.Format(
					StringTable.CachedText921(),
					n2_access_level_id
				));
			}
			return (string)dsAccessLevelName.Tables[0].Rows[0][0];
		}

		/// <summary>
		/// Name-to-id lookup with the name inserted through ClauseBuilder.QuoteText. No match
		/// throws, and the first cell is cast to int.
		/// </summary>
		public int GetAccessLevelId(string n2_access_level_name)
		{
			string getAccessLevelIdQuery = string.Format(
				StringTable.CachedText922(),
				ClauseBuilder.QuoteText(n2_access_level_name)
			);
			DataSet dsAccessLevelId = this.QueryDb<Net2Base.Net2Proxy.ProxyGetAccessLevelID>(getAccessLevelIdQuery);
			if (dsAccessLevelId == null || dsAccessLevelId.Tables.Count < 1 || dsAccessLevelId.Tables[0].Rows.Count < 1)
			{
				throw new ConfigurationException(string.Format(
					StringTable.CachedText923(),
					n2_access_level_name
				));
			}
			return (int)dsAccessLevelId.Tables[0].Rows[0][0];
		}

		public DataSet GetAccessLevelDetailData(int n2_access_level_id)
		{
			Net2Base.Net2Proxy.IAccessLevelDetails accessLevelDetails = GetAccessLevelDetail(n2_access_level_id);
			if (accessLevelDetails != null)
			{
				return accessLevelDetails.AccessLevelDetailsDataSource;
			}
			return null;
		}

		/// <summary>
		/// Makes one detail row per IntRange that carries only Start and End; the other positional
		/// values are nulls and -1s. An empty array gives an empty set.
		/// </summary>
		private Net2Base.Net2Proxy.AccessLevelDetailSet BuildAccessLevelDetails(IntRange[] access_times)
		{
			Net2Base.Net2Proxy.AccessLevelDetailSet new_access_level_details = new Net2Base.Net2Proxy.AccessLevelDetailSet();

			foreach (IntRange time_zone in access_times)
			{
				new_access_level_details.AccessLevelDetail.AddAccessLevelDetailRow(
					null,
					time_zone.Start,
					null,
					time_zone.End,
					null, -1, -1, -1);
			}
			return new_access_level_details;
		}

		public bool AddAccessLevel(string access_level_name, IntRange[] access_times)
		{
			//Build access level details dataset with given timezones and area IDs
			this.EnsureConnected();
			// The detail set is built before the lock is taken, because building it needs no
			// server call.
			Net2Base.Net2Proxy.AccessLevelDetailSet access_level_details = this.BuildAccessLevelDetails(access_times);

			lock (this.syncRoot)
			{
				return this.proxyClient.AddAccessLevel(access_level_name, access_level_details);
			}
		}

		/// <summary>
		/// Update an existing access level
		/// </summary>
		/// <param name="access_level_id">Id of access level to be updated</param>
		/// <param name="access_level_name">New name of the access level</param>
		/// <param name="access_times">Access times (time zones) to be applied to reader areas</param>
		public bool UpdateAccessLevel(int access_level_id, String access_level_name, IntRange[] access_times)
		{
			// Two modes. When access times are given, the detail set is rebuilt from them. With an
			// empty array, the stored details are fetched and one column is reset to 0 on every
			// row, so the stored rows are resent with that column zeroed. A name that is blank
			// after trimming is sent as null.
			this.EnsureConnected();

			//Build access level details dataset with given timezones and area IDs
			Net2Base.Net2Proxy.AccessLevelDetailSet access_level_details;

			// Handle update on reader areas for access level
			if (access_times.Length > 0)
			{
				access_level_details = this.BuildAccessLevelDetails(access_times);
			}
			else
			//Handle update on just name for level
			{
				//First fetch existing details for access level
				lock(this.syncRoot)
				{
					// Fetched under the lock; its rows are then changed outside the lock on the
					// returned set.
					Net2Base.Net2Proxy.IAccessLevelDetails ald_view = this.proxyClient.ViewAccessLevelDetail(access_level_id);
					if (ald_view == null)
					{
						throw new ConfigurationException(string.Format(
							StringTable.CachedText924(), 
							access_level_id) + StringTable.CachedText925() + GetLastError + StringTable.GetString285()
						);
					}

					access_level_details = ald_view.AccessLevelDetailsDataSource;
				}

				//Set area/zone assignment to default
				foreach(DataRow row in access_level_details.Tables[0].Rows)
				{
					row[StringTable.CachedText926()] = 0;
				}
			}

			lock (this.syncRoot)
			{
				//Can't change access level name to blank
				if (access_level_name.Trim().Length > 0)
				{
					return this.proxyClient.UpdateAccessLevel(access_level_id, access_level_name, access_level_details);
				}
				else
				{
					return this.proxyClient.UpdateAccessLevel(access_level_id, null, access_level_details);
				}
			}
		}


		public bool DeleteAccessLevel(int n2_access_level_id)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.DeleteAccessLevel(n2_access_level_id);
			}
		}
		#endregion

		#region user_queries

		/// <summary>
		/// Runs a user record query for the id. It returns a formatted message with the id and the
		/// number of rows found, or the GetString56 text when there are none. A null answer from
		/// the proxy throws.
		/// </summary>
		public String GetUserSummary(int n2_userid)
		{
			this.EnsureConnected();

			//Find user
			String query = string.Format(
				StringTable.CachedText927(),
				n2_userid
			);
			DataSet ds = null;
			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.IUsers users = this.proxyClient.ViewUserRecords(query);
				if (users == null)
				{
					throw new ConfigurationException(string.Format(
						StringTable.CachedText928(),
						n2_userid) + StringTable.CachedText925() + GetLastError + StringTable.GetString285()
					);
				}
				ds = users.UsersDataSource;
			}
			if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				return string.Format(
					StringTable.CachedText929(),
					n2_userid, ds.Tables[0].Rows.Count
				);
			}
			return StringTable.GetString56();
		}

		#endregion

		#region Login & Advanced

		/// <summary>
		/// True only when the given name and truncated password equal the ones stored by the last
		/// Configure; no server call is made. Any exception, such as EnsureConnected refusing,
		/// gives false.
		/// </summary>
		public bool IsCurrentOperator(string n2_username, string n2_password)
		{
			try
			{
				this.EnsureConnected();
				n2_password = TruncatePassword(n2_password);
				if (this.username == n2_username && this.password == n2_password)
				{
					return true;
				}
			}
			catch
			{
				//There are too many reasons why the call could throw errors at this point.
			}
			return false;

		}

		#endregion

		#region Version detection
		/// <summary>
		/// Only in the fm() language is the version checked: the server counts as legacy below
		/// 6.2.8928. Example: 6.1.9999 and 6.2.8927 are legacy, 6.2.8928 and 6.3.0 are not. Any
		/// other language returns false without reading the version.
		/// </summary>
		public bool IsLegacyVersion()
		{
			if (this.ReadLanguageCode().Equals(StringTable.fm()))
			{
				int[] versions = GetIndexes();
				if (
					versions[0] < 6 ||
					(versions[0] == 6 && versions[1] < 2) ||
					(versions[0] == 6 && versions[1] == 2 && versions[2] < 8928)
					)
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Timekeeping

		/// <summary>
		/// Maps a mode name to a number, compared in lower case: two names give 30, one gives 10,
		/// two give 100, and anything else gives 50. A null name is replaced by the GetString56
		/// text before comparing.
		/// </summary>
		public static int GetDoorTypeValue(String n2_timekeeping_modes)
		{
			string mode = n2_timekeeping_modes != null ? n2_timekeeping_modes.ToLower() : StringTable.GetString56();
			if (mode == StringTable.CachedText930() || mode == StringTable.CachedText931())
			{
				return 30;
			}
			if (mode == StringTable.CachedText932())
			{
				return 10;
			}
			if (mode == StringTable.CachedText933() || mode == StringTable.CachedText934())
			{
				return 100;
			}
			return 50;
		}

		/// <summary>
		/// Fills the fm() field list. It adds four fixed items, an optional alarm-user item fifth,
		/// then fifteen items keyed by the custom field keys, with labels that depend on the server
		/// version band. Every band adds the same fifteen keys in the same order, so
		/// GetUserFieldItems can address the list by position.
		/// </summary>
		private void AddLocalizedFieldItems(List<TextItem> items, bool includeAlarmUser = false)
		{
			items.Add(new TextItem { Key = StringTable.CachedText935(), Value = StringTable.CachedText936() });
			items.Add(new TextItem { Key = StringTable.CachedText937(), Value = StringTable.CachedText938() });
			items.Add(new TextItem { Key = StringTable.CachedText939(), Value = StringTable.CachedText940() });
			items.Add(new TextItem { Key = StringTable.CachedText941(), Value = StringTable.CachedText942() });

			if (includeAlarmUser)
			{
				items.Add(new TextItem { Key = StringTable.CachedText943(), Value = StringTable.CachedText944() });
			}

			#region Host-version-dependant modes
			// Version bands: below 6.2.8928; exactly 6.2.8928; above that and before 6.5.9717,
			// including every 6.3 and 6.4; and everything else, meaning 6.5.9717 or later and any
			// major other than 5 or 6. Example: 6.4.100 takes the third band and 7.0.0 the last.
			int[] version_array = this.GetIndexes();
			if (version_array[0] < 6 ||
				(version_array[0] == 6 && version_array[1] < 2) ||
				(version_array[0] == 6 && version_array[1] == 2 && version_array[2] < 8928))
			{
				items.Add(new TextItem { Key = StringTable.CachedText945(), Value = StringTable.CachedText945() });
				items.Add(new TextItem { Key = StringTable.CachedText946(), Value = StringTable.CachedText947() });
				items.Add(new TextItem { Key = StringTable.CachedText948(), Value = StringTable.CachedText949() });
				items.Add(new TextItem { Key = StringTable.CachedText950(), Value = StringTable.CachedText951() });
				items.Add(new TextItem { Key = StringTable.CachedText952(), Value = StringTable.CachedText953() });
				items.Add(new TextItem { Key = StringTable.CachedText954(), Value = StringTable.CachedText955() });
				items.Add(new TextItem { Key = StringTable.CachedText956(), Value = StringTable.CachedText957() });
				items.Add(new TextItem { Key = StringTable.CachedText958(), Value = StringTable.CachedText959() });
				items.Add(new TextItem { Key = StringTable.CachedText960(), Value = StringTable.CachedText961() });
				items.Add(new TextItem { Key = StringTable.CachedText962(), Value = StringTable.CachedText963() });
				items.Add(new TextItem { Key = StringTable.CachedText964(), Value = StringTable.CachedText965() });
				items.Add(new TextItem { Key = StringTable.CachedText966(), Value = StringTable.CachedText967() });
				items.Add(new TextItem { Key = StringTable.CachedText968(), Value = StringTable.CachedText969() });
				items.Add(new TextItem { Key = StringTable.CachedText970(), Value = StringTable.CachedText971() });
				items.Add(new TextItem { Key = StringTable.CachedText972(), Value = StringTable.CachedText973() });
				return;
			}
			if (version_array[0] == 6 && version_array[1] == 2 && version_array[2] == 8928)
			{
				items.Add(new TextItem { Key = StringTable.CachedText945(), Value = StringTable.CachedText974() });
				items.Add(new TextItem { Key = StringTable.CachedText946(), Value = StringTable.CachedText975() });
				items.Add(new TextItem { Key = StringTable.CachedText948(), Value = StringTable.CachedText976() });
				items.Add(new TextItem { Key = StringTable.CachedText950(), Value = StringTable.CachedText955() });
				items.Add(new TextItem { Key = StringTable.CachedText952(), Value = StringTable.CachedText951() });
				items.Add(new TextItem { Key = StringTable.CachedText954(), Value = StringTable.CachedText953() });
				items.Add(new TextItem { Key = StringTable.CachedText956(), Value = StringTable.CachedText957() });
				items.Add(new TextItem { Key = StringTable.CachedText958(), Value = StringTable.CachedText977() });
				items.Add(new TextItem { Key = StringTable.CachedText960(), Value = StringTable.CachedText963() });
				items.Add(new TextItem { Key = StringTable.CachedText962(), Value = StringTable.CachedText978() });
				items.Add(new TextItem { Key = StringTable.CachedText964(), Value = StringTable.CachedText965() });
				items.Add(new TextItem { Key = StringTable.CachedText966(), Value = StringTable.CachedText979() });
				items.Add(new TextItem { Key = StringTable.CachedText968(), Value = StringTable.CachedText980() });
				items.Add(new TextItem { Key = StringTable.CachedText970(), Value = StringTable.CachedText971() });
				items.Add(new TextItem { Key = StringTable.CachedText972(), Value = StringTable.CachedText973() });
				return;
			}
			if (version_array[0] == 6 && version_array[1] == 2 && version_array[2] > 8928 ||
					(version_array[0] == 6 && version_array[1] > 2 && version_array[0] == 6 && version_array[1] < 5 ||
					(version_array[0] == 6 && version_array[1] == 5 && version_array[2] < 9717)))
			{
				items.Add(new TextItem { Key = StringTable.CachedText945(), Value = StringTable.CachedText974() });
				items.Add(new TextItem { Key = StringTable.CachedText946(), Value = StringTable.CachedText975() });
				items.Add(new TextItem { Key = StringTable.CachedText948(), Value = StringTable.CachedText976() });
				items.Add(new TextItem { Key = StringTable.CachedText950(), Value = StringTable.CachedText955() });
				items.Add(new TextItem { Key = StringTable.CachedText952(), Value = StringTable.CachedText951() });
				items.Add(new TextItem { Key = StringTable.CachedText954(), Value = StringTable.CachedText953() });
				items.Add(new TextItem { Key = StringTable.CachedText956(), Value = StringTable.CachedText957() });
				items.Add(new TextItem { Key = StringTable.CachedText958(), Value = StringTable.CachedText977() });
				items.Add(new TextItem { Key = StringTable.CachedText960(), Value = StringTable.CachedText963() });
				items.Add(new TextItem { Key = StringTable.CachedText962(), Value = StringTable.CachedText980() });
				items.Add(new TextItem { Key = StringTable.CachedText964(), Value = StringTable.CachedText979() });
				items.Add(new TextItem { Key = StringTable.CachedText966(), Value = StringTable.CachedText981() });
				items.Add(new TextItem { Key = StringTable.CachedText968(), Value = StringTable.CachedText973() });
				items.Add(new TextItem { Key = StringTable.CachedText970(), Value = StringTable.CachedText971() });
				items.Add(new TextItem { Key = StringTable.CachedText972(), Value = StringTable.CachedText965() });
				return;
			}
			items.Add(new TextItem { Key = StringTable.CachedText945(), Value = StringTable.CachedText974() });
			items.Add(new TextItem { Key = StringTable.CachedText946(), Value = StringTable.CachedText975() });
			items.Add(new TextItem { Key = StringTable.CachedText948(), Value = StringTable.CachedText976() });
			items.Add(new TextItem { Key = StringTable.CachedText950(), Value = StringTable.CachedText951() });
			items.Add(new TextItem { Key = StringTable.CachedText952(), Value = StringTable.CachedText953() });
			items.Add(new TextItem { Key = StringTable.CachedText954(), Value = StringTable.CachedText955() });
			items.Add(new TextItem { Key = StringTable.CachedText956(), Value = StringTable.CachedText957() });
			items.Add(new TextItem { Key = StringTable.CachedText958(), Value = StringTable.CachedText982() });
			items.Add(new TextItem { Key = StringTable.CachedText960(), Value = StringTable.CachedText977() });
			items.Add(new TextItem { Key = StringTable.CachedText962(), Value = StringTable.CachedText983() });
			items.Add(new TextItem { Key = StringTable.CachedText964(), Value = StringTable.CachedText980() });
			items.Add(new TextItem { Key = StringTable.CachedText966(), Value = StringTable.CachedText979() });
			items.Add(new TextItem { Key = StringTable.CachedText968(), Value = StringTable.CachedText973() });
			items.Add(new TextItem { Key = StringTable.CachedText970(), Value = StringTable.CachedText971() });
			items.Add(new TextItem { Key = StringTable.CachedText972(), Value = StringTable.CachedText965() });

			#endregion Host-version-dependant modes
		}

		/// <summary>
		/// Builds the user field list shown to operators. The language selects one of four label
		/// sets, with fm() delegating to AddLocalizedFieldItems. Custom field names stored on the
		/// server then replace labels by number, and one entry is removed unless keepLastField is
		/// set.
		/// </summary>
		public List<TextItem> GetUserFieldItems(bool includeAlarmUser = false, bool keepLastField = false)
		{
			// Starts at the default value and is overwritten by the language branch; its value
			// only selects which list branch runs below.
			String languageIndependantSQL = StringTable.CachedText984();
			String companionLanguage = this.ReadLanguageCode();

			if (companionLanguage == StringTable.fm())
			{
				languageIndependantSQL = StringTable.fy();
			}
			else if (companionLanguage == StringTable.fQ())
			{
				languageIndependantSQL = StringTable.GA();
			}
			else if (companionLanguage == StringTable.fP())
			{
				languageIndependantSQL = StringTable.fz();
			}
			else
			{
				languageIndependantSQL = StringTable.CachedText984();
			}

			List<TextItem> result = new List<TextItem>();

			//Language-dependant mode list should be built from given fieldnames
			#region Mnemonics & descriptive modes list

			if (languageIndependantSQL == StringTable.fy())
			{
				this.AddLocalizedFieldItems(result, includeAlarmUser);
			}
			else if (languageIndependantSQL == StringTable.fz())
			{
				result.Add(new TextItem { Key = StringTable.CachedText935(), Value = StringTable.CachedText985() });
				result.Add(new TextItem { Key = StringTable.CachedText937(), Value = StringTable.CachedText986() });
				result.Add(new TextItem { Key = StringTable.CachedText939(), Value = StringTable.CachedText987() });
				if (includeAlarmUser)
				{
					result.Add(new TextItem { Key = StringTable.CachedText943(), Value = StringTable.gv() });
				}
				result.Add(new TextItem { Key = StringTable.CachedText941(), Value = StringTable.CachedText988() });
				result.Add(new TextItem { Key = StringTable.CachedText945(), Value = StringTable.CachedText945() });
				result.Add(new TextItem { Key = StringTable.CachedText946(), Value = StringTable.CachedText989() });
				result.Add(new TextItem { Key = StringTable.CachedText948(), Value = StringTable.CachedText990() });
				result.Add(new TextItem { Key = StringTable.CachedText950(), Value = StringTable.CachedText991() });
				result.Add(new TextItem { Key = StringTable.CachedText952(), Value = StringTable.CachedText992() });
				result.Add(new TextItem { Key = StringTable.CachedText954(), Value = StringTable.CachedText993() });
				result.Add(new TextItem { Key = StringTable.CachedText956(), Value = StringTable.CachedText994() });
				result.Add(new TextItem { Key = StringTable.CachedText958(), Value = StringTable.CachedText995() });
				result.Add(new TextItem { Key = StringTable.CachedText960(), Value = StringTable.CachedText996() });
				result.Add(new TextItem { Key = StringTable.CachedText962(), Value = StringTable.CachedText963() });
				result.Add(new TextItem { Key = StringTable.CachedText964(), Value = StringTable.CachedText997() });
				result.Add(new TextItem { Key = StringTable.CachedText966(), Value = StringTable.CachedText998() });
				result.Add(new TextItem { Key = StringTable.CachedText968(), Value = StringTable.CachedText999() });
				result.Add(new TextItem { Key = StringTable.CachedText970(), Value = StringTable.CachedText1000() });
				result.Add(new TextItem { Key = StringTable.CachedText972(), Value = StringTable.CachedText1001() });
			}
			else if (languageIndependantSQL == StringTable.GA())
			{
				result.Add(new TextItem { Key = StringTable.CachedText935(), Value = StringTable.CachedText1002() });
				result.Add(new TextItem { Key = StringTable.CachedText937(), Value = StringTable.CachedText1003() });
				result.Add(new TextItem { Key = StringTable.CachedText939(), Value = StringTable.CachedText1004() });
				if (includeAlarmUser)
				{
					result.Add(new TextItem { Key = StringTable.CachedText943(), Value = StringTable.CachedText1005() });
				}
				result.Add(new TextItem { Key = StringTable.CachedText941(), Value = StringTable.CachedText1006() });
				result.Add(new TextItem { Key = StringTable.CachedText945(), Value = StringTable.CachedText945() });
				result.Add(new TextItem { Key = StringTable.CachedText946(), Value = StringTable.CachedText989() });
				result.Add(new TextItem { Key = StringTable.CachedText948(), Value = StringTable.CachedText990() });
				result.Add(new TextItem { Key = StringTable.CachedText950(), Value = StringTable.CachedText1007() });
				result.Add(new TextItem { Key = StringTable.CachedText952(), Value = StringTable.CachedText1008() });
				result.Add(new TextItem { Key = StringTable.CachedText954(), Value = StringTable.CachedText1009() });
				result.Add(new TextItem { Key = StringTable.CachedText956(), Value = StringTable.CachedText1010() });
				result.Add(new TextItem { Key = StringTable.CachedText958(), Value = StringTable.CachedText1011() });
				result.Add(new TextItem { Key = StringTable.CachedText960(), Value = StringTable.CachedText1012() });
				result.Add(new TextItem { Key = StringTable.CachedText962(), Value = StringTable.CachedText1013() });
				result.Add(new TextItem { Key = StringTable.CachedText964(), Value = StringTable.CachedText1014() });
				result.Add(new TextItem { Key = StringTable.CachedText966(), Value = StringTable.CachedText1015() });
				result.Add(new TextItem { Key = StringTable.CachedText968(), Value = StringTable.CachedText1016() });
				result.Add(new TextItem { Key = StringTable.CachedText970(), Value = StringTable.CachedText1017() });
				result.Add(new TextItem { Key = StringTable.CachedText972(), Value = StringTable.CachedText1018() });
			}
			else
			{
				result.Add(new TextItem { Key = StringTable.CachedText935(), Value = StringTable.CachedText1019() });
				result.Add(new TextItem { Key = StringTable.CachedText937(), Value = StringTable.CachedText1020() });
				result.Add(new TextItem { Key = StringTable.CachedText939(), Value = StringTable.CachedText939() });
				if (includeAlarmUser)
				{
					result.Add(new TextItem { Key = StringTable.CachedText943(), Value = StringTable.CachedText1021() });
				}
				result.Add(new TextItem { Key = StringTable.CachedText941(), Value = StringTable.CachedText941() });
				result.Add(new TextItem { Key = StringTable.CachedText945(), Value = StringTable.CachedText945() });
				result.Add(new TextItem { Key = StringTable.CachedText946(), Value = StringTable.CachedText1022() });
				result.Add(new TextItem { Key = StringTable.CachedText948(), Value = StringTable.CachedText1023() });
				result.Add(new TextItem { Key = StringTable.CachedText950(), Value = StringTable.CachedText1024() });
				result.Add(new TextItem { Key = StringTable.CachedText952(), Value = StringTable.CachedText1025() });
				result.Add(new TextItem { Key = StringTable.CachedText954(), Value = StringTable.CachedText1026() });
				result.Add(new TextItem { Key = StringTable.CachedText956(), Value = StringTable.CachedText1027() });
				result.Add(new TextItem { Key = StringTable.CachedText958(), Value = StringTable.CachedText1028() });
				result.Add(new TextItem { Key = StringTable.CachedText960(), Value = StringTable.CachedText1029() });
				result.Add(new TextItem { Key = StringTable.CachedText962(), Value = StringTable.CachedText983() });
				result.Add(new TextItem { Key = StringTable.CachedText964(), Value = StringTable.CachedText1014() });
				result.Add(new TextItem { Key = StringTable.CachedText966(), Value = StringTable.CachedText1030() });
				result.Add(new TextItem { Key = StringTable.CachedText968(), Value = StringTable.CachedText1031() });
				result.Add(new TextItem { Key = StringTable.CachedText970(), Value = StringTable.CachedText1032() });
				result.Add(new TextItem { Key = StringTable.CachedText972(), Value = StringTable.CachedText1033() });
			}
			#endregion Mnemonics & descriptive modes list

			#region Custom field names

			String nameSql = StringTable.CachedText1034();
			DataSet customFieldNameSet = this.QueryDb<Net2Base.Net2Proxy.ProxyGetAllNet2UserFieldNames>(nameSql);

			// Custom field n, from 1 to 14, lands at index n + fixedCount. Every branch puts four
			// fixed items first (five with the alarm user), then one key that is never
			// overwritten, then the custom keys. Example without the alarm user: field 1 goes to
			// index 5 and field 14 to index 18.
			int customFieldCount = 14;//Number of custom field names
			int fixedCount = includeAlarmUser ? 5 : 4;//Auxiliary items preceding the custom fields

			if (RowValueReader.HasRows(customFieldNameSet, true))
			{
				//Set mnemonics to user-defined field names from system db
				foreach (DataRow fieldRow in customFieldNameSet.Tables[0].Rows)
				{
					int num = RowValueReader.GetInt(fieldRow, 0, 0);
					// Numbers outside 1 to 14 are skipped, including 0 from an unreadable cell. A
					// repeated number keeps the name from the last row.
					if (num > 0 && num <= customFieldCount)
					{
						result[num + fixedCount].Value = RowValueReader.GetString(fieldRow, 1, StringTable.GetString56());
					}
				}

				// Index 17 (18 with the alarm user) is the slot of custom field 13, the same
				// position as Field13_Memo in GetCustomFieldArray. It is removed only when the
				// names query returned rows and keepLastField is false.
				TextItem lastFieldItem = includeAlarmUser ? result[18] : result[17];

				if (!keepLastField)
				{
					result.Remove(lastFieldItem);
				}
			}
			#endregion
			return result;
		}

		#endregion

		#region Door operations

		/// <summary>
		/// Single proxy call under the lock. The proxy's bool is returned and a false result does
		/// not throw; CloseDoor follows the same pattern.
		/// </summary>
		public bool OpenDoor(int n2_door_id)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.OpenDoor(n2_door_id);
			}
		}

		public bool CloseDoor(int n2_door_id)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.CloseDoor(n2_door_id);
			}
		}

		/// <summary>
		/// Narrows relay, function and LED to byte and the open time to uint for ControlDoorEx, so
		/// callers should keep them within those ranges. The LED defaults to 0.
		/// </summary>
		public bool ControlDoor(int n2_door_id, int n2_relay, int n2_function, int n2_open_time, int n2_led = 0)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.ControlDoorEx(n2_door_id, (byte)n2_relay, (byte)n2_function, (uint)n2_open_time, (byte)n2_led);
			}
		}


		/// <summary>
		/// Shorthand for ControlDoorWithLog with mode 0 and LED 0, which uses the door's stored
		/// open time.
		/// </summary>
		public void SetDoorState(int n2_door_id, byte n2_state, bool n2_log_event)
		{
			this.ControlDoorWithLog(n2_door_id, 0, n2_state, 0, n2_log_event);
		}

		/// <summary>
		/// True only when the query returns a row whose first cell reads as true. No row, or an
		/// unreadable cell, gives false.
		/// </summary>
		public bool IsAcuAccessible(int n2_acu_id)
		{
			string isControllerAccessibleQuery = string.Format(
				StringTable.CachedText1035(),
				n2_acu_id
			);
			DataSet isControllerAccessible = this.QueryDb<Net2Base.Net2Proxy.ProxyIsACUAccessible>(isControllerAccessibleQuery);
			return RowValueReader.HasRows(isControllerAccessible, false) && RowValueReader.GetBool(isControllerAccessible.Tables[0].Rows[0], 0, false);
		}

		/// <summary>
		/// Uses the first door in the proxy's view for the id. It returns null rather than throwing
		/// when nothing comes back.
		/// </summary>
		public Net2Base.DAO.DoorStatus GetDoorStatus(int n2_door_id)
		{
			this.EnsureConnected();
			Net2Base.Net2Proxy.IDoors doorList;
			lock (this.syncRoot)
			{
				doorList = this.proxyClient.ViewDoors(n2_door_id);
			}
			if (doorList != null && doorList.DoorsList().Count > 0)
			{
				return new Net2Base.DAO.DoorStatus(n2_door_id, doorList.DoorsList()[0].StatusFlag);
			}
			return null;
		}

		/// <summary>
		/// Same lookup as GetDoorStatus, returning only the status flag, or -1 when the door is not
		/// found.
		/// </summary>
		public int GetDoorStatusFlag(int n2_door_address)
		{
			this.EnsureConnected();
			Net2Base.Net2Proxy.IDoors docListView;
			lock (this.syncRoot)
			{
				docListView = this.proxyClient.ViewDoors(n2_door_address);
			}
			if (docListView != null && docListView.DoorsList().Count > 0)
			{
				return docListView.DoorsList()[0].StatusFlag;
			}
			return -1;
		}

		/// <summary>
		/// A null door view gives an empty list, so a failed call looks the same as a site with no
		/// doors.
		/// </summary>
		public List<Net2Base.DAO.DoorStatus> GetAllDoorStatuses()
		{
			this.EnsureConnected();

			Net2Base.Net2Proxy.IDoors doorList;
			lock (this.syncRoot)
			{
				doorList = this.proxyClient.ViewDoors();
			}
			List<Net2Base.DAO.DoorStatus> results = new List<Net2Base.DAO.DoorStatus>();
			if (doorList != null)
			{
				foreach (Net2Base.Net2Proxy.IDoorView doorview in doorList.DoorsList())
				{
					results.Add(new Net2Base.DAO.DoorStatus(doorview.Address, doorview.StatusFlag));
				}
			}
			return results;
		}

		/// <summary>
		/// A negative address means all doors; otherwise the view for one door is fetched. Either
		/// way a null answer throws, unlike GetDoorStatus.
		/// </summary>
		public DataSet GetDoors(int n2_door_address)
		{
			EnsureConnected();
			lock (this.syncRoot)
			{
				if (n2_door_address < 0)
				{
					Net2Base.Net2Proxy.IDoors doorList = this.proxyClient.ViewDoors();
					if (doorList == null)
					{
						throw new ConfigurationException(StringTable.CachedText1036() + this.GetLastError + StringTable.GetString285());
					}

					return doorList.DoorsDataSource;
				}
				else
				{
					Net2Base.Net2Proxy.IDoors doorView = this.proxyClient.ViewDoors(n2_door_address);
					if (doorView == null)
					{
						throw new ConfigurationException(string.Format(
							StringTable.CachedText1037(),
							n2_door_address) + StringTable.CachedText925() + this.GetLastError + StringTable.GetString285()
						);
					}
					return doorView.DoorsDataSource;
				}
			}
		}

		public DataSet GetAllDoors()
		{
			return this.GetDoors(-1);
		}

		/// <summary>
		/// Reads the door's stored open time from the first row of GetDoors by column name, then
		/// sends it with mode, state and LED through ControlDoorEx. A false result throws before
		/// any event is written. Only after success, and when n2_log_event is set, is an event
		/// added: a state above 0 logs DoorOpened1, and 0 or below logs DoorClosed.
		/// </summary>
		public void ControlDoorWithLog(int n2_door_id, int n2_mode, int n2_state, int n2_led, bool n2_log_event)
		{
			EnsureConnected();
			DataSet doorView = this.GetDoors(n2_door_id);
			if (doorView == null || doorView.Tables.Count <= 0 || doorView.Tables[0].Rows.Count <= 0)
			{
				throw new ConfigurationException(StringTable.CachedText1038());
			}
			int doorOpenTime = (int)doorView.Tables[0].Rows[0][StringTable.CachedText1039()];
			lock (this.syncRoot)
			{
				if (!this.proxyClient.ControlDoorEx(
					n2_door_id, (byte)n2_mode, (byte)n2_state, (uint)doorOpenTime, (byte)n2_led))
				{
					throw new ConfigurationException(StringTable.CachedText1040() + n2_door_id.ToString());
				}
			}

			if (n2_log_event)
			{
				if (n2_state > 0)
				{
					// The door id is passed as AddDoorEvent's controller address.
					this.AddDoorEvent(n2_door_id, Net2Base.Net2Proxy.EventViewEnums.Net2EventTypes.DoorOpened1);
				}
				else
				{
					this.AddDoorEvent(n2_door_id, Net2Base.Net2Proxy.EventViewEnums.Net2EventTypes.DoorClosed);
				}
			}
		}

		/// <summary>
		/// LED values other than 1 or 2 return before the connection check. A refusal from the
		/// proxy throws with the controller, LED and last error.
		/// </summary>
		public void FlashAccessDenied(int n2_acu_id, int n2_led)
		{
			if (n2_led != 1 && n2_led != 2)
			{
				return; //Controller LED numbers should be 1 or 2
			}

			EnsureConnected();

			lock (this.syncRoot)
			{
				if (!this.proxyClient.FlashAccessDenied(n2_acu_id, n2_led))
				{
					throw new ConfigurationException(string.Format(
						StringTable.CachedText1041(),
						n2_acu_id, n2_led, this.GetLastError
					));
				}
			}
		}

		/// <summary>
		/// Same rules as FlashAccessDenied, applied to the access-permitted indication.
		/// </summary>
		public void FlashAccessPermitted(int n2_acu_id, int n2_led)
		{
			if (n2_led != 1 && n2_led != 2)
			{
				return; //Controller LED numbers should be 1 or 2
			}

			EnsureConnected();

			lock (this.syncRoot)
			{
				if (!this.proxyClient.FlashAccessPermitted(n2_acu_id, n2_led))
				{
					throw new ConfigurationException(string.Format(
						StringTable.CachedText1042(),
						n2_acu_id, n2_led, this.GetLastError
					));
				}
			}

		}

		#endregion

		#region Events

		/// <summary>
		/// Every filter is optional. DateTime.MinValue skips that date bound, and an empty array
		/// skips zones or areas; dates go through ClauseBuilder.FormatDate and QuoteText. Results
		/// are ordered by a fixed clause, and a result without tables throws.
		/// </summary>
		public DataSet GetEvents(DateTime n2_start_date, DateTime n2_end_date, int[] n2_zones, int[] n2_areas)
		{
			ClauseBuilder query = new ClauseBuilder(StringTable.CachedText1043());
			if (n2_start_date != DateTime.MinValue)
			{
				query.AddWhere(string.Format(
					StringTable.CachedText1044(),
					ClauseBuilder.QuoteText(ClauseBuilder.FormatDate(n2_start_date)))
				);
			}
			if (n2_end_date != DateTime.MinValue)
			{
				query.AddWhere(string.Format(
					StringTable.CachedText1045(),
					ClauseBuilder.QuoteText(ClauseBuilder.FormatDate(n2_end_date)))
				);
			}
			if (n2_zones.Length != 0)
			{
				query.AddWhere(string.Format(
					StringTable.CachedText1046(),
					ClauseBuilder.JoinIds(n2_zones))
				);
			}
			if (n2_areas.Length != 0)
			{
				query.AddWhere(string.Format(
					StringTable.CachedText1047(),
					ClauseBuilder.JoinIds(n2_areas))
				);
			}

			query.AddOrder(StringTable.CachedText1048());

			DataSet events_to_fetch = this.QueryDb<Net2Base.Net2Proxy.ProxyGetEvents>(query.ToString());

			if (events_to_fetch == null || events_to_fetch.Tables.Count <= 0)
			{
				throw new ConfigurationException(StringTable.CachedText1049());
			}

			return events_to_fetch;
		}

		/// <summary>
		/// Add an event record to the system
		/// </summary>
		/// <param name="n2_event_type">Type of event to be generated (Door instructions etc.)</param>
		/// <param name="n2_event_sub_type">Sub type of the event</param>
		/// <param name="n2_controller_address">Controller address</param>
		/// <param name="n2_pci_number">Pci number within the controller</param>
		/// <param name="n2_card_number">Card number</param>
		/// <param name="n2_caller_data_source">Data source of the caller</param>
		/// <param name="n2_caller_data_value">Which user does this event relate to? Leave at '0' if not known</param>
		/// <param name="n2_caller_data_type">Data type of the caller</param>
		/// <param name="n2_input_id">Input id</param>
		/// <param name="n2_output_id">Output id</param>
		/// <param name="n2_door_id">Door id</param>
		public bool AddEventRecord(Net2Base.Net2Proxy.EventViewEnums.Net2EventTypes n2_event_type,
						Net2Base.Net2Proxy.EventViewEnums.Net2EventSubTypes n2_event_sub_type,
						int n2_controller_address, short n2_pci_number, string
						n2_card_number, int n2_caller_data_source, string
						n2_caller_data_value, int n2_caller_data_type,
						int n2_input_id, int n2_output_id, int n2_door_id)
		{
			// Passes every argument to the proxy under the lock and returns its result without
			// throwing on false.
			EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.AddEventRecord(
					n2_event_type, n2_event_sub_type, n2_controller_address, n2_pci_number, n2_card_number,
					n2_caller_data_source, n2_caller_data_value, n2_caller_data_type,
					n2_input_id, n2_output_id, n2_door_id);
			}
		}

		/// <summary>
		/// Integer form. Casting to the event enums does not check that the numbers are defined
		/// members, so any int reaches the proxy.
		/// </summary>
		public bool AddEventRecord(int n2_event_type, int n2_event_sub_type, int n2_controller_address, short n2_pci_number, string n2_card_number, int n2_caller_data_source, string n2_caller_data_value, int n2_caller_data_type, int n2_input_id, int n2_output_id, int n2_door_id)
		{
			EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.AddEventRecord(
					(Net2Base.Net2Proxy.EventViewEnums.Net2EventTypes)n2_event_type,
					(Net2Base.Net2Proxy.EventViewEnums.Net2EventSubTypes)n2_event_sub_type,
					n2_controller_address, n2_pci_number, n2_card_number, n2_caller_data_source, n2_caller_data_value, n2_caller_data_type, n2_input_id, n2_output_id, n2_door_id);
			}
		}

		/// <summary>
		/// Uses the network-instruction subtype with zero PCI, caller and IO values and null card
		/// and caller data. The first argument fills the controller address slot.
		/// </summary>
		private bool AddDoorEvent(int n2_controller_address, Net2Base.Net2Proxy.EventViewEnums.Net2EventTypes n2_event_type)
		{
			return this.AddEventRecord(n2_event_type, Net2Base.Net2Proxy.EventViewEnums.Net2EventSubTypes.WithNetworkInstruction, n2_controller_address, (short)0, (string)null, 0, (string)null, 0, 0, 0, 0);
		}

		#endregion

		#region Clocking

		/// <summary>
		/// Chooses the clock-in or clock-out proxy call. The proxy's result is not returned.
		/// </summary>
		public void AddClockRecord(int n2_user_id, bool n2_clock_in)
		{
			EnsureConnected();
			lock (this.syncRoot)
			{
				if (n2_clock_in)
				{
					this.proxyClient.AddClockInRecord(n2_user_id);
				}
				else
				{
					this.proxyClient.AddClockOutRecord(n2_user_id);
				}
			}
		}

		/// <summary>
		/// Formats the day into a fixed query template and passes it to QueryLogRecords. n2_utc is
		/// forwarded to the time reader; the next two methods follow the same pattern with a range
		/// and a user id.
		/// </summary>
		public List<Net2Base.DAO.Net2LogRecord> GetLogRecordsForDay(DateTime n2_day, bool n2_utc = false)
		{
			string sqlFromTime = string.Format(
				StringTable.CachedText1050(),
				n2_day
			);
			return this.QueryLogRecords(sqlFromTime, n2_utc);
		}

		public List<Net2Base.DAO.Net2LogRecord> GetLogRecordsBetween(DateTime n2_from, DateTime n2_to, bool n2_utc = false)
		{
			string sqlFromTime = string.Format(
				StringTable.CachedText1051(),
				n2_from,
				n2_to
			);
			return this.QueryLogRecords(sqlFromTime, n2_utc);
		}

		public List<Net2Base.DAO.Net2LogRecord> GetLogRecordsForUser(int n2_user_id, bool n2_utc = false)
		{
			string sqlFromTime = string.Format(
				StringTable.CachedText1052(),
				n2_user_id
			);
			return this.QueryLogRecords(sqlFromTime, n2_utc);
		}

		/// <summary>
		/// Maps each row by position into a Net2LogRecord, so every template must return these
		/// sixteen columns in this order. Time, user id, serial, sub address, event type and
		/// subtype and card number use the nullable readers, and the utc flag goes to the time
		/// reader. Throws when HasRows rejects the result.
		/// </summary>
		private List<Net2Base.DAO.Net2LogRecord> QueryLogRecords(String query, Boolean utc)
		{
			List<Net2Base.DAO.Net2LogRecord> result = new List<Net2Base.DAO.Net2LogRecord>();
			DataSet logrecords = this.QueryDb<Net2Base.Net2Proxy.ProxyGetLogRecords>(query);
			if (!RowValueReader.HasRows(logrecords, true))
			{
				throw new ConfigurationException(string.Format(
					StringTable.CachedText1053()
				));
			}
			foreach (DataRow logrecord in logrecords.Tables[0].Rows)
			{
				Net2Base.DAO.Net2LogRecord record = new Net2Base.DAO.Net2LogRecord
				{
					EventID = RowValueReader.GetInt(logrecord, 0, -1),
					EventTime = RowValueReader.GetNullableDateTime(logrecord, 1, utc),
					UserID = RowValueReader.GetNullableInt(logrecord, 2),
					FirstName = RowValueReader.GetString(logrecord, 3),
					MiddleName = RowValueReader.GetString(logrecord, 4),
					Surname = RowValueReader.GetString(logrecord, 5),
					SerialNumber = RowValueReader.GetNullableInt(logrecord, 6),
					SubAddress = RowValueReader.GetNullableInt(logrecord, 7),
					PeripheralName = RowValueReader.GetString(logrecord, 8),
					EventTypeID = RowValueReader.GetNullableInt(logrecord, 9),
					EventTypeDescription = RowValueReader.GetString(logrecord, 10),
					EventSubTypeID = RowValueReader.GetNullableInt(logrecord, 11),
					EventSubTypeDescription = RowValueReader.GetString(logrecord, 12),
					EventDetails = RowValueReader.GetString(logrecord, 13),
					CardNumber = RowValueReader.GetNullableInt(logrecord, 14),
					DeviceDeleted = RowValueReader.GetInt(logrecord, 15, 0)
				};
				result.Add(record);
			}
			return result;
		}
		#endregion

		#region Timesheets

		/// <summary>
		/// Queries the server on every read. It is true when RowValueReader.HasRows accepts the
		/// result of the device query.
		/// </summary>
		public bool IsTimesheetEnabled
		{
			get
			{
				string getDevicesQuery = StringTable.CachedText1054();
				return RowValueReader.HasRows(this.QueryDb<Dictionary<string, string>>(getDevicesQuery), false);
			}
		}

		/// <summary>
		/// Returns the proxy's per-user timesheet map for the operator, or throws with the last
		/// error when the proxy returns nothing.
		/// </summary>
		public Dictionary<int, Net2Base.Net2Proxy.ITimesheetUsersDetailView> GetTimesheetUsersDetail(int n2_operator_id)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.ITimesheetUsersDetail tud = this.proxyClient.ViewTimesheetUsersDetail(n2_operator_id);
				if (tud == null)
				{
					throw new ConfigurationException(string.Format(
						StringTable.CachedText1055(),
						n2_operator_id) + StringTable.CachedText925() + this.GetLastError + StringTable.GetString285()
					);
				}
				return tud.TimesheetUsersDetailList();
			}
		}

		#endregion

		#region Silence alarms

		public bool SilenceAlarms(int[] n2_alarm_ids)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.SilenceAlarm(n2_alarm_ids);
			}
		}

		#endregion

		#region Divisions

		/// <summary>
		/// Throws with the last error when the proxy returns no department set.
		/// </summary>
		public DataSet GetDepartments()
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				DataSet ds = this.proxyClient.ViewDepartments();
				if (ds == null)
				{
					throw new ConfigurationException(StringTable.CachedText1056() + this.GetLastError + StringTable.GetString285());
				}
				return ds;
			}
		}

		/// <summary>
		/// Formats the id into the template and returns the first cell as a string. No row throws
		/// with the id; GetDepartmentNameById works the same way.
		/// </summary>
		public string GetDepartmentName(int n2_operator_id)
		{
			string getUserDivisionNameQuery = string.Format(
				StringTable.CachedText1057(),
				n2_operator_id
			);
			DataSet dsDepartmentName = this.QueryDb<Net2Base.Net2Proxy.ProxyGetUserDepartmentName>(getUserDivisionNameQuery);
			if (dsDepartmentName == null || dsDepartmentName.Tables.Count < 1 || dsDepartmentName.Tables[0].Rows.Count < 1)
			{
				throw new ConfigurationException(string.Format(
					StringTable.CachedText1058(),
					n2_operator_id
				));
			}
			return (string)dsDepartmentName.Tables[0].Rows[0][0];
		}

		public bool AddDepartment(string n2_department_name)
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.AddDepartment(n2_department_name);
			}
		}

		public string GetDepartmentNameById(int n2_department_id)
		{
			string getUserDepartmentNameQuery = string.Format(
				StringTable.CachedText1059(),
				n2_department_id
			);
			DataSet dsDepartmentName = this.QueryDb<Net2Base.Net2Proxy.ProxyGetUserDepartmentName>(getUserDepartmentNameQuery);
			if (dsDepartmentName == null || dsDepartmentName.Tables.Count < 1 || dsDepartmentName.Tables[0].Rows.Count < 1)
			{
				throw new ConfigurationException(string.Format(
					StringTable.CachedText1060(),
					n2_department_id
				));
			}
			return (string)dsDepartmentName.Tables[0].Rows[0][0];
		}

		public bool UpdateDepartment(int n2_department_id, string n2_department_name)
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.UpdateDepartment(n2_department_id, n2_department_name);
			}
		}

		/// <summary>
		/// If the name contains the GetString176 text but not the GetString177 text, every
		/// GetString176 occurrence is replaced by GetString177 before the lookup. The name is then
		/// quote-escaped. No match throws, and the first cell is cast to int.
		/// </summary>
		public int GetDepartmentId(string n2_department_name)
		{
			if (!n2_department_name.Contains(StringTable.GetString177()) && n2_department_name.Contains(StringTable.GetString176()))
			{
				n2_department_name = n2_department_name.Replace(StringTable.GetString176(), StringTable.GetString177());
			}
			string getUserDivisionIDQuery = string.Format(
				StringTable.CachedText1061(),
				EscapeSqlText(n2_department_name)
			);
			DataSet dsDivisionId = this.QueryDb<Net2Base.Net2Proxy.ProxyGetDepartmentID>(getUserDivisionIDQuery);
			if (dsDivisionId == null || dsDivisionId.Tables.Count < 1 || dsDivisionId.Tables[0].Rows.Count < 1)
			{
				throw new ConfigurationException(string.Format(
					StringTable.CachedText1062(),
					n2_department_name
				));
			}
			return (int)dsDivisionId.Tables[0].Rows[0][0];
		}

		public bool DeleteDepartment(int n2_department_id)
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.DeleteDepartment(n2_department_id);
			}
		}
		#endregion

		#region Card User Management

		/// <summary>
		/// Short form with no picture and no photo, so it always takes the non-photo proxy path of
		/// the overload below.
		/// </summary>
		public bool AddUserRecord(
			int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user,
			string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone,
			string n2_extension, string n2_pin, DateTime n2_activation_date, bool n2_active,
			string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data)
		{
			return AddUserRecord(
				n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user,
				n2_first_name, n2_middle_name, n2_surname, n2_telephone,
				n2_extension, n2_pin, null, n2_activation_date, n2_active,
				n2_fax, n2_expiry_date, n2_custom_data, (Image)null
			);
		}

		/// <summary>
		/// With a photo, a null first name becomes empty and the photo overload is called with an
		/// extra false flag. Without a photo, the plain overload is called. Both pass 0 for last
		/// date and last time.
		/// </summary>
		public bool AddUserRecord(
			int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user,
			string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone,
			string n2_extension, string n2_pin, string n2_picture, DateTime n2_activation_date, bool n2_active,
			string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data, Image n2_photo)
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				if (n2_photo != null)
				{
					if (n2_first_name == null)
					{
						n2_first_name = string.Empty;
					}
					return this.proxyClient.AddUserRecord(
						n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension,
						n2_pin, n2_picture, n2_activation_date, 0, 0, n2_active, n2_fax, n2_expiry_date, n2_custom_data, n2_photo, false
					);
				}
				else
				{
					return this.proxyClient.AddUserRecord(
						n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension,
						n2_pin, n2_picture, n2_activation_date, 0, 0, n2_active, n2_fax, n2_expiry_date, n2_custom_data
					);
				}
			}
		}

		/// <summary>
		/// Delegates to the user's GetCustomFieldValuesNoZero, the same array the user update
		/// methods send.
		/// </summary>
		public string[] GetCustomFieldValues(Net2Base.DAO.Net2UserInfo user)
		{
			return user.GetCustomFieldValuesNoZero();
		}

		/// <summary>
		/// Returns the shared static array itself, so a caller that writes into it changes it for
		/// every instance.
		/// </summary>
		public static string[] CustomFieldNames
		{
			get
			{
				return customFieldNames;
			}
		}

		/// <summary>
		/// Copies each listed field of the view into a new Net2UserInfo. A null view gives an info
		/// object with default values.
		/// </summary>
		private static Net2Base.DAO.Net2UserInfo ToUserInfo(Net2Base.Net2Proxy.IUserView view)
		{
			Net2Base.DAO.Net2UserInfo info = new Net2Base.DAO.Net2UserInfo();
			if (view != null)
			{
				info.AccessLevelId = view.AccessLevelId;
				info.AccessLevelName = view.AccessLevel;
				info.ActivationDate = view.ActivationDate;
				info.Active = view.Active;
				info.AlarmUser = view.AlarmUser;
				info.AntiPassbackUser = view.AntiPassbackUser;
				info.DepartmentId = view.DepartmentId;
				info.DepartmentName = view.Department;
				info.ExpiryDate = view.ExpiryDate;
				info.Extension = view.Extension;
				info.Fax = view.Fax;
				info.Field10_50 = view.Field10_50;
				info.Field11_50 = view.Field11_50;
				info.Field12_50 = view.Field12_50;
				info.Field13_Memo = view.Field13_Memo;
				info.Field14_50 = view.Field14_50;
				info.Field1_100 = view.Field1_100;
				info.Field2_100 = view.Field2_100;
				info.Field3_50 = view.Field3_50;
				info.Field4_50 = view.Field4_50;
				info.Field5_50 = view.Field5_50;
				info.Field6_50 = view.Field6_50;
				info.Field7_50 = view.Field7_50;
				info.Field8_50 = view.Field8_50;
				info.Field9_50 = view.Field9_50;
				info.FirstName = view.FirstName;
				info.MiddleName = view.MiddleName;
				info.PinCode = view.PIN;
				info.Surname = view.Surname;
				info.Telephone = view.Telephone;
				info.UserId = view.UserId;
			}
			return info;
		}

		/// <summary>
		/// Fifteen slots matching the custom data layout: index 0 plus fields 1 to 14.
		/// </summary>
		public string[] EmptyCustomFields()
		{
			// Pre-fill unused fields with null
			return new string[] { null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
		}

		/// <summary>
		/// Lower-cases each key and matches it against fixed texts; each known key fills one index
		/// from 1 to 14, and index 0 stays null. A null Item1 throws on ToLower.
		/// </summary>
		public string[] MapCustomFields(List<Tuple<string, string>> fields)
		{
			string[] result = this.EmptyCustomFields();

			// Only the last encountered value is used
			foreach (Tuple<string, string> pair in fields)
			{
				string key = pair.Item1.ToLower();
				if (key == StringTable.CachedText933())
				{
					result[1] = pair.Item2;
				}
				else if (key == StringTable.CachedText934())
				{
					result[2] = pair.Item2;
				}
				else if (key == StringTable.CachedText1067())
				{
					result[3] = pair.Item2;
				}
				else if (key == StringTable.CachedText1068())
				{
					result[4] = pair.Item2;
				}
				else if (key == StringTable.CachedText1069())
				{
					result[5] = pair.Item2;
				}
				else if (key == StringTable.CachedText1070())
				{
					result[6] = pair.Item2;
				}
				else if (key == StringTable.CachedText1071())
				{
					result[7] = pair.Item2;
				}
				else if (key == StringTable.CachedText1072())
				{
					result[8] = pair.Item2;
				}
				else if (key == StringTable.CachedText1073())
				{
					result[9] = pair.Item2;
				}
				else if (key == StringTable.CachedText1063())
				{
					result[10] = pair.Item2;
				}
				else if (key == StringTable.CachedText1064())
				{
					result[11] = pair.Item2;
				}
				else if (key == StringTable.CachedText1065())
				{
					result[12] = pair.Item2;
				}
				else if (key == StringTable.CachedText1074())
				{
					result[13] = pair.Item2;
				}
				else if (key == StringTable.CachedText1066())
				{
					result[14] = pair.Item2;
				}
				//ignore all unknown fields
			}
			return result;
		}

		/// <summary>
		/// Builds the fifteen-entry custom data array from a view: index 0 is null and indexes 1 to
		/// 14 follow Field1 to Field14 in order.
		/// </summary>
		private string[] GetCustomFieldArray(Net2Base.Net2Proxy.IUserView user)
		{
			return new string[]{
			null,
			user.Field1_100,
			user.Field2_100,
			user.Field3_50,
			user.Field4_50,
			user.Field5_50,
			user.Field6_50,
			user.Field7_50,
			user.Field8_50,
			user.Field9_50,
			user.Field10_50,
			user.Field11_50,
			user.Field12_50,
			user.Field13_Memo,
			user.Field14_50
		};
		}

		public string[] GetCustomFields(Net2Base.Net2Proxy.IUserView user)
		{
			return this.GetCustomFieldArray(user);
		}

		/// <summary>
		/// Replaces a user's individual reader areas and keeps the rest of the record as read from
		/// the server. Only views with a timezone id above 0 become area rows. The first update
		/// sets access level 0 and its result is ignored; the second sends an empty access level
		/// table with the new areas. A user that cannot be found returns true with nothing changed.
		/// </summary>
		public bool ResetUserReaderAreas(int n2_user_id, List<Net2Base.DAO.ReaderAreaView> areaViews)
		{
			Net2Base.Net2Proxy.IUserView userView = this.GetUserView(n2_user_id, false, false);
			if (userView != null)
			{
				string[] customData = this.GetCustomFieldArray(userView);
				Net2Base.Net2Proxy.IndividualReaderAreasSet.IndividualReaderAreasDataTable indivReaderAreas = new Net2Base.Net2Proxy.IndividualReaderAreasSet.IndividualReaderAreasDataTable();

				//Assign new individual reader areas as permitted.
				foreach (Net2Base.DAO.ReaderAreaView view in areaViews)
				{
					if (view.TimezoneId > 0)
					{
						indivReaderAreas.AddIndividualReaderAreasRow(view.AreaId, view.ReaderAreaName, view.TimezoneId);
					}
				}

				//Forcibly reset access levels for user
				Net2Base.Net2Proxy.AccessLevelsSet.AccessLevelDataTable accessLevels = new Net2Base.Net2Proxy.AccessLevelsSet.AccessLevelDataTable();

				this.proxyClient.UpdateUserRecord(
					n2_user_id, 0, userView.DepartmentId, userView.AntiPassbackUser, userView.AlarmUser,
					userView.FirstName, userView.MiddleName, userView.Surname, userView.Telephone, userView.Extension,
					userView.PIN, (string)null, userView.ActivationDate, userView.Active, userView.Fax,
					userView.ExpiryDate, customData
				);

				return this.proxyClient.UpdateUserRecord(
					n2_user_id, accessLevels, indivReaderAreas, userView.DepartmentId, userView.AntiPassbackUser,
					userView.AlarmUser, userView.FirstName, userView.MiddleName, userView.Surname, userView.Telephone,
					userView.Extension, userView.PIN, (string)null, userView.ActivationDate, userView.Active,
					userView.Fax, userView.ExpiryDate, customData, false
				);
			}
			return true;
		}

		/// <summary>
		/// Same two-step update as ResetUserReaderAreas, with the record data taken from the info
		/// object. ActivationDate and ExpiryDate must have values, because .Value throws otherwise.
		/// </summary>
		public bool ReplaceUserReaderAreas(Net2Base.DAO.Net2UserInfo user, List<Net2Base.DAO.ReaderAreaView> areaViews)
		{
			string[] customData = this.GetCustomFieldValues(user);
			Net2Base.Net2Proxy.IndividualReaderAreasSet.IndividualReaderAreasDataTable indivReaderAreas = new Net2Base.Net2Proxy.IndividualReaderAreasSet.IndividualReaderAreasDataTable();

			//Assign new individual reader areas as permitted.
			foreach (Net2Base.DAO.ReaderAreaView view in areaViews)
			{
				if (view.TimezoneId > 0)
				{
					indivReaderAreas.AddIndividualReaderAreasRow(view.AreaId, view.ReaderAreaName, view.TimezoneId);
				}
			}

			//Forcibly reset access levels for user
			Net2Base.Net2Proxy.AccessLevelsSet.AccessLevelDataTable accessLevels = new Net2Base.Net2Proxy.AccessLevelsSet.AccessLevelDataTable();

			this.proxyClient.UpdateUserRecord(
				user.UserId, 0, user.DepartmentId, user.AntiPassbackUser, user.AlarmUser,
				user.FirstName, user.MiddleName, user.Surname, user.Telephone, user.Extension,
				user.PinCode, (string)null, user.ActivationDate.Value, user.Active, user.Fax,
				user.ExpiryDate.Value, customData
			);

			return this.proxyClient.UpdateUserRecord(
				user.UserId, accessLevels, indivReaderAreas, user.DepartmentId, user.AntiPassbackUser,
				user.AlarmUser, user.FirstName, user.MiddleName, user.Surname, user.Telephone,
				user.Extension, user.PinCode, (string)null, user.ActivationDate.Value, user.Active,
				user.Fax, user.ExpiryDate.Value, customData, false
			);
		}

		/// <summary>
		/// Creates the user with an empty access level table and the reader areas whose timezone id
		/// is above 0. A returned id above 0 is written into user.UserId; 0 or below throws with
		/// the user's full name and the last error. ActivationDate and ExpiryDate must be set.
		/// </summary>
		public void AddUser(Net2Base.DAO.Net2UserInfo user, List<Net2Base.DAO.ReaderAreaView> areaViews, Image userimage = null)
		{
			string[] customData = this.GetCustomFieldValues(user);
			Net2Base.Net2Proxy.IndividualReaderAreasSet.IndividualReaderAreasDataTable indivReaderAreas = new Net2Base.Net2Proxy.IndividualReaderAreasSet.IndividualReaderAreasDataTable();

			//Assign new individual reader areas as permitted.
			foreach (Net2Base.DAO.ReaderAreaView view in areaViews)
			{
				if (view.TimezoneId > 0)
				{
					indivReaderAreas.AddIndividualReaderAreasRow(view.AreaId, view.ReaderAreaName, view.TimezoneId);
				}
			}

			//Forcibly reset access levels for user
			Net2Base.Net2Proxy.AccessLevelsSet.AccessLevelDataTable accessLevels = new Net2Base.Net2Proxy.AccessLevelsSet.AccessLevelDataTable();
			int newUserId = this.AddAdvancedPermissionsUser(
				accessLevels, indivReaderAreas, user.DepartmentId, user.AntiPassbackUser, user.AlarmUser,
				user.FirstName, user.MiddleName, user.Surname, user.Telephone, user.Extension,
				user.PinCode, (string)null, user.ActivationDate.Value, 0, 0,
				user.Active, user.Fax, user.ExpiryDate.Value, customData, false, userimage
			);

			if (newUserId > 0)
			{
				user.UserId = newUserId;
			}
			else
			{
				throw new ConfigurationException(string.Format(
					StringTable.CachedText1075(),
					user.GetFullName(true), this.GetLastError
				));
			}
		}


		/// <summary>
		/// Add new advanced permissions user
		/// </summary>
		/// <param name="n2_custom_data">Values to fill custom user fields.</param>
		/// <returns>Value or -1 on failure to create user</returns>
		public int AddAdvancedPermissionsUser(Net2Base.Net2Proxy.AccessLevelsSet.AccessLevelDataTable n2_access_levels, Net2Base.Net2Proxy.IndividualReaderAreasSet.IndividualReaderAreasDataTable n2_reader_areas, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, string n2_picture, DateTime n2_activation_date, int n2_last_date, int n2_last_time, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data, bool silent_pin_error, Image photo = null)
		{
			// Without a photo, the picture argument is forwarded. With a photo, the picture is
			// sent as null and the photo goes through the photo overload.
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				if (photo == null)
				{
					return this.proxyClient.AddNewAdvancedPermissionsUser(
						n2_access_levels, n2_reader_areas, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension,
						n2_pin, n2_picture, n2_activation_date, n2_last_date, n2_last_time, n2_active, n2_fax, n2_expiry_date, n2_custom_data, silent_pin_error
					);
				}
				else
				{
					return this.proxyClient.AddNewAdvancedPermissionsUser(
						n2_access_levels, n2_reader_areas, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension,
						n2_pin, (string)null, n2_activation_date, n2_last_date, n2_last_time, n2_active, n2_fax, n2_expiry_date, n2_custom_data, photo, silent_pin_error
					);
				}
			}
		}

		/// <summary>
		/// Forwards with no image and silentPinError false; logPinError keeps its default of true.
		/// </summary>
		public bool UpdateUser(Net2Base.DAO.Net2UserInfo user, List<Net2Base.DAO.ReaderAreaView> areaViews, bool logPinError = true)
		{
			return this.UpdateUser(user, (Image)null, areaViews, false, logPinError);
		}

		/// <summary>
		/// Sends the user's custom fields and the areas with a timezone id above 0 in one update
		/// with an empty access level table. A missing ActivationDate falls back to GetFirstDate,
		/// but ExpiryDate must be set. On a false result, the last error is logged when logPinError
		/// is true, and the result is returned either way.
		/// </summary>
		public bool UpdateUser(Net2Base.DAO.Net2UserInfo user, Image image, List<Net2Base.DAO.ReaderAreaView> areaViews, bool silentPinError = false, bool logPinError = true)
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				string[] current_user_custom_field_values = user.GetCustomFieldValuesNoZero();
				Net2Base.Net2Proxy.IndividualReaderAreasSet.IndividualReaderAreasDataTable individualReaderAreas = new Net2Base.Net2Proxy.IndividualReaderAreasSet.IndividualReaderAreasDataTable();

				foreach (Net2Base.DAO.ReaderAreaView area in areaViews)
				{
					if (area.TimezoneId > 0)
					{
						individualReaderAreas.AddIndividualReaderAreasRow(area.AreaId, area.ReaderAreaName, area.TimezoneId);
					}
				}
				Net2Base.Net2Proxy.AccessLevelsSet.AccessLevelDataTable accessLevels = new Net2Base.Net2Proxy.AccessLevelsSet.AccessLevelDataTable();
				bool r = this.proxyClient.UpdateUserRecord(
					user.UserId, accessLevels, individualReaderAreas,
					user.DepartmentId, user.AntiPassbackUser, user.AlarmUser,
					user.FirstName, user.MiddleName, user.Surname, user.Telephone,
					user.Extension, user.PinCode, (string)null, user.ActivationDate ?? GetFirstDate,
					user.Active, user.Fax, user.ExpiryDate.Value,
					current_user_custom_field_values, image, silentPinError, false
				);

				if (!r & logPinError)
				{
					log.ErrorFormat(
						StringTable.CachedText1076(),
						this.BuildErrorMessage()
					);
				}
				return r;
			}
		}

		/// <summary>
		/// Like the overload above, but the reader areas come from the server through
		/// GetUserReaderAreas instead of from the caller. Both dates must be set, and logPinError
		/// defaults to false here.
		/// </summary>
		public bool UpdateUser(Net2Base.DAO.Net2UserInfo user, Image image, bool silentPinError = false, bool logPinError = false)
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				string[] userCustomFields = user.GetCustomFieldValuesNoZero();
				List<Net2Base.DAO.ReaderAreaView> views = this.GetUserReaderAreas(user.UserId);
				Net2Base.Net2Proxy.IndividualReaderAreasSet.IndividualReaderAreasDataTable individualReaderAreas = new Net2Base.Net2Proxy.IndividualReaderAreasSet.IndividualReaderAreasDataTable();

				foreach (Net2Base.DAO.ReaderAreaView area in views)
				{
					if (area.TimezoneId > 0)
					{
						individualReaderAreas.AddIndividualReaderAreasRow(area.AreaId, area.ReaderAreaName, area.TimezoneId);
					}
				}
				Net2Base.Net2Proxy.AccessLevelsSet.AccessLevelDataTable accessLevels = new Net2Base.Net2Proxy.AccessLevelsSet.AccessLevelDataTable();
				bool r = this.proxyClient.UpdateUserRecord(
					user.UserId, accessLevels, individualReaderAreas,
					user.DepartmentId, user.AntiPassbackUser, user.AlarmUser,
					user.FirstName, user.MiddleName, user.Surname, user.Telephone,
					user.Extension, user.PinCode, (string)null, user.ActivationDate.Value,
					user.Active, user.Fax, user.ExpiryDate.Value,
					userCustomFields, image, silentPinError, false
				);

				if (!r & logPinError)
				{
					log.ErrorFormat(
						StringTable.CachedText1076(),
						this.BuildErrorMessage()
					);
				}
				return r;
			}
		}

		/// <summary>
		/// Update preexisting user. 
		/// </summary>
		/// <remarks>
		/// The preexisting user is identified by its Id. 
		/// </remarks>
		/// <param name="n2_custom_data">
		/// Array of String values containing Custom Field values for 
		/// new user configuration. First entry [0] is ignored as its reserved for future use
		/// </param>
		/// <returns>
		/// True on success, False on failure.
		/// </returns>
		public bool UpdateUserRecord(int n2_user_id, Net2Base.Net2Proxy.AccessLevelsSet.AccessLevelDataTable n2_access_levels, Net2Base.Net2Proxy.IndividualReaderAreasSet.IndividualReaderAreasDataTable n2_reader_areas, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, string n2_photo, DateTime n2_activation_date, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data, bool silent_pin_error)
		{
			// The first call's result is discarded, so only the second call decides the return
			// value.
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				//Called twice: access level set to 0 first, then to the given access level and reader areas.
				this.proxyClient.UpdateUserRecord(
					n2_user_id, 0, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension,
					n2_pin, (string)null, n2_activation_date, n2_active, n2_fax, n2_expiry_date, n2_custom_data
				);

				return this.proxyClient.UpdateUserRecord(
					n2_user_id, n2_access_levels, n2_reader_areas, n2_department_id, n2_anti_passback, n2_alarm_user,
					n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, n2_photo,
					n2_activation_date, n2_active, n2_fax, n2_expiry_date, n2_custom_data, silent_pin_error
				);
			}
		}

		/// <summary>
		/// Photo and silent-update form of the two-step update; the first step still sends no
		/// picture.
		/// </summary>
		public bool UpdateUserRecord(int n2_user_id, Net2Base.Net2Proxy.AccessLevelsSet.AccessLevelDataTable n2_access_levels, Net2Base.Net2Proxy.IndividualReaderAreasSet.IndividualReaderAreasDataTable n2_reader_areas, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, string n2_photo, DateTime n2_activation_date, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data, Image image, bool silent_pin_error, bool silent_update_error)
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				//Called twice: access level set to 0 first, then to the given access level and reader areas.
				this.proxyClient.UpdateUserRecord(
					n2_user_id, 0, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension,
					n2_pin, (string)null, n2_activation_date, n2_active, n2_fax, n2_expiry_date, n2_custom_data
				);

				return this.proxyClient.UpdateUserRecord(n2_user_id, n2_access_levels, n2_reader_areas, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, n2_photo, n2_activation_date, n2_active, n2_fax, n2_expiry_date, n2_custom_data, image, silent_pin_error, silent_update_error);
			}
		}

		/// <summary>
		/// Form that takes an IIndividualReaderAreas object, with the same two steps.
		/// </summary>
		public bool UpdateUserRecord(int n2_user_id, Net2Base.Net2Proxy.IIndividualReaderAreas n2_reader_areas, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, string n2_photo, DateTime n2_activation_date, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data)
		{
			EnsureConnected();
			lock (this.syncRoot)
			{
				//Called twice: access level set to 0 first, then to the given reader areas.
				this.proxyClient.UpdateUserRecord(
					n2_user_id, 0, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension,
					n2_pin, (string)null, n2_activation_date, n2_active, n2_fax, n2_expiry_date, n2_custom_data
				);

				return this.proxyClient.UpdateUserRecord(n2_user_id, n2_reader_areas, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, n2_photo, n2_activation_date, n2_active, n2_fax, n2_expiry_date, n2_custom_data);
			}
		}

		/// <summary>
		/// When an image is sent without a first name, the stored first name is loaded, or empty if
		/// it is also null. Access levels and reader areas come from BuildAccessLevels and
		/// BuildReaderAreas, which copy the user's current advanced sets for ids at or above
		/// AdvancedAccessLevelThreshold. A single update follows, without the level-0 step.
		/// </summary>
		public bool UpdateAdvancedUserRecord(int n2_user_id, int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, string n2_photo, DateTime n2_activation_date, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data, Image image, bool silent_pin_error, bool silent_update_error = false)
		{
			this.EnsureConnected();
			if (image != null && n2_first_name == null)
			{
				Net2Base.Net2Proxy.IUserView user = this.GetUserView(n2_user_id, false, false);
				if (user != null)
				{
					n2_first_name = user.FirstName;
					if (n2_first_name == null)
					{
						n2_first_name = string.Empty;
					}
				}
			}
			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.AccessLevelsSet accessLevels = this.BuildAccessLevels(n2_user_id, n2_access_level);
				Net2Base.Net2Proxy.IndividualReaderAreasSet indReaderArea = this.BuildReaderAreas(n2_user_id, n2_access_level);
				return this.proxyClient.UpdateUserRecord(
					n2_user_id, accessLevels.AccessLevel, indReaderArea.IndividualReaderAreas, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin,
					n2_photo, n2_activation_date, n2_active, n2_fax, n2_expiry_date, n2_custom_data, image, silent_pin_error, silent_update_error
				);
			}
		}

		/// <summary>
		/// Reads timezone and area pairs from columns 0 and 1, defaulting to 0, with the
		/// GetString56 text as the area name. Any exception is logged as a warning and gives null,
		/// not an empty list.
		/// </summary>
		public List<Net2Base.DAO.ReaderAreaView> GetUserReaderAreas(int n2_user_id)
		{
			List<Net2Base.DAO.ReaderAreaView> views = new List<Net2Base.DAO.ReaderAreaView>();
			try
			{
				String individualReaderAreas = string.Format(
					StringTable.CachedText1077(),
					n2_user_id
				);
				DataSet indivAreas = this.QueryDb<Net2Base.Net2Proxy.ProxyGetUsersReaderAreaView>(individualReaderAreas);
				if (RowValueReader.HasRows(indivAreas, true))
				{
					foreach (DataRow areaRow in indivAreas.Tables[0].Rows)
					{
						int tz = RowValueReader.GetInt(areaRow, 0, 0);
						int ar = RowValueReader.GetInt(areaRow, 1, 0);
						Net2Base.DAO.ReaderAreaView view = new Net2Base.DAO.ReaderAreaView
						{
							AreaId = ar,
							ReaderAreaName = StringTable.GetString56(),
							TimezoneId = tz
						};

						views.Add(view);
					}
				}
				return views;
			}
			catch (Exception ex)
			{
				log.WarnFormat(StringTable.CachedText1078(), ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Same as the image overload without photo support: levels and areas come from
		/// BuildAccessLevels and BuildReaderAreas, and one update is sent.
		/// </summary>
		public bool UpdateAdvancedUserRecord(int n2_user_id, int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, DateTime n2_activation_date, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.AccessLevelsSet accessLevels = this.BuildAccessLevels(n2_user_id, n2_access_level);
				Net2Base.Net2Proxy.IndividualReaderAreasSet indReaderArea = this.BuildReaderAreas(n2_user_id, n2_access_level);
				return this.proxyClient.UpdateUserRecord(
					n2_user_id, accessLevels.AccessLevel, indReaderArea.IndividualReaderAreas, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin,
					(string)null, n2_activation_date, n2_active, n2_fax, n2_expiry_date, n2_custom_data, false
				);
			}
		}

		/// <summary>
		/// Dispatches on the access level id. At or above AdvancedAccessLevelThreshold (99999994),
		/// the advanced path copies the user's current advanced sets; below it, the plain proxy
		/// update sets the single level. Example: 12 takes the plain path.
		/// </summary>
		public bool UpdateUserRecord(int n2_user_id, int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, DateTime n2_activation_date, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data)
		{
			if (n2_access_level >= AdvancedAccessLevelThreshold)
			{
				return this.UpdateAdvancedUserRecord(n2_user_id, n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, n2_activation_date, n2_active, n2_fax, n2_expiry_date, n2_custom_data); //Advanced permissions function
			}
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.UpdateUserRecord(
					n2_user_id, n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin,
					(string)null, n2_activation_date, n2_active, n2_fax, n2_expiry_date, n2_custom_data
				);
			}
		}


		/// <summary>
		/// First fills a missing first name from the server when an image is sent, then dispatches
		/// on the threshold like the overload above. The advanced branch holds syncRoot and locks
		/// it again inside UpdateAdvancedUserRecord.
		/// </summary>
		public bool UpdateUserRecord(int n2_user_id, int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, string n2_photo, DateTime n2_activation_date, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data, Image image, bool silent_pin_error, bool silent_update_error = false)
		{
			if (image != null && n2_first_name == null)
			{
				Net2Base.Net2Proxy.IUserView user = this.GetUserView(n2_user_id, false, false);
				if (user != null)
				{
					n2_first_name = user.FirstName;
					if (n2_first_name == null)
					{
						n2_first_name = string.Empty;
					}
				}
			}
			if (n2_access_level >= AdvancedAccessLevelThreshold)
			{
				EnsureConnected();
				lock (this.syncRoot)
				{
					return this.UpdateAdvancedUserRecord(
						n2_user_id, n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin,
						n2_photo, n2_activation_date, n2_active, n2_fax, n2_expiry_date, n2_custom_data, image, silent_pin_error, silent_update_error);
				}
			}
			else
			{
				lock (this.syncRoot)
				{
					return this.proxyClient.UpdateUserRecord(
						n2_user_id, n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin,
						n2_photo, n2_activation_date, n2_active, n2_fax, n2_expiry_date, n2_custom_data, image, silent_pin_error, silent_update_error);
				}
			}
		}

		/// <summary>
		/// Returns the first matching id (first cell cast to int), or -1 when there is none. The
		/// name is quote-escaped.
		/// </summary>
		public int GetUserIdByName(string n2_user_name)
		{
			this.EnsureConnected();
			string getUserIdQuery = string.Format(
				StringTable.CachedText1079(),
				EscapeSqlText(n2_user_name)
			);
			DataSet dsEmployeeId = this.QueryDb<Net2Base.Net2Proxy.ProxyGetUserId>(getUserIdQuery);
			if (dsEmployeeId != null && dsEmployeeId.Tables.Count > 0 && dsEmployeeId.Tables[0].Rows.Count > 0)
			{
				return (int)dsEmployeeId.Tables[0].Rows[0][0];
			}
			return -1;
		}

		/// <summary>
		/// Only the first row is taken, so the array holds at most one id, or none when nothing
		/// matches.
		/// </summary>
		public int[] GetUserIdsByPersonnelNumber(int n2_personnel_no)
		{
			this.EnsureConnected();
			List<int> matching_users = new List<int>();
			string getUserIdByPNumberQuery = string.Format(
				StringTable.CachedText1080(),
				n2_personnel_no
			);
			DataSet dsEmployeeId = this.QueryDb<Net2Base.Net2Proxy.ProxyGetUserId>(getUserIdByPNumberQuery);
			if (dsEmployeeId != null && dsEmployeeId.Tables.Count > 0 && dsEmployeeId.Tables[0].Rows.Count > 0)
			{
				matching_users.Add((int)dsEmployeeId.Tables[0].Rows[0][0]);
			}

			return matching_users.ToArray();
		}

		/// <summary>
		/// User id of the card (not reported lost), -1 if none
		/// </summary>
		public int GetUserIdByCardNumber(string n2_card_number)
		{
			// A card number that does not parse as a long leaves card_number at 0, and the query
			// then searches for card 0.
			this.EnsureConnected();
			long card_number;
			long.TryParse(n2_card_number, out card_number);
			DataSet dsUserId = this.QueryDb<Net2Base.Net2Proxy.ProxyGetUserId>(string.Format(
				"SELECT TOP 1 UserID FROM Cards WHERE CardNumber = {0} AND LostCard = 0", card_number));
			if (dsUserId != null && dsUserId.Tables.Count > 0 && dsUserId.Tables[0].Rows.Count > 0)
			{
				return (int)dsUserId.Tables[0].Rows[0][0];
			}
			return -1;
		}

		/// <summary>
		/// Ids of the active users with this PIN
		/// </summary>
		public int[] GetUserIdsByPin(int n2_pin)
		{
			// The PIN arrives as an int, so leading zeros are lost: 0123 is searched as '123'.
			// Every matching row is returned, which matters when duplicate PINs are allowed.
			this.EnsureConnected();
			List<int> matching_users = new List<int>();
			DataSet dsUserId = this.QueryDb<Net2Base.Net2Proxy.ProxyGetUserId>(string.Format(
				"SELECT UserID FROM UsersEx WHERE PIN = '{0}' AND Active = 1", n2_pin));
			if (dsUserId != null && dsUserId.Tables.Count > 0)
			{
				foreach (DataRow row in dsUserId.Tables[0].Rows)
				{
					matching_users.Add((int)row[0]);
				}
			}
			return matching_users.ToArray();
		}

		/// <summary>
		/// Create a new standard user record
		/// </summary>
		/// <param name="n2_access_level">Access Level ID</param>
		/// <param name="n2_department_id">Department ID</param>
		/// <param name="n2_anti_passback">Employee subject to anti-passback rules</param>
		/// <param name="n2_alarm_user">Employee allowed to silence alarms</param>
		/// <param name="n2_first_name">First name</param>
		/// <param name="n2_middle_name">Middle names</param>
		/// <param name="n2_surname">Last name</param>
		/// <param name="n2_pin">PIN code</param>
		/// <param name="n2_activation_date">Date of validity start</param>
		/// <param name="n2_active">Card active (yes)/inactive (no)</param>
		/// <returns>integer User Id for staff member created.</returns>
		public int AddNewUser(int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, DateTime n2_activation_date, bool n2_active, string n2_fax, DateTime n2_expiry_date)
		{
			// Forwards to the 17-parameter overload with zero last date and time and null custom
			// data.
			return this.AddNewUser(
				n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, n2_activation_date, 0,
				0, n2_active, n2_fax, n2_expiry_date, (string[])null
			);
		}

		/// <summary>
		/// Same forwarding, keeping the caller's custom data.
		/// </summary>
		public int AddNewUser(int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, DateTime n2_activation_date, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data)
		{
			return this.AddNewUser(
				n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, n2_activation_date, 0, 0, n2_active,
				n2_fax, n2_expiry_date, n2_custom_data
			);
		}

		/// <summary>
		/// Uses AddAdvancedUser when advanced permissions were detected at connect time, otherwise
		/// the plain proxy call. A negative id throws with the last error; 0 is returned as it is.
		/// </summary>
		public int AddNewUser(int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, DateTime n2_activation_date, int n2_last_date, int n2_last_time, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data)
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				int result;
				if (this.advancedPermissions)
				{
					result = this.AddAdvancedUser(
						n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, n2_activation_date, n2_last_date, n2_last_time,
						n2_active, n2_fax, n2_expiry_date, n2_custom_data
					);
				}
				else
				{
					result = this.proxyClient.AddNewUser(
						n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, (string)null, n2_activation_date,
						n2_last_date, n2_last_time, n2_active, n2_fax, n2_expiry_date, n2_custom_data
					);
				}

				if (result < 0)
				{
					throw new ConfigurationException(StringTable.CachedText1081() + this.BuildErrorMessage());
				}

				return result;
			}
		}

		/// <summary>
		/// Create a new standard user record with a photo
		/// </summary>
		/// <param name="n2_custom_data">String array of custom field equivalent values to assign (15 entries expected)</param>
		/// <param name="photo">Photo of employee</param>
		/// <returns>integer User Id for staff member created.</returns>
		public int AddNewUser(int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, string n2_picture, DateTime n2_activation_date, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data, Image photo, bool silent_pin_error = false)
		{
			// Photo form of the same dispatch. A null first name becomes empty, and last date and
			// time are sent as 0.
			this.EnsureConnected();
			if (n2_first_name == null)
			{
				n2_first_name = string.Empty;
			}
			lock (this.syncRoot)
			{
				int result;
				if (this.advancedPermissions)
				{
					result = this.AddAdvancedUser(
						n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, n2_picture, n2_activation_date,
						n2_active, n2_fax, n2_expiry_date, n2_custom_data, photo, silent_pin_error
					);
				}
				else
				{
					result = this.proxyClient.AddNewUser(
						n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, n2_picture, n2_activation_date,
						0, 0, n2_active, n2_fax, n2_expiry_date, n2_custom_data, photo, silent_pin_error
					);
				}

				if (result < 0)
				{
					throw new ConfigurationException(StringTable.CachedText1081() + this.BuildErrorMessage());
				}

				return result;
			}
		}

		/// <summary>
		/// Create a new advanced permissions user record
		/// </summary>
		/// <param name="n2_reader_areas">Individual reader area access permissions for this user</param>
		/// <param name="n2_custom_data">Field values for custom user fields.</param>
		/// <returns>return integer User Id for staff member created.</returns>
		public int AddNewUser(Net2Base.Net2Proxy.IIndividualReaderAreas n2_reader_areas, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, int n2_last_date, int n2_last_time, DateTime n2_activation_date, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data)
		{
			// Sends the reader areas object directly without EnsureConnected, with the GetString56
			// text as the picture. A negative id throws.
			int newUserId = 0;
			lock (this.syncRoot)
			{
				newUserId = this.proxyClient.AddNewUser(
					n2_reader_areas, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin,
					StringTable.GetString56(), n2_activation_date, n2_last_date, n2_last_time, n2_active, n2_fax, n2_expiry_date, n2_custom_data);
			}
			if (newUserId < 0)
			{
				throw new ConfigurationException(StringTable.CachedText1081() + this.BuildErrorMessage());
			}
			return newUserId;
		}

		/// <summary>
		/// Fullest standard overload: carries last date, last time, photo and the PIN-error flag
		/// into either path.
		/// </summary>
		public int AddNewUser(int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, string n2_picture, DateTime n2_activation_date, int n2_last_date, int n2_last_time, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data, Image photo, bool silent_pin_error = false)
		{
			EnsureConnected();
			if (n2_first_name == null)
			{
				n2_first_name = string.Empty;
			}
			lock (this.syncRoot)
			{
				int result;
				if (this.advancedPermissions)
				{
					result = this.AddAdvancedUser(
						n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, n2_picture, n2_activation_date,
						n2_last_date, n2_last_time, n2_active, n2_fax, n2_expiry_date, n2_custom_data, photo, silent_pin_error);
				}
				else
				{
					result = this.proxyClient.AddNewUser(
						n2_access_level, n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, n2_picture, n2_activation_date,
						n2_last_date, n2_last_time, n2_active, n2_fax, n2_expiry_date, n2_custom_data, photo, silent_pin_error);
				}

				if (result < 0)
				{
					throw new ConfigurationException(StringTable.CachedText1081() + this.BuildErrorMessage());
				}

				return result;
			}
		}

		/// <summary>
		/// Wraps the single access level id in a one-row access level table named with the
		/// GetString56 text, and sends an empty reader area set.
		/// </summary>
		private int AddAdvancedUser(int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, DateTime n2_activation_date, int n2_last_date, int n2_last_time, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data)
		{
			Net2Base.Net2Proxy.AccessLevelsSet accessLevels = new Net2Base.Net2Proxy.AccessLevelsSet();
			accessLevels.AccessLevel.AddAccessLevelRow(n2_access_level, StringTable.GetString56());
			Net2Base.Net2Proxy.IndividualReaderAreasSet individualReaderAreas = new Net2Base.Net2Proxy.IndividualReaderAreasSet();
			lock (this.syncRoot)
			{
				return this.proxyClient.AddNewAdvancedPermissionsUser(
					accessLevels.AccessLevel, individualReaderAreas.IndividualReaderAreas,
					n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, (string)null, n2_activation_date,
					n2_last_date, n2_last_time, n2_active, n2_fax, n2_expiry_date, n2_custom_data, false
				);
			}
		}

		/// <summary>
		/// Photo form of the wrapper. The picture argument is not forwarded; null is sent in its
		/// place and the photo goes separately.
		/// </summary>
		private int AddAdvancedUser(int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, string n2_picture, DateTime n2_activation_date, int n2_last_date, int n2_last_time, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data, Image photo, bool silent_pin_error = false)
		{
			Net2Base.Net2Proxy.AccessLevelsSet accessLevels = new Net2Base.Net2Proxy.AccessLevelsSet();
			accessLevels.AccessLevel.AddAccessLevelRow(n2_access_level, StringTable.GetString56());
			Net2Base.Net2Proxy.IndividualReaderAreasSet individualReaderAreas = new Net2Base.Net2Proxy.IndividualReaderAreasSet();
			if (n2_first_name == null)
			{
				n2_first_name = string.Empty;
			}
			lock (this.syncRoot)
			{
				return this.proxyClient.AddNewAdvancedPermissionsUser(
					accessLevels.AccessLevel, individualReaderAreas.IndividualReaderAreas,
					n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, (string)null, n2_activation_date,
					n2_last_date, n2_last_time, n2_active, n2_fax, n2_expiry_date, n2_custom_data, photo, silent_pin_error
				);
			}
		}

		/// <summary>
		/// Same as the photo form, with last date and last time fixed at 0.
		/// </summary>
		private int AddAdvancedUser(int n2_access_level, int n2_department_id, bool n2_anti_passback, bool n2_alarm_user, string n2_first_name, string n2_middle_name, string n2_surname, string n2_telephone, string n2_extension, string n2_pin, string n2_picture, DateTime n2_activation_date, bool n2_active, string n2_fax, DateTime n2_expiry_date, string[] n2_custom_data, Image photo, bool silent_pin_error = false)
		{
			Net2Base.Net2Proxy.AccessLevelsSet accessLevels = new Net2Base.Net2Proxy.AccessLevelsSet();
			accessLevels.AccessLevel.AddAccessLevelRow(n2_access_level, StringTable.GetString56());
			Net2Base.Net2Proxy.IndividualReaderAreasSet individualReaderAreas = new Net2Base.Net2Proxy.IndividualReaderAreasSet();
			if (n2_first_name == null)
			{
				n2_first_name = string.Empty;
			}
			lock (this.syncRoot)
			{
				return this.proxyClient.AddNewAdvancedPermissionsUser(
					accessLevels.AccessLevel, individualReaderAreas.IndividualReaderAreas,
					n2_department_id, n2_anti_passback, n2_alarm_user, n2_first_name, n2_middle_name, n2_surname, n2_telephone, n2_extension, n2_pin, (string)null, n2_activation_date,
					0, 0, n2_active, n2_fax, n2_expiry_date, n2_custom_data, photo, silent_pin_error
				);
			}
		}

		/// <summary>
		/// Create a simple access level definition
		/// </summary>
		/// <param name="n2_user_id">User ID</param>
		/// <param name="n2_access_level_id">Access Level ID</param>
		/// <returns>AccessLevels data schema</returns>
		private Net2Base.Net2Proxy.AccessLevelsSet BuildAccessLevels(int n2_user_id, int n2_access_level_id)
		{
			//Create access level(s) to user
			Net2Base.Net2Proxy.AccessLevelsType access_levels = new Net2Base.Net2Proxy.AccessLevelsType();
			// At or above the threshold, the user's current advanced access levels are fetched and
			// copied row by row (id from column 0, name from column 1), so the passed id only
			// selects this path. Below it, one row with that id and the GetString56 text as name
			// is created. Example: 99999994 copies the stored levels, and 12 gives one row with id
			// 12.
			Net2Base.Net2Proxy.AccessLevelsSet access_levels_values = access_levels.AccessLevelsDataSource;

			if (n2_access_level_id >= AdvancedAccessLevelThreshold)
			{
				DataSet al = null;
				lock (this.syncRoot)
				{
					Net2Base.Net2Proxy.IAccessLevels accessLevels = this.proxyClient.ViewUserAccessLevelsAdvancedPermissions(n2_user_id);
					if (accessLevels == null)
					{
						throw new ConfigurationException(string.Format(
							StringTable.CachedText1082(),
							n2_user_id)
							+ StringTable.CachedText925() + this.GetLastError + StringTable.GetString285()
						);
					}
					al = accessLevels.AccessLevelsDataSource;
				}
				if (RowValueReader.HasRows(al, true))
				{
					foreach (DataRow drLevels in al.Tables[0].Rows)
					{
						access_levels_values.AccessLevel.AddAccessLevelRow(
							RowValueReader.GetInt(drLevels, 0, 0),
							RowValueReader.GetString(drLevels, 1));
					}
				}
			}
			else
			{
				access_levels_values.AccessLevel.AddAccessLevelRow(
							n2_access_level_id,
							StringTable.GetString56());
			}

			return access_levels_values;
		}

		/// <summary>
		/// Create a simple reader area access definition
		/// </summary>
		/// <param name="n2_user_id">User ID</param>
		/// <param name="n2_access_level_id">Access Level ID</param>
		/// <returns>IndividualReaderAreas data schema</returns>
		private Net2Base.Net2Proxy.IndividualReaderAreasSet BuildReaderAreas(int n2_user_id, int n2_access_level_id)
		{
			//Create reader area(s) to user
			Net2Base.Net2Proxy.IndividualReaderAreasType reader_area_type = new Net2Base.Net2Proxy.IndividualReaderAreasType();
			// At or above the threshold, copies the user's current individual reader areas from
			// columns 0, 1 and 2. Below it, the returned set is empty.
			Net2Base.Net2Proxy.IndividualReaderAreasSet indReaderAreaValues = reader_area_type.IndividualReaderAreasDataSource;

			if (n2_access_level_id >= AdvancedAccessLevelThreshold)
			{
				DataSet individualReaderAreas = null;
				lock (this.syncRoot)
				{
					Net2Base.Net2Proxy.IIndividualReaderAreas indReaderAreas = this.proxyClient.ViewUserIndividualAccessAdvancedPermissions(n2_user_id);
					if (indReaderAreas == null)
					{
						throw new ConfigurationException(string.Format(
							StringTable.CachedText1083(),
							n2_user_id) + StringTable.CachedText925() + this.GetLastError + StringTable.GetString285()
						);
					}
					individualReaderAreas = indReaderAreas.IndividualReaderAreasDataSource;
				}
				if (RowValueReader.HasRows(individualReaderAreas, true))
				{
					foreach (DataRow drReaderAreas in individualReaderAreas.Tables[0].Rows)
					{
						indReaderAreaValues.IndividualReaderAreas.AddIndividualReaderAreasRow(
							RowValueReader.GetInt(drReaderAreas, 0, 0),
							RowValueReader.GetString(drReaderAreas, 1),
							RowValueReader.GetInt(drReaderAreas, 2, 0));
					}
				}
			}
			return indReaderAreaValues;
		}

		#endregion Card User Management

		#region Transactions

		public int LastCreatedUserId()
		{
			this.EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.LastCreatedUserId;
			}
		}

		/// <summary>
		/// True when the purge succeeds. A false result still counts as success when
		/// serverVersionCode is 503, which a version such as "5.3" or "5.03" yields, and the last
		/// error equals one specific text.
		/// </summary>
		public bool PurgeUser(int n2_user_id)
		{
			this.EnsureConnected();
			bool result = false;
			lock (this.syncRoot)
			{
				result = proxyClient.PurgeUser(n2_user_id);
			}
			return result || (serverVersionCode == 503 && GetLastError.Equals(StringTable.CachedText1084())); //Version 5.03 reports an error for no data found even though the purge works
		}

		public Net2Base.Net2Proxy.IUsers GetAllUsers()
		{
			EnsureConnected();
			lock (this.syncRoot)
			{
				return this.proxyClient.ViewUserRecords();
			}
		}

		public Net2Base.Net2Proxy.IUsers GetUsersByFilter(string n2_lastname_firstname)
		{
			EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.ViewUserRecords(n2_lastname_firstname);
			}
		}

		public DataSet GetUserRecord(int n2_user_id)
		{
			return this.GetUserRecords(n2_user_id, false);
		}

		/// <summary>
		/// Find a single user or a set of users by search key
		/// </summary>
		/// <param name="n2_userId">User id</param>
		/// <param name="advancedAccessLevel">Get advanced access?</param>
		public DataSet GetUserRecords(int n2_userId, bool advancedAccessLevel)
		{
			// Formats the id into a query and asks the proxy for users with the advanced flag. A
			// null answer throws with the id, the flag and the last error.
			this.EnsureConnected();
			string query = string.Format(
				StringTable.CachedText1085(),
				n2_userId
			);
			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.IUsers users = this.proxyClient.ViewUserRecords(query, advancedAccessLevel);
				if (users == null)
				{
					throw new ConfigurationException(string.Format(
						StringTable.CachedText1086(),
						n2_userId, advancedAccessLevel) + StringTable.CachedText1087() + this.GetLastError + StringTable.GetString285()
					);
				}

				return users.UsersDataSource;
			}
		}

		/// <summary>
		/// Returns the view only when the proxy answers with exactly one user keyed by the
		/// requested id; zero users, several users or a different id give null. appendFilter adds
		/// one more fixed clause to the query.
		/// </summary>
		public Net2Base.Net2Proxy.IUserView GetUserView(int n2_user_id, bool advancedAccessLevel, bool appendFilter = true)
		{
			this.EnsureConnected();
			string query = string.Format(
				StringTable.CachedText1088(),
				n2_user_id
			);
			if (appendFilter)
			{
				query += StringTable.CachedText1089();
			}

			Dictionary<int, Net2Base.Net2Proxy.IUserView> results = new Dictionary<int, Net2Base.Net2Proxy.IUserView>();
			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.IUsers users = this.proxyClient.ViewUserRecords(query, advancedAccessLevel);
				if (users == null)
				{
					throw new ConfigurationException(string.Format(StringTable.CachedText1090(), n2_user_id, advancedAccessLevel) + string.Format(StringTable.CachedText1091(), appendFilter, this.GetLastError));
				}

				results = users.UsersList();
			}
			if (results.Count != 1 || !results.ContainsKey(n2_user_id))
			{
				return null;
			}
			return results[n2_user_id];
		}

		/// <summary>
		/// A null or empty filter lists all users; otherwise the proxy filters by the given name
		/// text.
		/// </summary>
		public DataSet GetUsersData(string n2_lastname_firstname = null)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.IUsers users = null;
				if (string.IsNullOrEmpty(n2_lastname_firstname))
				{
					users = this.proxyClient.ViewUserRecords();
				}
				else
				{
					users = this.proxyClient.ViewUserRecords(n2_lastname_firstname);
				}

				if (users == null)
				{
					throw new ConfigurationException(StringTable.CachedText1092() + this.GetLastError + StringTable.GetString285());
				}

				return users.UsersDataSource;
			}
		}

		/// <summary>
		/// Throws when the proxy answers null; otherwise it returns every matching user.
		/// </summary>
		public DataSet GetUsersByPersonnelNumber(int n2_personnel_no)
		{
			this.EnsureConnected();
			string findUserIdQuery = string.Format(
				StringTable.CachedText1093(),
				n2_personnel_no
			);
			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.IUsers users = this.proxyClient.ViewUserRecords(findUserIdQuery);
				if (users == null)
				{
					throw new ConfigurationException(string.Format(
						StringTable.CachedText1094(),
						n2_personnel_no) + StringTable.CachedText1087() + this.GetLastError + StringTable.GetString285()
					);
				}

				return users.UsersDataSource;
			}
		}

		/// <summary>
		/// Builds a query with four conditions, two of them bounded by the current local time
		/// formatted through ClauseBuilder. It returns the first name found, or the GetString56
		/// text when there is none.
		/// </summary>
		public String GetCurrentAccessLevelName(int n2_user_id)
		{
			ClauseBuilder query = new ClauseBuilder(StringTable.CachedText1095());
			query.AddWhere(StringTable.CachedText1096());
			query.AddWhere(string.Format(
				StringTable.CachedText1097(),
				n2_user_id
			));
			query.AddWhere(string.Format(
				StringTable.CachedText1098(),
				ClauseBuilder.QuoteText(ClauseBuilder.FormatDate(DateTime.Now))
			));
			query.AddWhere(string.Format(
				StringTable.CachedText1099(),
				ClauseBuilder.QuoteText(ClauseBuilder.FormatDate(DateTime.Now))
			));

			DataSet dsaccessLevel = this.QueryDb<Net2Base.Net2Proxy.ProxyGetAccessLevelName>(query.ToString());
			if (dsaccessLevel != null && dsaccessLevel.Tables.Count > 0 && dsaccessLevel.Tables[0].Rows.Count > 0)
			{
				return (string)dsaccessLevel.Tables[0].Rows[0][0];
			}
			return StringTable.GetString56();
		}

		/// <summary>
		/// One fixed condition is always added. Area ids narrow the result only when the array is
		/// non-empty.
		/// </summary>
		public DataSet GetUsersByArea(int[] n2_area_ids = null)
		{
			ClauseBuilder query = new ClauseBuilder(StringTable.CachedText1100());
			query.AddWhere(StringTable.CachedText1101());
			if (n2_area_ids != null && n2_area_ids.Length != 0)
			{
				query.AddWhere(string.Format(
					StringTable.CachedText1047(),
					ClauseBuilder.JoinIds(n2_area_ids))
				);
			}

			DataSet users_to_check = this.QueryDb<Net2Base.Net2Proxy.ProxyGetUsersEx>(query.ToString());

			if (users_to_check == null || users_to_check.Tables.Count <= 0)
			{
				throw new ConfigurationException(StringTable.CachedText1102());
			}

			return users_to_check;
		}

		/// <summary>
		/// List the active users in the system
		/// </summary>
		public Dictionary<int,string> GetActiveUsers()
		{
			// Skips inactive users and formats the value from surname and first name with a fixed
			// template. Assigning through the indexer keeps the last entry if an id repeats.
			this.EnsureConnected();

			Dictionary<int, string> result = new Dictionary<int,string>();
			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.IUsers users = this.proxyClient.ViewUserRecords();
				if (users == null)
				{
					throw new ConfigurationException(StringTable.CachedText1092() + this.GetLastError + StringTable.GetString285());
				}

				foreach (Net2Base.Net2Proxy.IUserView userView in users.UsersList().Values)
				{
					if (userView.Active)
					{
						result[userView.UserId] = string.Format(
							StringTable.CachedText1103(),
							userView.Surname, userView.FirstName
						);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Loads all users and returns false when the id is absent. Otherwise it deletes the user's
		/// cards, ignoring whether that worked, and rewrites the record with access level 0,
		/// department 0, the GetString56 text as PIN, active false and null custom data, keeping
		/// names and dates.
		/// </summary>
		public bool PurgeUserRecord(int n2_user_id)
		{
			this.EnsureConnected();
			Dictionary<int, Net2Base.Net2Proxy.IUserView> usersList = null;
			lock (this.syncRoot)
			{
				Net2Base.Net2Proxy.IUsers users = this.proxyClient.ViewUserRecords();
				if (users == null)
				{
					throw new ConfigurationException(string.Format(
						StringTable.CachedText1104(),
						n2_user_id, this.GetLastError
					));
				}
				usersList = users.UsersList();
			}
			if (usersList == null || !usersList.ContainsKey(n2_user_id))
			{
				return false;
			}
			DeleteUserCards(n2_user_id);
			Net2Base.Net2Proxy.IUserView userView = usersList[n2_user_id];
			return this.UpdateUserRecord(userView.UserId, 0, 0, userView.AntiPassbackUser, userView.AlarmUser, userView.FirstName, userView.MiddleName, userView.Surname, userView.Telephone, userView.Extension, StringTable.GetString56(), userView.ActivationDate, false, userView.Fax, userView.ExpiryDate, (string[])null);
		}
		#endregion

		#region Reader areas

		public DataSet GetAreas()
		{
			string getAreasQuery = StringTable.CachedText1105();
			return this.QueryDb<Net2Base.Net2Proxy.ProxyGetAreas>(getAreasQuery);
		}

		public DataSet GetAreaGateways()
		{
			string getAreaGatewaysQuery = StringTable.CachedText1106();
			return this.QueryDb<Net2Base.Net2Proxy.ProxyGetAreaGateways>(getAreaGatewaysQuery);
		}

		#endregion

		#region Server Events

		/// <summary>
		/// The filter text is quoted into the template before the proxy call. A null view logs the
		/// last error at debug level and throws a generic message.
		/// </summary>
		public Net2Base.Net2Proxy.IEvents GetEvents(string n2_event_filter)
		{
			this.EnsureConnected();
			string sql = string.Format(
				StringTable.CachedText1107(),
				ClauseBuilder.QuoteText(n2_event_filter)
			);
			Net2Base.Net2Proxy.IEvents events_view = null;
			lock (this.syncRoot)
			{
				events_view = this.proxyClient.ViewEvents(100000, sql, StringTable.CachedText1048());
			}
			if (events_view == null)
			{
				log.Debug(this.GetLastError);
				throw new ConfigurationException(StringTable.CachedText1108());
			}
			return events_view;
		}

		/// <summary>
		/// Get a list of IDs of readers designated as clocking Ins, identified by type 10
		/// </summary>
		/// <returns>Clock In reader IDs</returns>
		public List<int> GetClockInReaderIds()
		{
			return GetReaderIdsByType(ClockInReaderType);
		}

		/// <summary>
		/// Get a list of IDs of readers designated as clocking Outs, identified by type 11
		/// </summary>
		/// <returns>Clock Out reader IDs</returns>
		public List<int> GetClockOutReaderIds()
		{
			return GetReaderIdsByType(ClockOutReaderType);
		}

		/// <summary>
		/// Casts column 0 of every row to int and adds it to the list in row order.
		/// </summary>
		private List<int> GetReaderIdsByType(int readerType)
		{
			this.EnsureConnected();
			DataSet dsReaderIds = this.QueryDb<Net2Base.Net2Proxy.ProxyGetClockReaderIds>(
				string.Format(
					StringTable.CachedText1109(),
					readerType
				));

			if (dsReaderIds == null || dsReaderIds.Tables.Count < 0)
			{
				throw new ConfigurationException(StringTable.CachedText1110());
			}

			List<int> readerIds = new List<int>();
			DataColumn dcIDPassThru = dsReaderIds.Tables[0].Columns[0];
			foreach (DataRow dr in dsReaderIds.Tables[0].Rows)
			{
				readerIds.Add((int)dr[dcIDPassThru]);
			}

			return readerIds;
		}

		#endregion Server Events

		#region Events

		/// <summary>
		/// Calls each registered reconnect callback in order. If one throws, the rest of the list
		/// is skipped and the message is logged, not propagated.
		/// </summary>
		private void RaiseReconnected()
		{
			try
			{
				if (reconnectedCallbacks != null)
				{
					reconnectedCallbacks();
				}
			}
			catch (Exception ex)
			{
				log.Error(StringTable.CachedText1111() + ex.Message);
			}
		}

		/// <summary>
		/// Same handling for the disconnect callbacks.
		/// </summary>
		private void RaiseDisconnected()
		{
			try
			{
				if (disconnectedCallbacks != null)
				{
					disconnectedCallbacks();
				}
			}
			catch (Exception ex)
			{
				log.Error(StringTable.CachedText1112() + ex.Message);
			}
		}

		/// <summary>
		/// Raised from two sources: OnAcuEvent for events the proxy pushes, and the polling thread
		/// for polled types. Handlers can therefore run on different threads.
		/// </summary>
		public Net2Base.Net2Proxy.AcuEventHandler AcuEvent;
		private void OnAcuEvent(DateTime dateTime, int n2_event_id, short n2_event_type, short n2_sub_type, int n2_address, short n2_subaddress, int n2_user_id, int n2_card_number)
		{
			try
			{
				// While polling is active, pushed events of a polled type are dropped, so one type
				// never reaches AcuEvent both pushed and polled.
				if (this.pollingThread != null && this.polledEventTypes != null && Array.IndexOf(this.polledEventTypes, n2_event_type) >= 0)
				{
					return;
				}
				AcuEvent?.Invoke(dateTime, n2_event_id, n2_event_type, n2_sub_type, n2_address, n2_subaddress, n2_user_id, n2_card_number);
			}
			catch (Exception ex)
			{
				log.Error(StringTable.CachedText1113() + ex.Message);
			}
		}

		/// <summary>
		/// Marks the manager disconnected, so EnsureConnected starts refusing calls, then notifies
		/// the disconnect callbacks.
		/// </summary>
		public void OnServerDisconnected(object sender, EventArgs e)
		{
			log.Warn(StringTable.CachedText1114());
			this.IsConnected = false;
			RaiseDisconnected();
		}

		/// <summary>
		/// Marks the manager connected again and notifies the reconnect callbacks. The proxy
		/// instance stays the same and Configure is not rerun.
		/// </summary>
		public void OnServerReconnected(object sender, EventArgs e)
		{
			log.Debug(StringTable.CachedText1115());
			this.IsConnected = true;
			RaiseReconnected();
		}

		/// <summary>
		/// Requires a live connection even though it only subscribes to the local event.
		/// </summary>
		public void AddAcuEventListener(Net2Base.Net2Proxy.AcuEventHandler handler)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				AcuEvent += handler;
			}
		}

		/// <summary>
		/// Connection-checked, locked form of AddReconnectedListener, whose add is already
		/// lock-free; RegisterStateChangedListener does the same for disconnect callbacks.
		/// </summary>
		public void RegisterReconnectedListener(CompletionCallback callback)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				this.AddReconnectedListener(callback);
			}
		}

		public void RegisterStateChangedListener(ShutdownCallback callback)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				this.AddStateChangedListener(callback);
			}
		}

		public bool MonitorAcu(int n2_device_id)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.MonitorAcu(n2_device_id);
			}
		}

		public bool StopMonitoringAcu(int n2_device_id)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.StopMonitoringAcu(n2_device_id);
			}
		}

		/// <summary>
		/// Changes the first table in place. A start time exactly at midnight of the date the code
		/// tests is moved back by one millisecond. Rows whose start equals their end are removed,
		/// and that comparison uses the start value read before the adjustment. Removal waits until
		/// after the loop because changing Rows while enumerating it throws.
		/// </summary>
		private void CleanTimezones(DataSet timezones)
		{
			if (!RowValueReader.HasRows(timezones, true))
			{
				log.Error(StringTable.kM());
				return;
			}

			List<DataRow> rows_to_remove = new List<DataRow>();
			foreach (DataRow row in timezones.Tables[0].Rows)
			{
				DateTime startTime = (DateTime)row[StringTable.km()];
				if (startTime.Year == 1899 && startTime.Month == 12 && startTime.Day == 31 &&
					startTime.Hour == 0 && startTime.Minute == 0 && startTime.Second == 0)
				{
					row[StringTable.km()] = new DateTime(1899, 12, 30, 23, 59, 59, 999);
				}
				DateTime endTime = (DateTime)row[StringTable.kN()];
				if (startTime == endTime)
				{
					log.Info(string.Format(StringTable.kn(),
						startTime,
						endTime));
					rows_to_remove.Add(row);
				}
			}
			foreach (DataRow row in rows_to_remove)
			{
				timezones.Tables[0].Rows.Remove(row);
			}
		}

		/// <summary>
		/// Runs the timezone query under the lock and cleans the rows outside it. The returned set
		/// is the same object CleanTimezones changed.
		/// </summary>
		public DataSet GetTimezones()
		{
			this.EnsureConnected();
			DataSet result = null;
			lock (this.syncRoot)
			{
				string getTimezonesQuery = StringTable.kO();
				result = this.QueryDb<Net2Base.Net2Proxy.ProxyGetTimezones>(getTimezonesQuery);
			}
			this.CleanTimezones(result);
			return result;
		}

		public DataSet GetTimezonesForArea(int n2_zone_id)
		{
			this.EnsureConnected();
			DataSet result = null;
			lock (this.syncRoot)
			{
				String getTimezonesQuery = string.Format(
					StringTable.ko(),
					n2_zone_id
				);
				result = this.QueryDb<Net2Base.Net2Proxy.ProxyGetTimezones>(getTimezonesQuery);
			}
			this.CleanTimezones(result);
			return result;
		}

		/// <summary>
		/// Unlike the other two timezone readers, returns the rows without passing them through
		/// CleanTimezones.
		/// </summary>
		public DataSet GetTimezonesRaw(int n2_zone_id)
		{
			String getTimezonesQuery = string.Format(
				StringTable.kP(),
				n2_zone_id
			);
			return this.QueryDb<Net2Base.Net2Proxy.ProxyGetTimezones>(getTimezonesQuery);
		}

		public int GetTimezoneId(string n2_time_zone_name)
		{
			string getTimezoneIDQuery = string.Format(
				StringTable.kp(),
				ClauseBuilder.QuoteText(n2_time_zone_name)
			);
			DataSet dsTimezoneId = this.QueryDb<Net2Base.Net2Proxy.ProxyGetTimezoneID>(getTimezoneIDQuery);
			if (dsTimezoneId == null || dsTimezoneId.Tables.Count < 1 || dsTimezoneId.Tables[0].Rows.Count < 1)
			{
				throw new ConfigurationException(string.Format(
					StringTable.kQ(),
					n2_time_zone_name
				));
			}
			return (int)dsTimezoneId.Tables[0].Rows[0][0];
		}

		/// <summary>
		/// Keeps only hours, minutes and seconds of each window's start and end; the date part and
		/// milliseconds are dropped. Example: a start at 08:30:15.500 becomes 08:30:15. DayID comes
		/// from the window's Id, and SlotID is always 0.
		/// </summary>
		private List<Net2WebAPI.DAOs.ApiTimeslot> BuildTimeslots(DateWindow[] time_zones)
		{
			List<Net2WebAPI.DAOs.ApiTimeslot> new_timezones = new List<Net2WebAPI.DAOs.ApiTimeslot>();
			foreach (DateWindow time_zone in time_zones)
			{
				new_timezones.Add(new Net2WebAPI.DAOs.ApiTimeslot
				{
					SlotID = 0,
					StartTime = new TimeSpan(time_zone.StartDate.Hour, time_zone.StartDate.Minute, time_zone.StartDate.Second),
					EndTime = new TimeSpan(time_zone.EndDate.Hour, time_zone.EndDate.Minute, time_zone.EndDate.Second),
					DayID = time_zone.Id
				});
			}
			return new_timezones;
		}

		public bool AddTimezone(string n2_time_zone_name, DateWindow[] time_zones)
		{
			this.EnsureConnected();
			List<Net2WebAPI.DAOs.ApiTimeslot> new_timezones = this.BuildTimeslots(time_zones);

			lock (this.syncRoot)
			{
				return this.proxyClient.AddTimezone(n2_time_zone_name, new_timezones);
			}
		}

		/// <summary>
		/// A blank or whitespace name updates only the slots through the nameless proxy overload,
		/// keeping the stored name. Otherwise the name and slots are sent together.
		/// </summary>
		public bool UpdateTimezone(int n2_zone_id, string n2_time_zone_name, DateWindow[] time_zones)
		{
			this.EnsureConnected();
			List<Net2WebAPI.DAOs.ApiTimeslot> new_timezones = this.BuildTimeslots(time_zones);

			if (string.IsNullOrWhiteSpace(n2_time_zone_name))
			{
				lock (this.syncRoot)
				{
					return this.proxyClient.UpdateTimezone(n2_zone_id, new_timezones);
				}
			}
			else
			{
				lock (this.syncRoot)
				{
					return this.proxyClient.UpdateTimezone(n2_zone_id, n2_time_zone_name, new_timezones);
				}
			}
		}

		public bool DeleteTimezone(int n2_zone_id)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.DeleteTimezone(n2_zone_id);
			}
		}

		/// <summary>
		/// Returns a message with the zone id and the number of rows the usage query found, or the
		/// GetString56 text when the zone is unused.
		/// </summary>
		public String CheckTimezone(int n2_zone_id)
		{
			this.EnsureConnected();
			String timezoneInUseQuery = string.Format(
				StringTable.kq(),
				n2_zone_id
			);
			DataSet timeZones = this.QueryDb<Net2Base.Net2Proxy.ProxyCheckTimezone>(timezoneInUseQuery);
			if (timeZones != null && timeZones.Tables.Count > 0 && timeZones.Tables[0].Rows.Count > 0)
			{
				return string.Format(
					StringTable.kR(),
					n2_zone_id, timeZones.Tables[0].Rows.Count
				);
			}
			return StringTable.GetString56();
		}

		public String GetTimezoneName(int n2_zone_id)
		{
			String getTimezoneNameQuery = string.Format(
				StringTable.kr(),
				n2_zone_id
			);
			DataSet dsTimeZoneName = this.QueryDb<Net2Base.Net2Proxy.ProxyGetName>(getTimezoneNameQuery);
			if (dsTimeZoneName == null || dsTimeZoneName.Tables.Count < 1 || dsTimeZoneName.Tables[0].Rows.Count < 1)
			{
				throw new ConfigurationException(string.Format(
					StringTable.kS(),
					n2_zone_id
				));
			}
			return (string)dsTimeZoneName.Tables[0].Rows[0][0];
		}

		/// <summary>
		/// Builds the query from three fixed parts, with the optional quote-escaped filter placed
		/// between the second and third. Any row without an id or a name aborts the whole call with
		/// a plain Exception.
		/// </summary>
		public List<ComboItem> GetTimezoneIdNames(string filter = null)
		{
			List<ComboItem> results = new List<ComboItem>();
			string query = StringTable.ks();
			if (!string.IsNullOrWhiteSpace(filter))
			{
				query += StringTable.kT() + EscapeSqlText(filter) + StringTable.kt();
			}
			query += StringTable.kU();

			DataSet getTimezoneIDNamesQuery = this.QueryDb<Net2Base.Net2Proxy.ProxyGetTimezoneIDName>(query);
			if (!RowValueReader.HasRows(getTimezoneIDNamesQuery, true))
			{
				throw new ConfigurationException(StringTable.ku() + this.GetLastError);
			}

			foreach (DataRow dr in getTimezoneIDNamesQuery.Tables[0].Rows)
			{
				int? timezoneId = RowValueReader.GetNullableInt(dr, 0);
				String timezoneName = RowValueReader.GetString(dr, 1, StringTable.GetString56());

				if (!timezoneId.HasValue || string.IsNullOrEmpty(timezoneName))
				{
					throw new Exception(StringTable.kV());
				}

				ComboItem item = new ComboItem();
				item.A(timezoneId.Value);
				item.A(timezoneName);
				results.Add(item);

			}
			return results;
		}

		/// <summary>
		/// Two-column table: a short column for the card type and a string column for its text, one
		/// row per dictionary entry in enumeration order.
		/// </summary>
		public DataSet GetCardTypeTable()
		{
			Dictionary<Net2Base.DAO.CardType, string> cardTypes;

			if (this.GetLanguage() == ToggleMode.On)
			{
				cardTypes = GetCardTypeNames;
			}
			else
			{
				cardTypes = GetCardTypeDescriptions;
			}

			DataSet result = new DataSet();

			DataTable table = result.Tables.Add();
			table.Columns.Add(StringTable.kv(), typeof(short));
			table.Columns.Add(StringTable.GetString50(), typeof(string));

			foreach (KeyValuePair<Net2Base.DAO.CardType, string> kvp in cardTypes)
			{
				table.Rows.Add(new object[] { kvp.Key, kvp.Value });
			}

			return result;
		}

		#endregion

		#region Card management

		/// <summary>
		/// An empty card number is reported as unassigned without a query. A user id above 0 limits
		/// the check to that user; otherwise any user counts. A result without tables throws.
		/// </summary>
		public bool IsCardAssigned(string n2_card_number, int n2_user_id)
		{
			if (n2_card_number.Length <= 0)
			{
				return false;
			}
			ClauseBuilder query = new ClauseBuilder(StringTable.kW());
			if (n2_user_id > 0)
			{
				query.AddWhere(string.Format(
					StringTable.kw(),
					n2_user_id
				));
			}
			query.AddWhere(string.Format(
				StringTable.kX(),
				ClauseBuilder.QuoteText(n2_card_number)));

			DataSet users_to_check = this.QueryDb<Net2Base.Net2Proxy.ProxyGetUsersEx>(query.ToString());

			if (users_to_check == null || users_to_check.Tables.Count <= 0)
			{
				throw new ConfigurationException(StringTable.kx());
			}

			if (users_to_check.Tables[0].Rows.Count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Area the card was last let into (the reader's to-area of its latest access permitted event), -1 if none
		/// </summary>
		public int GetPassbackAreaPosition(string n2_card_number)
		{
			DataSet area = this.QueryDb<Dictionary<string, string>>(string.Format(
				"SELECT TOP 1 p.ToAreaID FROM EventsEx e JOIN Peripherals p ON p.Address = e.SerialNumber AND p.SubAddress = e.SubAddress WHERE e.EventTypeID = 20 AND e.CardNumber = {0} ORDER BY e.EventID DESC",
				ClauseBuilder.QuoteText(n2_card_number)));
			// First cell of the single row, or -1 when there is no row or the cell is unreadable.
			return RowValueReader.HasRows(area, false) ? RowValueReader.GetInt(area.Tables[0].Rows[0], 0, -1) : -1;
		}

		/// <summary>
		/// Type 7 is looked up as a vehicle registration quoted by ClauseBuilder.QuoteText; other
		/// types use the card query with doubled quotes. A match gives a logged message naming the
		/// kind, the value and the first cell of the first row; no match gives the GetString56
		/// text.
		/// </summary>
		public string CheckCardInUse(string n2_card_number_vrm, int n2_card_type)
		{
			this.EnsureConnected();
			string getVehicleReg;
			if (n2_card_type == 7) //7 is CardTypeVehicle
			{
				getVehicleReg = string.Format(
					StringTable.kY(),
					ClauseBuilder.QuoteText(n2_card_number_vrm)
				);
			}
			else
			{
				getVehicleReg = string.Format(
					StringTable.ky(),
					EscapeSqlText(n2_card_number_vrm)
				);
			}

			DataSet cardRecordSet = this.QueryDb<Net2Base.Net2Proxy.ProxyCheckCard>(getVehicleReg);
			if (cardRecordSet != null && cardRecordSet.Tables.Count > 0 && cardRecordSet.Tables[0].Rows.Count > 0)
			{
				string cardTypeDescription;
				if (n2_card_type == 7) //7 is CardTypeVehicle
				{
					cardTypeDescription = StringTable.kZ();
				}
				else
				{
					cardTypeDescription = StringTable.kz();
				}
				string result = string.Format(
					StringTable.LA(),
					cardTypeDescription, n2_card_number_vrm, cardRecordSet.Tables[0].Rows[0][0]
				);
				log.Info(result);
				return result;
			}
			return StringTable.GetString56();
		}

		/// <summary>
		/// Non-vehicle values must parse as an int. Anything else, including numbers above
		/// int.MaxValue, returns false without calling the server.
		/// </summary>
		public bool AddCard(string n2_card_number_vrm, int n2_card_type, int n2_user_id)
		{
			this.EnsureConnected();
			if (n2_card_type == 7) //7 is CardTypeVehicle
			{
				lock (this.syncRoot)
				{
					return this.proxyClient.AddVehicleRegistration(n2_user_id, n2_card_number_vrm);
				}
			}

			//Handle other cases as card numbers
			int n2_card_number;
			try
			{
				n2_card_number = int.Parse(n2_card_number_vrm);
			}
			catch
			{
				return false;
			}

			lock (this.syncRoot)
			{
				return this.proxyClient.AddCard(n2_card_number, n2_card_type, n2_user_id);
			}
		}

		/// <summary>
		/// Non-vehicle card numbers must parse as an int, otherwise the result is false; they are
		/// then sent with the card id, lost flag and type. On the type 7 path, no row for the card
		/// id gives false.
		/// </summary>
		public bool UpdateCard(string n2_card_number, int n2_card_id, int n2_card_type, bool n2_lost)
		{
			this.EnsureConnected();
			if (n2_card_type == 7) //7 is Vehicle card type.
			{

				string get_car_by_id = StringTable.La()+string.Format(
					StringTable.LB(),
					n2_card_id);
				DataSet cardRecordSet = this.QueryDb<Net2Base.Net2Proxy.ProxyModifyCard>(get_car_by_id);
				if (cardRecordSet != null && cardRecordSet.Tables.Count > 0 && cardRecordSet.Tables[0].Rows.Count > 0)
				{
					string vrm = cardRecordSet.Tables[0].Rows[0][0].ToString();
					lock (this.syncRoot)
					{
						return this.proxyClient.DeleteVehicleRegistration(n2_card_id, vrm);
					}
				}
				else
				{
					return false;
				}
			}


			int cardValue;
			try
			{
				cardValue = int.Parse(n2_card_number);
			}
			catch
			{
				return false;
			}

			lock (this.syncRoot)
			{
				return this.proxyClient.UpdateCard(n2_card_id, cardValue, n2_lost, n2_card_type);
			}
		}

		/// <summary>
		/// Removes every occurrence of the GetString121 text from the registration before the
		/// lookup. The result must have exactly one table with at least one row; the first row's
		/// values are copied into the caller's record through ref, and true is returned.
		/// </summary>
		private bool FindVehicle(string registration, ref ReadingRange record)
		{
			//Fetch vehicle from database using registration number
			this.EnsureConnected();
			string scrubbedRegistration = registration.Replace(StringTable.GetString121(), StringTable.GetString56());
			string get_car_by_name = StringTable.Lb()+string.Format(
				StringTable.LC(),
				ClauseBuilder.QuoteText(scrubbedRegistration));
			DataSet cardRecordSet = this.QueryDb<Net2Base.Net2Proxy.ProxyGetCardIsPlate>(get_car_by_name);
			if (cardRecordSet != null && cardRecordSet.Tables.Count == 1 && cardRecordSet.Tables[0].Rows.Count >= 1)
			{
				DataRow dr = cardRecordSet.Tables[0].Rows[0];

				//Save values from the first entry
				record.RangeStart = (int)dr[StringTable.Lc()];
				record.Caption = (string)dr[StringTable.LD()];
				record.RangeEnd = (int)dr[StringTable.Ld()];
				record.Increment = (int)dr[StringTable.LE()];
				return true;
			}
			return false;
		}

		public bool DeleteCard(int n2_card_entry_id)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.DeleteCard(n2_card_entry_id);
			}
		}

		/// <summary>
		/// Tries the value as a vehicle registration first and deletes that registration if found.
		/// Otherwise the value must parse as an int to reach DeleteCard, and unparseable input
		/// returns false.
		/// </summary>
		public bool DeleteCardOrVehicle(string n2_card_number_vrm)
		{
			this.EnsureConnected();

			ReadingRange vehicleRecord = default(ReadingRange);
			if (this.FindVehicle(n2_card_number_vrm, ref vehicleRecord))
			{
				lock (this.syncRoot)
				{
					return this.proxyClient.DeleteVehicleRegistration(vehicleRecord.RangeStart, vehicleRecord.Caption);
				}
			}

			int cardValue;
			try
			{
				cardValue = int.Parse(n2_card_number_vrm);
			}
			catch
			{
				return false;
			}

			lock (this.syncRoot)
			{
				return this.proxyClient.DeleteCard(cardValue);
			}
		}

		public bool DeleteUserCards(int n2_user_id)
		{
			//Fetch cards associated with user ID
			bool retval = true;
			// Processes every card row of the user. A failed deletion sets the result to false,
			// but the loop continues with the remaining rows.
			DataSet tempSet = GetUserCards(n2_user_id);
			if (tempSet != null && tempSet.Tables.Count > 0)
			{
				foreach (DataRow row in tempSet.Tables[0].Rows)
				{
					if (!DeleteCardOrVehicle((string)row[1]))
					{
						retval = false;
					}
				}
			}

			return retval;
		}

		/// <summary>
		/// Merges two queries into one four-column table. Card rows copy id, number, a flag and
		/// type; vehicle rows copy id and registration text, with false as the flag and 7 as the
		/// type. A negative id leaves both queries unfiltered, which GetAllCards uses.
		/// </summary>
		public DataSet GetUserCards(int n2_user_id)
		{
			this.EnsureConnected();
			DataSet vrmList = new DataSet();
			DataTable table = vrmList.Tables.Add();
			table.Columns.Add(StringTable.Lc(), typeof(int));
			table.Columns.Add(StringTable.Le(), typeof(string));
			table.Columns.Add(StringTable.LF(), typeof(bool));
			table.Columns.Add(StringTable.kv(), typeof(short));

			String getCardsWhereUserIdQuery = StringTable.Lf();
			if (n2_user_id >= 0)
			{
				getCardsWhereUserIdQuery = String.Format(StringTable.LG(),
									getCardsWhereUserIdQuery,
									n2_user_id);
			}

			DataSet dss_existing_cards = this.QueryDb<Net2Base.Net2Proxy.ProxyGetCards>(getCardsWhereUserIdQuery);
			if (dss_existing_cards != null && dss_existing_cards.Tables.Count > 0)
			{
				foreach (DataRow dr in dss_existing_cards.Tables[0].Rows)
				{
					table.Rows.Add(new object[] { dr[StringTable.Lc()], dr[StringTable.Le()], dr[StringTable.LF()], dr[StringTable.kv()] });
				}
			}

			getCardsWhereUserIdQuery = StringTable.Lg();
			if (n2_user_id >= 0)
			{
				getCardsWhereUserIdQuery = String.Format(StringTable.LH(),
									getCardsWhereUserIdQuery,
									n2_user_id);
			}

			DataSet dss_existing_cards2 =
				this.QueryDb<Net2Base.Net2Proxy.ProxyGetCardIsPlate>(getCardsWhereUserIdQuery);

			if (dss_existing_cards2 != null && dss_existing_cards2.Tables.Count > 0)
			{
				foreach (DataRow dr in dss_existing_cards2.Tables[0].Rows)
				{
					table.Rows.Add(new object[] { dr[StringTable.Lc()], dr[StringTable.LD()], false, 7 });
				}
			}
			return vrmList;
		}

		public DataSet GetAllCards()
		{
			return GetUserCards(-1);
		}
		#endregion

		#region System health monitoring

		/// <summary>
		/// The setting counts as on when its first byte is 1; a missing setting reads as off.
		/// IsPlateReaderEnabled and IsLockdownEnabled use the same rule.
		/// </summary>
		public bool IsCardReaderEnabled()
		{
			byte[] musterMode = this.GetApplicationSetting(
				StringTable.CachedText887(),
				StringTable.Lh(),
				StringTable.CachedText888()
			);
			if (musterMode == null)
			{
				return false;
			}
			return (musterMode[0] == 1);
		}

		public bool IsPlateReaderEnabled()
		{
			byte[] lockDown = this.GetApplicationSetting(
				StringTable.CachedText887(),
				StringTable.LI(),
				StringTable.CachedText888()
			);
			if (lockDown == null)
			{
				return false;
			}
			return (lockDown[0] == 1);
		}

		/// <summary>
		/// A missing setting gives 4; otherwise the first byte is returned as it is, from 0 to 255.
		/// </summary>
		public int GetCardFormat()
		{
			byte[] security_level = this.GetApplicationSetting(
				StringTable.CachedText887(),
				StringTable.Li(),
				StringTable.CachedText888()
			);

			if (security_level == null)
			{
				return 4;
			}

			return security_level[0];
		}

		/// <summary>
		/// True when the server lets several users hold the same PIN (no PIN needs to be unique)
		/// </summary>
		public bool IsDuplicatePinAllowed()
		{
			byte[] duplicate_pins = this.GetApplicationSetting(
				StringTable.CachedText887(),
				"AllowDuplicatePins",
				StringTable.CachedText888()
			);

			// Any non-zero first byte means allowed; null or empty data means not allowed.
			return duplicate_pins != null && duplicate_pins.Length > 0 && duplicate_pins[0] != 0;
		}

		/// <summary>
		/// Note: A peripheral is a complete device (ie. Car park control box and barriers)
		/// </summary>
		/// <returns>
		/// A recordset of peripheral records
		/// </returns>
		public DataSet GetPeripherals()
		{
			String getPeripheralsQuery = StringTable.LJ();
			return this.QueryDb<Net2Base.Net2Proxy.ProxyGetPeripherals>(getPeripheralsQuery);
		}

		public DataSet GetDevices()
		{
			return this.GetDevicesFiltered((int[])null);
		}

		/// <summary>
		/// Throws when the controller query returns no tables.
		/// </summary>
		public DataSet GetControllers()
		{
			ClauseBuilder query = new ClauseBuilder(StringTable.Lj());
			DataSet controllers_found = this.QueryDb<Net2Base.Net2Proxy.ProxyGetControllers>(query.ToString());

			if (controllers_found == null || controllers_found.Tables.Count <= 0)
			{
				throw new ConfigurationException(StringTable.LK());
			}

			return controllers_found;
		}

		/// <summary>
		/// A null or empty id array lists all devices; otherwise one condition lists the ids
		/// through ClauseBuilder.JoinIds.
		/// </summary>
		public DataSet GetDevicesFiltered(int[] n2_ids)
		{
			ClauseBuilder query = new ClauseBuilder(StringTable.Lk());

			if (n2_ids != null && n2_ids.Length != 0)
			{
				query.AddWhere(string.Format(
					StringTable.LL(),
					ClauseBuilder.JoinIds(n2_ids))
				);
			}

			DataSet devices_found = this.QueryDb<Net2Base.Net2Proxy.ProxyGetDevices>(query.ToString());

			if (devices_found == null || devices_found.Tables.Count <= 0)
			{
				throw new ConfigurationException(StringTable.LK());
			}

			return devices_found;
		}

		/// <summary>
		/// Appends a new table after the device query's tables and fills it with the address rows
		/// of each controller, one query per device row, so N devices cost N+1 queries. Any
		/// per-controller query without tables aborts with that controller id.
		/// </summary>
		public DataSet GetDevicesExtended(int[] n2_ids)
		{
			DataSet devices_found = this.GetDevicesFiltered(n2_ids);

			if (devices_found == null || devices_found.Tables.Count <= 0)
			{
				throw new ConfigurationException(StringTable.LK());
			}

			DataTable table = devices_found.Tables.Add();
			table.Columns.Add(StringTable.Ll(), typeof(int));
			table.Columns.Add(StringTable.LM(), typeof(int));
			table.Columns.Add(StringTable.Lm(), typeof(int));
			table.Columns.Add(StringTable.LN(), typeof(string));

			foreach (DataRow device in devices_found.Tables[0].Rows)
			{
				int controller_id = (int)device[StringTable.Ll()];
				ClauseBuilder query = new ClauseBuilder(StringTable.Ln());
				query.AddWhere(string.Format(
					StringTable.LO(),
					controller_id
				));
				query.AddOrder(StringTable.Lo());

				DataSet controller_found = this.QueryDb<Net2Base.Net2Proxy.ProxyGetDevicesEx>(query.ToString());

				if (controller_found == null || controller_found.Tables.Count < 1)
				{
					throw new ConfigurationException(string.Format(
						StringTable.LP(),
						controller_id
					));
				}

				foreach (DataRow address in controller_found.Tables[0].Rows)
				{
					table.Rows.Add(new object[] {
					controller_id,
					address[StringTable.LM()],
					address[StringTable.Lp()],
					address[StringTable.LN()]}
					);
				}
			}

			return devices_found;
		}

		/// <summary>
		/// Returns null, not an empty set, when HasActiveAreas reports no areas.
		/// </summary>
		public DataSet GetDeviceAreaInformation()
		{
			if (HasActiveAreas)
			{
				String getPeripheralsQuery = StringTable.LQ();

				return this.QueryDb<Net2Base.Net2Proxy.ProxyGetDeviceAreaInformation>(getPeripheralsQuery);
			}
			return null;
		}
		/// <summary>
		/// Build device records with their to/from areas; device names are looked up from the door names.
		/// </summary>
		public Dictionary<int, Net2Base.DAO.DeviceRecord> GetDeviceRecords()
		{
			// Pairs reader rows by serial number. A row with sub address 1 creates the device and
			// sets its to-area; any other sub address adds the from-area to the device already
			// created. The query must therefore list a serial's sub address 1 row first, and only
			// once, or the dictionary lookup or Add throws. Serials without a door name get a
			// fixed text.
			Dictionary<int, Net2Base.DAO.DeviceRecord> devices = new Dictionary<int, Net2Base.DAO.DeviceRecord>();
			string getDevicesQuery = StringTable.Lq();

			DataSet dss = this.QueryDb<Net2Base.Net2Proxy.ProxyGetDevicesRecords>(getDevicesQuery);
			if (!RowValueReader.HasRows(dss, true))
			{
				throw new ConfigurationException(string.Format(
					StringTable.LR()
				));
			}
			Net2Base.DAO.DeviceRecord dev = null;
			Dictionary<int, string> door_names = this.GetDoorNames();
			String DeviceName = StringTable.GetString56();

			foreach (DataRow row in dss.Tables[0].Rows)
			{
				int reader_id = RowValueReader.GetInt(row, 0, 0);
				string reader_name = RowValueReader.GetString(row, 1);
				int serial_number = RowValueReader.GetInt(row, 2, 0);
				int subaddress = RowValueReader.GetInt(row, 3, 0);
				int area_id = RowValueReader.GetInt(row, 4, 0);
				int reader_type_id = RowValueReader.GetInt(row, 5, 0);
				int default_mode_id = RowValueReader.GetInt(row, 6, 0);
				int reader_action = RowValueReader.GetInt(row, 7, 0);
				string area_name = RowValueReader.GetString(row, 8);
				// A device counts as nano when column 9 reads as anything other than the -1
				// default.
				bool is_nano_device = RowValueReader.GetInt(row, 9, -1) != -1;

				//Door names come from a lookup keyed by serial number
				if (door_names.ContainsKey(serial_number))
				{
					DeviceName = door_names[serial_number];
				}
				else
				{
					DeviceName = StringTable.Lr();
				}

				if (subaddress == 1)
				{
					dev = new Net2Base.DAO.DeviceRecord(serial_number, DeviceName, is_nano_device);
					dev.SetToArea(reader_id, area_id, reader_type_id, default_mode_id, reader_action, reader_name, area_name);
					devices.Add(serial_number, dev);
				}
				else
				{
					dev = devices[serial_number];
					dev.SetFromArea(reader_id, area_id, reader_type_id, default_mode_id, reader_action, reader_name, area_name);
				}
			}

			return devices;
		}


		/// <summary>
		/// Door names by door id (which is also the serial number)
		/// </summary>
		/// <returns>Dictionary with key: door id and value: door name</returns>
		public Dictionary<int, String> GetDoorNames()
		{
			// Throws when HasRows rejects the result; Dictionary.Add throws on a repeated door id.
			string getDoorNamesQuery = StringTable.LS();
			DataSet dss_door_names = this.QueryDb<Net2Base.Net2Proxy.ProxyGetDoorNames>(getDoorNamesQuery);
			if (!RowValueReader.HasRows(dss_door_names, true))
			{
				throw new ConfigurationException(string.Format(
					StringTable.Ls()
				));
			}

			Dictionary<int, String> door_names = new Dictionary<int, string>();
			foreach (DataRow row in dss_door_names.Tables[0].Rows)
			{
				int index = RowValueReader.GetInt(row, 0, 0);
				string name = RowValueReader.GetString(row, 1, StringTable.GetString56());
				door_names.Add(index, name);
			}
			return door_names;

		}

		/// <summary>
		/// Fetch a single door's name. For multiple door names, fetch door names
		/// as a Dictionary instead.
		/// </summary>
		/// <param name="doorid">Door id</param>
		public string GetDoorName(int doorid)
		{
			// Throws when no row comes back; otherwise returns column 0 of the first row.
			string getDoorNameQuery = string.Format(
				StringTable.LT(),
				doorid
			);
			DataSet dss = this.QueryDb<Net2Base.Net2Proxy.ProxyGetDoorName>(getDoorNameQuery);
			if (!RowValueReader.HasRows(dss, false))
			{
				throw new ConfigurationException(string.Format(
					StringTable.Lt()
				));
			}

			return RowValueReader.GetString(dss.Tables[0].Rows[0], 0, StringTable.GetString56());
		}

		/// <summary>
		/// Needs at least one clock-in and one clock-out reader, which costs two queries per call.
		/// </summary>
		public bool HasClockReaders()
		{
			List<int> clock_ins = GetClockInReaderIds();
			List<int> clock_outs = GetClockOutReaderIds();
			return (clock_ins.Count > 0 && clock_outs.Count > 0);
		}
		#endregion

		#region Get specific application settings
		/// <summary>
		/// Every settings read passes through here: it checks the connection, then reads the raw
		/// bytes under the lock. The branch defaults to "System", and a null result is treated as
		/// unset by the callers.
		/// </summary>
		public byte[] GetApplicationSetting(string n2_application_id, string n2_setting_id, string n2_setting_branch = "System")
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.GetApplicationSetting(
						n2_application_id,
						n2_setting_id,
						n2_setting_branch
				);
			}
		}

		public bool SetApplicationSetting(string n2_application_id, string n2_setting_id, string n2_setting_branch, byte[] n2_settings_data)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.SetApplicationSetting(
						n2_application_id,
						n2_setting_id,
						n2_setting_branch,
						n2_settings_data
				);
			}
		}

		/// <summary>
		/// The default branch here differs from the one GetApplicationSetting uses.
		/// </summary>
		public bool DeleteApplicationSetting(string n2_application_id, string n2_setting_id, string n2_setting_branch = "IntoAccess")
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.DeleteApplicationSetting(n2_application_id, n2_setting_id, n2_setting_branch);
			}
		}

		/// <summary>
		/// Serializes with Json.NET and stores the text as ASCII under the GetString265 branch, so
		/// characters outside ASCII become '?' and do not round-trip. A null serialization result
		/// throws with the setting name.
		/// </summary>
		public bool SetJsonSetting(String n2_application_id, String n2_setting_name, Object n2_json_data)
		{
			String serializedObject = Newtonsoft.Json.JsonConvert.SerializeObject(n2_json_data);
			if (serializedObject == null)
			{
				throw new System.Exception(StringTable.LU()
					+ n2_setting_name);
			}
			byte[] b_json = System.Text.Encoding.ASCII.GetBytes(serializedObject);
			return this.SetApplicationSetting(
				n2_application_id,
				n2_setting_name,
				StringTable.GetString265(),
				b_json);
		}

		/// <summary>
		/// Reads the branch SetJsonSetting writes. Missing or empty data gives default(T);
		/// otherwise the ASCII text is deserialized, and any parse error propagates.
		/// </summary>
		public T GetJsonSetting<T>(String n2_application_id, String n2_setting_name)
		{

			byte[] b_json = this.GetApplicationSetting(n2_application_id, n2_setting_name, StringTable.GetString265());
			if (b_json == null || b_json.Length == 0)
			{
				return default(T);
			}

			return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(
					System.Text.Encoding.ASCII.GetString(b_json)
			);
		}

		/// <summary>
		/// Stores the object's BinaryFormatter bytes in the same branch as the JSON settings. The
		/// object graph must be serializable, or Serialize throws.
		/// </summary>
		public bool SetBinarySetting(String n2_application_id, String n2_setting_name, Object n2_setting)
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
			{
				formatter.Serialize(stream, n2_setting);
				byte[] b_object = stream.ToArray();
				return this.SetApplicationSetting(
					n2_application_id,
					n2_setting_name,
					StringTable.GetString265(),
					b_object);
			}
		}

		/// <summary>
		/// Reads back what SetBinarySetting stored, with SettingBinder restricting which types may
		/// be created. Missing or empty data gives null, and every failure, including a type the
		/// binder refuses, is logged and also gives null.
		/// </summary>
		public Object GetBinarySetting(String n2_application_id, String n2_setting_name)
		{
			try
			{
				byte[] b_object = this.GetApplicationSetting(n2_application_id, n2_setting_name, StringTable.GetString265());
				if (b_object == null || b_object.Length == 0)
				{
					return null;
				}

				using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
				{

					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binForm = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					binForm.Binder = new SettingBinder();
					memStream.Write(b_object, 0, b_object.Length);
					// Rewinding is needed because Write leaves the position at the end, and
					// Deserialize reads from the current position.
					memStream.Seek(0, System.IO.SeekOrigin.Begin);
					return (Object)binForm.Deserialize(memStream);
				}
			}
			catch (Exception ex)
			{
				log.Error(string.Format(
								StringTable.Lu(),
								n2_setting_name, ex
						));
			}

			return null;
		}

		// Any client can alter a stored blob: bind only plain values, generic containers of them and suite types, throw for any other
		private class SettingBinder : System.Runtime.Serialization.SerializationBinder
		{
			/// <summary>
			/// Resolves the type from its type and assembly names, throwing if it cannot be loaded,
			/// then rejects it with a SerializationException unless IsAllowed passes.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, true);
				if (!SettingBinder.IsAllowed(type))
				{
					throw new System.Runtime.Serialization.SerializationException(type.FullName);
				}
				return type;
			}

			/// <summary>
			/// Judges arrays by their element type, and generic types by their definition plus each
			/// type argument, recursively. It accepts primitives, enums, a few core value types,
			/// List, Dictionary, HashSet, KeyValuePair, EqualityComparer-derived comparers from the
			/// core assembly (which Dictionary and HashSet store), types from this assembly, and
			/// types from assemblies that reference it. Example: Dictionary&lt;string, int[]&gt;
			/// passes because string and int are accepted.
			/// </summary>
			private static bool IsAllowed(Type type)
			{
				if (type.IsArray)
				{
					return SettingBinder.IsAllowed(type.GetElementType());
				}
				Type plain = type.IsGenericType ? type.GetGenericTypeDefinition() : type;
				return Array.TrueForAll(type.GetGenericArguments(), SettingBinder.IsAllowed) && (plain.IsPrimitive || plain.IsEnum || plain == typeof(string) || plain == typeof(decimal)
					|| plain == typeof(DateTime) || plain == typeof(TimeSpan) || plain == typeof(Guid) || plain == typeof(List<>) || plain == typeof(Dictionary<,>) || plain == typeof(HashSet<>) || plain == typeof(KeyValuePair<,>)
					|| (plain.Assembly == typeof(EqualityComparer<>).Assembly && plain.BaseType != null && plain.BaseType.IsGenericType && plain.BaseType.GetGenericTypeDefinition() == typeof(EqualityComparer<>))
					|| plain.Assembly == typeof(AcuManager).Assembly || Array.Exists(plain.Assembly.GetReferencedAssemblies(), reference => reference.Name == typeof(AcuManager).Assembly.GetName().Name));
			}
		}

		#endregion

		#region Site Graphic

		/// <summary>
		/// Throws when the icon query returns no tables; GetSiteGraphics applies the same rule to
		/// its query.
		/// </summary>
		public DataSet GetSiteGraphicIcons()
		{
			DataSet imageIconsData = this.QueryDb<Net2Base.Net2Proxy.ProxyGetSiteGraphicIcons>(StringTable.LV());
			if (imageIconsData == null || imageIconsData.Tables.Count <= 0)
			{
				throw new ConfigurationException(StringTable.Lv());
			}

			return imageIconsData;
		}

		public DataSet GetSiteGraphics()
		{
			DataSet imageData = this.QueryDb<Net2Base.Net2Proxy.ProxyGetSiteGraphics>(StringTable.LW());
			if (imageData == null || imageData.Tables.Count <= 0)
			{
				throw new ConfigurationException(StringTable.Lw());
			}

			return imageData;
		}

		#endregion

		#region Lockdown state
		public bool IsLockdownEnabled()
		{
			byte[] webIsOnline = this.GetApplicationSetting(
				StringTable.CachedText887(),
				StringTable.LX(),
				StringTable.CachedText888()
			);
			if (webIsOnline == null)
			{
				return false;
			}
			return (webIsOnline[0] == 1);
		}
		#endregion

		#region Lockdown settings

		public bool InitiateLockdown()
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.InitiateLockdown();
			}
		}

		public bool EndLockdown()
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.EndLockdown();
			}
		}

		#endregion

		#region Temporary access


		/// <summary>
		/// Grants temporary access until a point in time; SetUserTemporaryAccessFor passes a
		/// duration to the proxy instead.
		/// </summary>
		public bool SetUserTemporaryAccessUntil(int n2_user_id, int n2_access_level_id, DateTime n2_until)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.SetUserTemporaryAccess(n2_user_id, n2_access_level_id, n2_until);
			}
		}

		public bool SetUserTemporaryAccessFor(int n2_user_id, int n2_access_level_id, TimeSpan n2_duration)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.SetUserTemporaryAccess(n2_user_id, n2_access_level_id, n2_duration);
			}
		}

		/// <summary>
		/// The pause happens while syncRoot is held, so every other locked call on this instance
		/// also waits at least 500 ms.
		/// </summary>
		public bool RevokeUserTemporaryAccess(int n2_user_id)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				bool result = this.proxyClient.RevokeUserTemporaryAccess(n2_user_id);
				Thread.Sleep(500); //Give the server a moment before the next call
				return result;
			}
		}

		public bool UserHasTemporaryAccess(int n2_user_id)
		{
			this.EnsureConnected();

			lock (this.syncRoot)
			{
				return this.proxyClient.UserHasTemporaryAccess(n2_user_id);
			}

		}

		#endregion

		#region Alarm monitoring
		/// <summary>
		/// Start monitoring for specific events
		/// </summary>
		/// <param name="n2_alarms">Array of event type id's for events to report</param>
		/// <param name="n2_peripherals">Array of ids of devices for which to report events</param>
		/// <param name="n2_polling_time_ms">Polling interval time in ms.</param>
		public void StartPolling(short[] n2_alarms, int[] n2_peripherals, int n2_polling_time_ms = 3000)
		{
			// Starts a thread only when none is running; a second call during polling is ignored,
			// along with its new types, devices and interval. polledEventTypes is set first so
			// OnAcuEvent filters from the start. The thread is a foreground thread, so it keeps
			// the process alive until Dispose stops it.
			if (this.pollingThread == null)
			{
				this.polledEventTypes = n2_alarms;
				this.stopPolling = false;
				this.pollingThread = new Thread(new ParameterizedThreadStart(this.PollEvents));
				this.pollingThread.Start(new PollingArguments { EventTypeIds = n2_alarms, DeviceIds = n2_peripherals, PollIntervalMs = n2_polling_time_ms });
			}
		}

		/// <summary>
		/// Polling thread for new events
		/// </summary>
		/// <param name="poll_parameters">Polling arguments</param>
		private void PollEvents(object poll_parameters)
		{
			// Loops until stopPolling is set, waking once a second and querying only when the
			// manager is connected and at least PollIntervalMs has passed since the last query.
			// Example: with 3000 ms it queries about every third wake-up, and any interval under
			// 1000 ms still queries once per wake-up. A null argument makes the thread log and
			// exit at once.
			log.Debug(StringTable.Lx());
			if (poll_parameters != null)
			{
				int last_id = -1;
				DateTime start_time = DateTime.UtcNow;
				DateTime local_start_time = DateTime.Now;
				PollingArguments parameters = (PollingArguments)poll_parameters;
				String scriptTemplate = StringTable.LY();
				// Device ids and event types are joined with the GetString173 text into one shared
				// filter that both query templates append.
				String commonFilter = string.Format(
					StringTable.Ly(),
					string.Join<int>(StringTable.GetString173(), parameters.DeviceIds),
					string.Join<short>(StringTable.GetString173(), parameters.EventTypeIds)
				);
				String utcQueryTemplate = scriptTemplate + StringTable.LZ() + commonFilter;
				String idQueryTemplate = scriptTemplate + StringTable.Lz() + commonFilter;
				while (!this.stopPolling)
				{
					DateTime now = DateTime.UtcNow;
					try
					{
						if (this.IsConnected)
						{
							if ((now - start_time).TotalMilliseconds >= parameters.PollIntervalMs)
							{
								//Refresh time
								start_time = now;
								// Until the first row is read, the time template selects events
								// from the local start of polling; after that, the id template
								// receives last_id.
								string query = (last_id < 0) ?
									string.Format(utcQueryTemplate, local_start_time) :
									string.Format(idQueryTemplate, last_id);
								DataSet alarms = this.QueryDb<Net2Base.DAO.ProxyPolledEvent>(query);
								if (RowValueReader.HasRows(alarms, true))
								{
									foreach (DataRow alarm in alarms.Tables[0].Rows)
									{
										try
										{
											DateTime event_misctime = RowValueReader.GetDateTime(alarm, 0, DateTime.MinValue, false);
											int event_id = RowValueReader.GetInt(alarm, 1, -1);
											int event_address = RowValueReader.GetInt(alarm, 2, -1);
											short event_subaddress = (short)RowValueReader.GetInt(alarm, 3, -1);
											short event_type = (short)RowValueReader.GetInt(alarm, 4, -1);
											short event_subtype = (short)RowValueReader.GetInt(alarm, 5, -1);
											int event_user_id = RowValueReader.GetInt(alarm, 6, -1);
											int event_card_number = RowValueReader.GetInt(alarm, 7, -1);
											// last_id advances for every row read, including rows
											// later skipped as incomplete.
											last_id = event_id;
											if (event_misctime != DateTime.MinValue
													&& event_id != -1 && event_type != -1)
											{
												// Raised on the polling thread. A handler's
												// exception is caught for that row and logged, and
												// the loop moves on to the next row.
												AcuEvent?.Invoke(event_misctime, event_id, event_type, event_subtype, event_address, event_subaddress, event_user_id, event_card_number);
											}
										}
										catch (Exception ex)
										{
											log.WarnFormat(StringTable.lA(), last_id, ex.Message);
										}
									}
								}
								else
								{
									// Caught by the outer catch below and logged as a warning;
									// polling resumes at the next wake-up.
									throw new Exception(string.Format(
										StringTable.la(),
										GetLastError
									));
								}
							}
						}
					}
					catch (Exception ex)
					{
						log.WarnFormat(StringTable.lB(), ex.Message);
					}
					// This one-second sleep also bounds how long Dispose's Join waits after
					// setting stopPolling, plus any query running at that moment.
					Thread.Sleep(1000);//Sleep between polls
				}
			}
			log.Debug(StringTable.lb());
		}
		#endregion Alarms monitoring

	}
}
