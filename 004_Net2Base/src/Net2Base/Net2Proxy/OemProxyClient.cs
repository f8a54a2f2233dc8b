/*
 * Wraps one web API client in a facade for an access-control server, turning its DAO objects into
 * DataSets and typed datasets. Failures become false, null or an error code, and the exception
 * text goes into LastErrorMessage instead of being thrown. Callers construct the client, call
 * AuthenticateUser to sign in and subscribe to connect, disconnect, live-event and door-status
 * callbacks, then call CheckMinimalViableNet2Version, which sets the flag that GetOperatorLevel
 * depends on. The list of monitored ACU addresses filters live events and is replayed to the
 * server on every connect. A per-door status cache makes sure AcuEvent fires only when a door's
 * intruder-alarm armed state changes. Each user create or update overload builds one ApiUser and
 * then, in sequence, assigns the department, adds a card token and stores or deletes the picture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AcuClient;
using App.Admin;
using log4net;
using Net2WebAPI;
using Net2WebAPI.DAOs;
using ApiIndividualPermission = Net2WebAPI.DAOs.ApiAccessLevelDetail;

namespace Net2Base.Net2Proxy
{
	/// <summary>
	/// Holds one authenticated connection for its whole life. All members share _apiXS and the
	/// last-error text, so calls from several threads can overwrite each other's LastErrorMessage.
	/// </summary>
	public class OemProxyClient
	{
		/// <summary>
		/// Client identifier sent by AuthenticateUser. ValidateOperator sends null here instead and
		/// copies the identifier already held by _apiXS into its temporary client.
		/// </summary>
		private const string CLIENT_ID = "YOUR_CLIENT_ID";
		/// <summary>
		/// The single client every member goes through. It is created in the constructor and
		/// released only by Dispose.
		/// </summary>
		protected ApiClient _apiXS;
		/// <summary>
		/// ACU addresses whose live events are passed on to AcuEvent. MonitorAcu and
		/// StopMonitoringAcu change it while holding a lock on the list itself. HandleConnect
		/// replays it to the server on each connect.
		/// </summary>
		protected List<int> _monitoredACUs;
		/// <summary>
		/// Separates the first OnConnect after authentication, which is only logged, from later
		/// ones, which are reported as reconnects.
		/// </summary>
		protected bool _firstConnectSeen = false;
		/// <summary>
		/// Written only by CheckMinimalViableNet2Version. While it is false, both GetOperatorLevel
		/// overloads return 0 without querying operators.
		/// </summary>
		protected bool _isMinimalViableNet2Version=false;
		// We need to retain some state between door status events stuff
		protected Dictionary<int, ApiDoorStatusDetails> _dictDoorStatusDetails;
		/// <summary>
		/// Plain delegate fields rather than events, raised from HandleDisconnect. Any exception
		/// thrown by a subscriber is swallowed there.
		/// </summary>
		public System.EventHandler Net2ServerDisconnected;
		/// <summary>
		/// Raised from HandleConnect on every connect after the first. Subscriber exceptions are
		/// swallowed.
		/// </summary>
		public System.EventHandler Net2ServerReconnected;
		private static readonly ILog _logger = LogManager.GetLogger("OEM");
		/// <summary>
		/// Raised with the live events of monitored ACUs and with synthetic intruder-alarm armed or
		/// disarmed events built from door status changes.
		/// </summary>
		public event AcuEventHandler AcuEvent;

		/// <summary>
		/// IsPro does not use this enum; it compares the server's product type string directly
		/// against the text "ptNet2Pro".
		/// </summary>
		public enum ProductType
		{
			ptUnknown = 0,
			ptNet2Lite,
			ptNet2Pro
		}

		/// <summary>
		/// One value per optional user field, numbered 1 to 16 in sequence.
		/// </summary>
		[Flags]
		public enum FieldnameFlags
		{
			Address1 = 1,
			Address2 = 2,
			Town = 3,
			County = 4,
			Postcode = 5,
			HomeTelephone = 6,
			HomeFax = 7,
			Mobile = 8,
			Email = 9,
			Position = 10,
			Startdate = 11,
			CarRegistration = 12,
			Notes = 13,
			PersonnelNumber = 14,
			OtherDetails = 15,
			Memo = 16
		}

		/// <summary>
		/// Powers of two, so several door states can be combined in one value; NoFlagSet means none
		/// of them is set.
		/// </summary>
		[Flags]
		public enum DoorStatusFlags
		{
			NoFlagSet = 0,
			IntruderAlarm = 1,
			PSUIsOK = 2,
			TamperStatusGood = 4,
			DoorContactClosed = 8,
			AlarmTripped = 16,
			DoorOpen = 32
		}

		/// <summary>
		/// Return codes for the integer-returning user creation methods.
		/// </summary>
		public static class ErrorCodes
		{
			/// <summary>
			/// Returned by AddNewUser and AddNewAdvancedPermissionsUser in place of a user ID when
			/// any step throws, with the reason in LastErrorMessage.
			/// </summary>
			public const int AddNewUserFailed=-101;
		}

		/// <summary>
		/// Exposes the shared client for calls this class does not wrap. Calls made through it use
		/// the same authenticated session and event subscriptions.
		/// </summary>
		public ApiClient WebApiClient {
			get {
				return _apiXS;
			}
		}

		/// <summary>
		/// -1 until a create succeeds. It is set as soon as the server returns the new user's ID,
		/// before the department, token and image steps, so it still holds that ID if a later step
		/// fails.
		/// </summary>
		protected int _lastCreatedUserId=-1;

		/// <summary>
		/// A port of zero or below falls back to ApiClient.DEFAULT_API_PORT, so
		/// OemProxyClient("host") uses the default port. The dictionary and list are created here
		/// so the event handlers never see null collections.
		/// </summary>
		public OemProxyClient(string host, int port = 0, bool allowSelfSignedCert = true)
		{
			if (port <= 0) {
				port = ApiClient.DEFAULT_API_PORT;
			}
			_apiXS = new ApiClient(host, port, ApiClient.DEFAULT_API_USERNAME, allowSelfSignedCert);
			_dictDoorStatusDetails=new Dictionary<int, ApiDoorStatusDetails>();
			_monitoredACUs = new List<int> ();
		}

		/// <summary>
		/// Returns true only when GetVersion yields at least one entry. A null or empty result, or
		/// any exception, gives false with the reason in LastErrorMessage.
		/// </summary>
		public bool TestConnection()
		{
			bool res = false;
			try {
				// Go unauthenticated on version-call.
				List<ApiVersion> listApiVersion = _apiXS.GetVersion();
				if (listApiVersion != null && listApiVersion.Count > 0) {
					LastErrorMessage = "";
					res = true;
				} else {
					LastErrorMessage = "Invalid version result";
				}
			} catch (Exception ex) {
				res = false;
				LastErrorMessage = ex.Message;
			}
			return res;
		}

		/// <summary>
		/// Releases the shared client, which ends every later call made through this instance.
		/// </summary>
		public void Dispose()
		{
			if (_apiXS != null) {
				_apiXS.Dispose();
			}
		}

		/// <summary>
		/// Must run after authentication and before GetOperatorLevel is relied on. It splits the
		/// version string at each dot and parses every part with int.Parse; because this method has
		/// no try block, a non-numeric part such as "7.0.beta" throws FormatException to the
		/// caller.
		/// </summary>
		public void CheckMinimalViableNet2Version()
		{
			string[] st = this.Net2ServerVersion.Split(new char[]{ '.' });
			int[] net2ServerVersion = new int[st.Length];
			for (int i = 0; i < st.Length; i++) {
				net2ServerVersion [i] = int.Parse (st [i]);
			}
			this._isMinimalViableNet2Version = (net2ServerVersion.Length >= 3 && (net2ServerVersion[0] > 7 || (net2ServerVersion[0] == 7 && net2ServerVersion[1] > 0) || (net2ServerVersion[0] == 7 && net2ServerVersion[1] == 0 && net2ServerVersion[2] >= 16609)));
			if(!this._isMinimalViableNet2Version)
				_logger.Warn ("We advise to update to Net2 v7 SR2 or higher, for the best compatibility.");
		}

		/// <summary>
		/// Stays false until CheckMinimalViableNet2Version has run and found a new enough server.
		/// </summary>
		public bool IsMinimalViableNet2Version
		{
			get {
				return _isMinimalViableNet2Version;
			}
		}
		/// <summary>
		/// Turns "Surname, First Names" into "First Names Surname" before signing in. Returns an
		/// empty dictionary on success and null on failure. Each successful call attaches the four
		/// handlers again with +=, so calling it twice delivers every callback twice.
		/// </summary>
		public Dictionary<string, int> AuthenticateUser(string userName, string password)
		{
			userName = UserNameToAPI (userName);
			try {
				_apiXS.Authenticate(CLIENT_ID, userName, password);
				_apiXS.OnConnect += HandleConnect;
				_apiXS.OnDisconnect += HandleDisconnect;
				_apiXS.OnLiveEvents += HandleLiveEvents;
				_apiXS.OnDoorStatusEvents += HandleDoorStatusEvents;
				// Handlers are attached first, so connect and event callbacks raised once event
				// handling starts are already routed to this class.
				_apiXS.EngageEventHandling ();
				this.LastErrorMessage = "";
			} catch (Exception ex) {
				this.LastErrorMessage = ex.Message;
				return null;
			}
			return new Dictionary<string, int>();
		}

		/// <summary>
		/// Most members set it to "" on success and to the exception message on failure. It is null
		/// until the first such member runs.
		/// </summary>
		public string LastErrorMessage { get; private set; }

		/// <summary>
		/// Compares userName against each operator's name built by NamePartsToUserName, so the
		/// caller must pass the "Surname, FirstName" form. Unlike AuthenticateUser, no
		/// UserNameToAPI conversion is done here. Returns the first matching operator's level, or
		/// -1 when no operator matches, the match has no level, or the query throws.
		/// </summary>
		public int GetOperatorLevel(string userName)
		{
			if(_isMinimalViableNet2Version==false)
				// Old server. No operator level available / has no meaning
				return 0;
			try {
				List<ApiOperator> listOperators = _apiXS.GetOperators ();
				if (listOperators != null && listOperators.Count > 0) {
					foreach (ApiOperator apiOperator in listOperators) {
						if (string.Equals(NamePartsToUserName(apiOperator.Surname,apiOperator.FirstName),userName)) {
							if(apiOperator.OperatorLevel.HasValue)
								return apiOperator.OperatorLevel.Value;
							return -1;
						}
					}
				}
			} catch (Exception ex) {
				// Errors are swallowed without setting LastErrorMessage, so a failed query looks
				// the same as an unknown user: -1.
				;
			}
			return -1;
		}

		/// <summary>
		/// Same lookup as the name overload, matching on UserID instead. Operators without a UserID
		/// are skipped.
		/// </summary>
		public int GetOperatorLevel(int userId)
		{
			if(_isMinimalViableNet2Version==false)
				// Old server. No operator level available / has no meaning
				return 0;
			try {
				List<ApiOperator> listOperators = _apiXS.GetOperators ();
				if (listOperators != null && listOperators.Count > 0) {
					foreach (ApiOperator apiOperator in listOperators) {
						if (apiOperator.UserID!=null && apiOperator.UserID.Value==userId) {
							if(apiOperator.OperatorLevel.HasValue)
								return apiOperator.OperatorLevel.Value;
							return -1;
						}
					}
				}
			} catch (Exception ex) {
				// Swallowed like the name overload, giving -1 with LastErrorMessage left
				// untouched.
				;
			}
			return -1;
		}

		/// <summary>
		/// Checks credentials on a separate, short-lived client built from the shared client's
		/// host, port, client id and certificate setting. This leaves the session and subscriptions
		/// of _apiXS untouched. On success resDict holds "AccessAllowed" mapped to 0; on failure it
		/// stays empty and false is returned.
		/// </summary>
		public bool ValidateOperator(string userName, string password, out Dictionary<string,int> resDict)
		{
			resDict = new Dictionary<string, int> ();
			userName = UserNameToAPI (userName);
			ApiClient api = null;
			try {
				api = new ApiClient (_apiXS.GetHost (), _apiXS.GetPort (), _apiXS.GetClientId (), _apiXS.GetAllowSelfSignedSSLCertificate());

				ApiMFAChallenge challenge = api.Authenticate (null, userName, password);
				// A null challenge counts as success, and so does a challenge whose Error is
				// "mfa_required". Any other non-null challenge is treated as a failed login.
				if (challenge!=null && !string.Equals(challenge.Error, "mfa_required"))
					throw new Exception ("Authentication failed");

				resDict.Add ("AccessAllowed", 0);
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			} finally {
				// The temporary client is always disposed, and a failure while disposing is
				// ignored so it cannot override the result already decided.
				if (api != null) {
					try {
						api.Dispose ();
					} catch {
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Reads the server feature flags on every access. A null features object or a missing flag
		/// gives false; an exception from the call itself reaches the caller.
		/// </summary>
		public bool AdvancedPermissionsEnabled {
			get	{
				ApiServerFeatures features=_apiXS.GetServerFeatures ();
				if (features != null) {
					if (features.UseAdvancedPermissions.HasValue)
						return features.UseAdvancedPermissions.Value;
					}
				return false;
			}
		}

		public string Net2ServerVersion {
			get {
				try {
					return _apiXS.GetServerVersion();
				} catch {
					List<ProxyGetApplicationVersion> appVersionList=_apiXS.Query<ProxyGetApplicationVersion> ("select top 1 ApplicationVersion from Version order by InstallDate desc");
					if (appVersionList!=null && appVersionList.Count>0) {
						ProxyGetApplicationVersion appVersion=appVersionList [0];
						if (appVersion!=null && !string.IsNullOrWhiteSpace (appVersion.ApplicationVersion))
							return appVersion.ApplicationVersion;
					}
				}
				return "0.0.0.0";
			}
		}

		/// <summary>
		/// Has no try block, so API errors reach the caller and LastErrorMessage is not updated.
		/// </summary>
		public void ResetUserAPB(int userId)
		{
			ApiCommandAntiPassbackReset cmdAPBReset = new ApiCommandAntiPassbackReset ();
			cmdAPBReset.UserID = userId;
			_apiXS.ResetAntipassbackArea (cmdAPBReset);
		}

    /// <summary>
    /// Runs the query text as given and converts the typed rows into a DataSet through
    /// ConversionTools. Returns null on failure.
    /// </summary>
    public DataSet QueryDb<T>(string query)
    {
      DataSet res = null;
      try
      {
        res = ConversionTools.ListToDataSet<T>(_apiXS.Query<T>(query));
        LastErrorMessage = "";
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return res;
    }

		/// <summary>
		/// Case-sensitive comparison of the server's product type string. Exceptions from the call
		/// reach the caller.
		/// </summary>
		public bool IsPro {
			get {
				return "ptNet2Pro".Equals (_apiXS.GetProductType());
			}
		}

		/// <summary>
		/// Builds an id-to-name list in which names use the "Surname, FirstName" form. Operators
		/// without a UserID or with both name parts blank are left out. There is no try block, so
		/// API errors reach the caller.
		/// </summary>
		public IOperators GetListOfOperators() {
			OperatorsType opTypes = new OperatorsType ();
      List<ApiOperator> apiOps = _apiXS.GetOperators();
      foreach (ApiOperator apiOp in apiOps)
      {
        string oName = NamePartsToUserName(apiOp.Surname, apiOp.FirstName);
        if (apiOp.UserID.HasValue && !string.IsNullOrWhiteSpace(oName))
        {
          opTypes.Add(apiOp.UserID.Value, oName);
        }
      }
      return opTypes;
		}

		/// <summary>
		/// Accepts the server's LanguageID only when it contains a hyphen, such as "nl-NL". A bare
		/// "nl", a null value or missing properties all give "en-GB".
		/// </summary>
		public string ServerLanguage {
			get {
				ApiServerProperties serverProps=_apiXS.GetServerProperties ();
				if (serverProps != null && serverProps.LanguageID != null && serverProps.LanguageID.Contains ("-"))
					return serverProps.LanguageID;
				return "en-GB";
			}
		}

		/// <summary>
		/// Returns one table with IOBoardID, Name and MACAddress; a board without an ID gets -1.
		/// The DataSet is created before the loop, so an exception while filling it returns the
		/// partly filled set together with the error text.
		/// </summary>
		public DataSet ViewIoBoards()
		{
			DataSet res = null;
			try {
        List<ApiIOBoard> ioBoards = _apiXS.GetIOBoards();
				res = new DataSet ();
				DataTable dtIOBoards = new DataTable ();
				res.Tables.Add (dtIOBoards);

				dtIOBoards.Columns.Add ("IOBoardID", typeof(int));
				dtIOBoards.Columns.Add ("Name", typeof(string));
				dtIOBoards.Columns.Add ("MACAddress", typeof(string));
				foreach (ApiIOBoard row in ioBoards) {
					DataRow dtRow = dtIOBoards.NewRow ();
					dtRow["IOBoardID"]=row.ID.HasValue ? row.ID.Value : -1;
					dtRow["Name"]=row.Name;
					dtRow ["MACAddress"] = row.MacAddress;
					dtIOBoards.Rows.Add (dtRow);
				}
				LastErrorMessage = "";
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
			}
			return res;
		}

    /// <summary>
    /// Same shape as ViewIoBoards for one board's inputs. The input's LocalIndex becomes InputID,
    /// with -1 when it is missing.
    /// </summary>
    public DataSet ViewIoBoardInputs(int boardId)
    {
      DataSet res = null;
      try
      {
        List<ApiIOBoardInput> ioBoardInputs = _apiXS.GetIOBoardInputs(boardId);
        res = new DataSet();
        DataTable dtIOBoardInputs = new DataTable();
        res.Tables.Add(dtIOBoardInputs);

        dtIOBoardInputs.Columns.Add("InputID", typeof(int));
        dtIOBoardInputs.Columns.Add("Name", typeof(string));
        dtIOBoardInputs.Columns.Add("IsPressed", typeof(bool));
        foreach (ApiIOBoardInput row in ioBoardInputs)
        {
          DataRow dtRow = dtIOBoardInputs.NewRow();
          dtRow["InputID"] = row.LocalIndex.HasValue ? row.LocalIndex.Value : -1;
          dtRow["Name"] = row.Name;
          dtRow["IsPressed"] = row.IsPressed;
          dtIOBoardInputs.Rows.Add(dtRow);
        }
        LastErrorMessage = "";
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return res;
    }

    /// <summary>
    /// Same shape for one board's outputs. LocalIndex becomes OutputID, and IsEnergised shows each
    /// output's state.
    /// </summary>
    public DataSet ViewIoBoardOutputs(int boardId)
    {
      DataSet res = null;
      try
      {
        List<ApiIOBoardOutput> ioBoardOutputs = _apiXS.GetIOBoardOutputs(boardId);
        res = new DataSet();
        DataTable dtIOBoardOutputs = new DataTable();
        res.Tables.Add(dtIOBoardOutputs);

        dtIOBoardOutputs.Columns.Add("OutputID", typeof(int));
        dtIOBoardOutputs.Columns.Add("Name", typeof(string));
        dtIOBoardOutputs.Columns.Add("IsEnergised", typeof(bool));
        foreach (ApiIOBoardOutput row in ioBoardOutputs)
        {
          DataRow dtRow = dtIOBoardOutputs.NewRow();
          dtRow["OutputID"] = row.LocalIndex.HasValue ? row.LocalIndex.Value : -1;
          dtRow["Name"] = row.Name;
          dtRow["IsEnergised"] = row.IsEnergised;
          dtIOBoardOutputs.Rows.Add(dtRow);
        }
        LastErrorMessage = "";
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return res;
    }

		/// <summary>
		/// Translates each setting into the API's relay DAO. Only IoBoardRelayOpen maps to
		/// "IoBoardRelayOpen"; every other state is sent as "IoBoardRelayClosed". A null array
		/// sends an empty list rather than skipping the call.
		/// </summary>
		public bool ActivateIoBoardRelays(int ioBoardId, IoBoardRelaySetting[] lstIoBoardRelaySettings)
		{
      try
      {
        List<ApiIOBoardRelay> ioBoardRelaySettings = new List<ApiIOBoardRelay>();
				if (lstIoBoardRelaySettings != null) {
					foreach (IoBoardRelaySetting item in lstIoBoardRelaySettings) {
						ioBoardRelaySettings.Add (new ApiIOBoardRelay () {
							RelayIndex=item.RelayIndex,
							RelayOpenDuration=item.RelayOpenDuration,
							RelaySetting=(item.RelaySetting==IoBoardRelaySetting.IoBoardSettingStates.IoBoardRelayOpen ? "IoBoardRelayOpen" : "IoBoardRelayClosed")});
					}
				}
        _apiXS.OpenIOBoardRelays(ioBoardId, ioBoardRelaySettings);
        LastErrorMessage = "";
      }
      catch (Exception ex)
      {
				LastErrorMessage = ex.Message;
				return false;
      }
      return true;
    }

		/// <summary>
		/// On the first connect it only logs. On later connects it raises Net2ServerReconnected. In
		/// both cases it then registers door status monitoring and every address in _monitoredACUs
		/// with the server again.
		/// </summary>
		private void HandleConnect(object sender, EventArgs eventArgs)
		{
			if (!_firstConnectSeen) {
				_firstConnectSeen = true;
				_logger.Debug ("Event handling activated");
			} else {
				try {
					if(Net2ServerReconnected!=null)
						Net2ServerReconnected(sender, eventArgs);
				} catch  {
					;
				}
			}
			// A failure here is swallowed. Because the loop sits inside the same try, one failing
			// MonitorAcu call stops registration of the ACUs after it.
			try {
				// Initialize signalr event listeners for door status change events
				_apiXS.MonitorDoorStatus ();

				// Re-initialize signalr event listeners using earlier calls of MonitorAcu
				foreach (int acuAddress in _monitoredACUs) {
					_apiXS.MonitorAcu (acuAddress);
				}
			} catch  {
				;
			}
		}

		/// <summary>
		/// Passes the disconnect on to subscribers of Net2ServerDisconnected. Subscriber exceptions
		/// are swallowed so they cannot reach the API client.
		/// </summary>
		private void HandleDisconnect(object sender, EventArgs eventArgs)
		{
			try {
				if(Net2ServerDisconnected!=null)
					Net2ServerDisconnected(sender, eventArgs);
			} catch  {
				;
			}

		}

		/// <summary>
		/// Forwards only events whose DeviceID is in _monitoredACUs, in their arrival order. The
		/// event id is always passed as -1.
		/// </summary>
		private void HandleLiveEvents(List<ApiSignalRLiveEvent> events)
		{
			if (events != null) {
				foreach (ApiSignalRLiveEvent e in events) {
					if (!e.DeviceID.HasValue || !_monitoredACUs.Contains(e.DeviceID.Value)) {
						continue;
					}
					// Handle subaddress==null
					try {
						// A missing SubAddress becomes 0. A missing time, type, subtype, user or
						// token instead throws on .Value, and the catch below drops just that one
						// event.
						short subAddr=(short)(e.SubAddress.HasValue ? e.SubAddress.Value : 0);
						AcuEventHandler evHandler = this.AcuEvent;
						if (evHandler == null)
						{
						}
						else
						{
							evHandler(
								e.EventTime.Value, //eventTime
								-1, //eventId
								e.EventTypeID.Value, //eventType
								e.EventSubTypeID.Value, //eventSubtype
								e.DeviceID.Value, //eventAcuAddress
								subAddr, //eventAcuSubaddress
								e.UserID.Value, //userId
								e.TokenNumber.Value //cardNumber
							);

						}
					} catch  {
						;
					}
				}
			}
		}

		/// <summary>
		/// Compares the armed flag of each status event with the cached value for its door and
		/// raises AcuEvent only on a change. Events without a Status or DoorID are skipped.
		/// </summary>
		private void HandleDoorStatusEvents(List<ApiSignalRDoorStatusEvent> events)
		{
			// Check previous known status with new status for each door
			// event them if statuses differ
			// Although this is not specifically requested, we make it the OemClient's business
			// to send only those events that are relevant to its interface:
			// - IntruderAlarmArmedChanged
			foreach (ApiSignalRDoorStatusEvent e in events) {
				if (e.Status == null)
					continue;
				if (e.DoorID.HasValue) {
					ApiDoorStatusDetails currDetails;
					if(_dictDoorStatusDetails.ContainsKey(e.DoorID.Value)) {
						currDetails=_dictDoorStatusDetails[e.DoorID.Value];
					} else {
						// A fresh cache entry starts with whatever IntruderAlarmArmed its
						// constructor leaves. If that is null, the first reported value for the
						// door always counts as a change and raises an event.
						currDetails = new ApiDoorStatusDetails ();
						_dictDoorStatusDetails[e.DoorID.Value]=currDetails;
					}
					// Example: the cache holds false and the event reports true, so the cache
					// becomes true and an Armed event is raised; a second true is ignored; a later
					// false raises Disarmed.
					if(e.Status.IntruderAlarmArmed.HasValue && e.Status.IntruderAlarmArmed.Value!=currDetails.IntruderAlarmArmed) {
						currDetails.IntruderAlarmArmed = e.Status.IntruderAlarmArmed;
						// Send event
						try {
							// IntruderAlarm 80 - Door Alarm Armed - 1 - In this case the 'door' is a
							// general device on the system which has had its intruder alarm series of
							// relays activated, and thus is in alarmed state
							// IntruderAlarmDisarm - 81 - Door Alarm Disarmed - 1 - In this case the
							// 'door' is a general device on the system which has had its intruder
							// alarm series of relays deactivated, and thus is in normal state again
							AcuEvent(DateTime.Now, -1, (short)EventViewEnums.Net2EventTypes.IntruderAlarm, (short)(e.Status.IntruderAlarmArmed.Value ? (short)EventViewEnums.Net2EventSubTypes.Armed
								: (short)EventViewEnums.Net2EventSubTypes.Disarmed),
								e.DoorID.Value, 0, 0, 0);
						} catch {
							;
						}
					}
				}
			}

		}

		/// <summary>
		/// Loads the user's individual permissions and returns one row per permission, with the
		/// area ID, an empty name and the timezone ID. A missing user or permission set gives null
		/// without touching LastErrorMessage. A permission lacking AreaID or TimezoneID throws on
		/// .Value, which gives null with the error text.
		/// </summary>
		public IIndividualReaderAreas ViewUserIndividualAccessAdvancedPermissions(int userId)
		{
			try {
				ApiUser user = _apiXS.GetUserWithAPsMinimalProjection (userId);
				if (user == null || user.DoorAccessPermissionSet == null)
					return null;
				List<ApiIndividualPermission> indPermissions=user.DoorAccessPermissionSet.IndividualPermissions;
				IndividualReaderAreasType iraTypes = new IndividualReaderAreasType ();
				IndividualReaderAreasSet ebSet=iraTypes.IndividualReaderAreasDataSource;
				foreach(ApiIndividualPermission perm in indPermissions)
				{
					ebSet.IndividualReaderAreas.AddIndividualReaderAreasRow (perm.AreaID.Value,"",perm.TimezoneID.Value);
				}
				LastErrorMessage="";
				return iraTypes;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return null;
			}
		}

		/// <summary>
		/// Returns the user's assigned access level IDs together with their names, looked up from
		/// the server's full list of access levels.
		/// </summary>
		public IAccessLevels ViewUserAccessLevelsAdvancedPermissions(int userId)
		{
			try {
				ApiUser user = _apiXS.GetUserWithAPsMinimalProjection (userId);
				if (user == null || user.DoorAccessPermissionSet == null)
					return null;
				List<int> accessLevels=user.DoorAccessPermissionSet.AccessLevels;
				// ToDictionary throws if two access levels share an ID, which fails the whole call
				// with null.
				Dictionary<int,string> allAccessLevelsById=_apiXS.GetAccessLevelIdNames ().Where (a => a.ID.HasValue).ToDictionary (a => a.ID.Value, a=>a.Name);
				AccessLevelsType alTypes = new AccessLevelsType ();
				AccessLevelsSet alSet=alTypes.AccessLevelsDataSource;
				foreach(int accessLevelId in accessLevels)
				{
					string name, val;
					// A level ID not found in the server's list still gets a row, with an empty
					// name.
					name = allAccessLevelsById.TryGetValue (accessLevelId, out val) ? val : "";
					alSet.AccessLevel.AddAccessLevelRow(accessLevelId, name);
				}
				LastErrorMessage="";
				return alTypes;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return null;
			}
		}
		/// <summary>
		/// Lists every access level that has both an ID and a non-blank name. A null list from the
		/// server gives null without setting LastErrorMessage.
		/// </summary>
		public IAccessLevels ViewAccessLevels()
		{
			try {
				List<ApiNameId> apiAccessLevelIdNames = _apiXS.GetAccessLevelIdNames ();
				if(apiAccessLevelIdNames==null)
					return null;
				AccessLevelsType alTypes = new AccessLevelsType ();
				AccessLevelsSet alSet=alTypes.AccessLevelsDataSource;
				foreach (ApiNameId apiAccessLevelIdName in apiAccessLevelIdNames) {
					if (apiAccessLevelIdName.ID.HasValue && !string.IsNullOrWhiteSpace (apiAccessLevelIdName.Name)) {
						alSet.AccessLevel.AddAccessLevelRow (apiAccessLevelIdName.ID.Value,apiAccessLevelIdName.Name);
					}
				}
				LastErrorMessage="";
				return alTypes;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return null;
			}
		}
		public IIndividualReaderAreas ViewAccessLevels(int userId)
		{
			LastErrorMessage = "View AccessLevels(userId) not yet supported";
			return null;
		}
		public IAccessLevelDetails ViewAccessLevelDetail(int accessLevelId)
		{
			LastErrorMessage = "View AccessLevelDetail(accessLevelId) not yet supported";
			return null;
		}
		/// <summary>
		/// Reads AreaID and TimezoneID from each row of the first table. A null set, or one without
		/// tables, creates the level with no details. ID 0 marks the level as new.
		/// </summary>
		public bool AddAccessLevel(string accessLevelName, AccessLevelDetailSet accessLevelDetail)
		{
			try {
				List<ApiAccessLevelDetail> alDetails = new List<ApiAccessLevelDetail> ();
				if (accessLevelDetail != null && accessLevelDetail.Tables != null && accessLevelDetail.Tables.Count>0) {
					foreach (DataRow rw in accessLevelDetail.Tables [0].Rows) {
						alDetails.Add (new ApiAccessLevelDetail () {
							AreaID = RowValueReader.GetNullableInt (rw, "AreaID"),
							TimezoneID=RowValueReader.GetNullableInt (rw, "TimezoneID")
						});
					}
				}
				_apiXS.NewAccessLevel (new ApiAccessLevelDetails () { ID = 0, Name = accessLevelName, Details = alDetails });
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			}
		}
		/// <summary>
		/// Sends the given name and the details read from the first table's rows under the existing
		/// ID. A null or tableless set sends an empty detail list.
		/// </summary>
		public bool UpdateAccessLevel(int accessLevelId, string accessLevelName, AccessLevelDetailSet accessLevelDetail)
		{
			try {
				List<ApiAccessLevelDetail> alDetails = new List<ApiAccessLevelDetail> ();
				if (accessLevelDetail != null && accessLevelDetail.Tables != null && accessLevelDetail.Tables.Count>0) {
					foreach (DataRow rw in accessLevelDetail.Tables [0].Rows) {
						alDetails.Add (new ApiAccessLevelDetail () {
							AreaID = RowValueReader.GetNullableInt (rw, "AreaID"),
							TimezoneID=RowValueReader.GetNullableInt (rw, "TimezoneID")
						});
					}
				}
				_apiXS.UpdateAccessLevel (new ApiAccessLevelDetails () { ID = accessLevelId, Name = accessLevelName, Details = alDetails });
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			}
		}
		public bool DeleteAccessLevel(int accessLevelId)
		{
			try {
				_apiXS.DeleteAccessLevel (accessLevelId);
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			}
		}

    /// <summary>
    /// Lists all users, with no filter and no images.
    /// </summary>
    public IUsers ViewUserRecords()
    {
      return ViewUserRecords(null);
    }

    /// <summary>
    /// Lists users that match an optional where clause, without images.
    /// </summary>
    public IUsers ViewUserRecords(string where)
    {
      return ViewUserRecords(where, false);
    }

		/// <summary>
		/// Asking for images returns null with a message before any query is made.
		/// </summary>
		public IUsers ViewUserRecords(string where, bool includeImages)
		{
      if (includeImages)
      {
        LastErrorMessage = "Include images not yet supported";
        return null;
      }
      try
      {
        // Left-joining AccessLevels on the level name supplies AccessLevelID. A user whose level
        // name has no matching row gets a null AccessLevelID, and AddUserRow below then throws on
        // .Value.
        string sql = "SELECT ue.UserID, ue.UserGUID, ue.FirstName, ue.MiddleName, ue.Surname, ue.UserName, ue.ExpiryDate, ue.ActivateDate, ue.PIN, ue.AccessLevelName, ue.DepartmentId, ue.DepartmentName, ue.Active, ue.Telephone, ue.Extension, ue.Fax, ue.Field1_100, ue.Field2_100, ue.Field3_50, ue.Field4_50, ue.Field5_50, ue.Field6_50, ue.Field7_50, ue.Field8_50, ue.Field9_50, ue.Field10_50, ue.Field11_50, ue.Field12_50, ue.Field13_Memo, ue.Field14_50, ue.LastAccessTime, ue.LastKnownLocation, ue.AntiPassbackUser, ue.AlarmUser, ue.StaffCategoryID, ue.LastUpdated, als.AccessLevelID FROM UsersEx ue LEFT OUTER JOIN AccessLevels als on ue.AccessLevelName=als.AccessLevelName";
        if (!string.IsNullOrWhiteSpace(where))
        {
          // A where clause rejected by ValidateSqlInjection returns null, with the rejection text
          // already set in LastErrorMessage.
          if (!ValidateSqlInjection(where))
            return null;
          sql += " WHERE " + where;
        }
				List<ProxyGetUsersEx> ues = _apiXS.Query<ProxyGetUsersEx>(sql);

				if (ues == null)
					return null;

				UsersType users = new UsersType ();
				UsersSet dataSet = users.UsersDataSource;
				foreach (ProxyGetUsersEx ue in ues)
				{
					// Rows without a UserID are skipped. Every other row must carry ActivateDate,
					// AccessLevelID, Active, DepartmentID, AntiPassbackUser and AlarmUser; if any
					// is missing, the whole call fails and returns null.
					if (ue.UserID.HasValue) {
						// A null ExpiryDate becomes ProxyConstants.NEVER_EXPIRES_DATE. Null
						// LastAccessTime and LastUpdated become DateTime.MinValue. A null UserGUID
						// becomes Guid.Empty, while a malformed GUID string throws. The last
						// argument joins first name and surname with a space, so a missing first
						// name yields a leading space.
						dataSet.User.AddUserRow (ue.UserID.Value, ue.FirstName, ue.MiddleName, ue.Surname, ue.ActivateDate.Value, 
							ue.AccessLevelID.Value, ue.AccessLevelName, ue.Active.Value, ue.DepartmentID.Value, ue.DepartmentName, -1, 
							ue.LastKnownLocation, ue.AntiPassbackUser.Value, ue.AlarmUser.Value, "", ue.PIN, ue.Telephone, 
							ue.Extension, 0, 0, !ue.ExpiryDate.HasValue ? ProxyConstants.NEVER_EXPIRES_DATE : ue.ExpiryDate.Value, 
							ue.Fax, ue.Field1_100, ue.Field2_100, ue.Field3_50, 
							ue.Field4_50, ue.Field5_50, ue.Field6_50, ue.Field7_50, ue.Field8_50,
							ue.Field9_50, ue.Field10_50, ue.Field11_50, ue.Field12_50, ue.Field13_Memo,
							ue.Field14_50, true, "", !ue.LastAccessTime.HasValue ? DateTime.MinValue : ue.LastAccessTime.Value, 
							ue.UserGUID == null ? Guid.Empty : Guid.Parse(ue.UserGUID), !ue.LastUpdated.HasValue ? DateTime.MinValue : ue.LastUpdated.Value,
              false, false, string.Join(" ", new string[2]{ue.FirstName, ue.Surname})
						);
          }
				}
				LastErrorMessage = "";
				return users;
      }
      catch (Exception ex)
      {
				LastErrorMessage = ex.Message;
				return null;
			}
		}

		/// <summary>
		/// Calls DeleteUser with its second argument set to true.
		/// </summary>
		public bool PurgeUser(int userId)
		{
			try {
				_apiXS.DeleteUser (userId, true);
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Read it after AddNewUser, AddNewAdvancedPermissionsUser or AddUserRecord to get the ID
		/// of the user created last. It still holds an older value if a create failed before the
		/// server returned an ID.
		/// </summary>
		public int LastCreatedUserId {
			get {
				return _lastCreatedUserId;
			}
		}
		/// <summary>
		/// Forwards to the overload below with no picture.
		/// </summary>
		public int AddNewAdvancedPermissionsUser(AccessLevelsSet.AccessLevelDataTable accessLevels, IndividualReaderAreasSet.IndividualReaderAreasDataTable readerAreas, int departmentId, bool antiPassbackInd, bool alarmUserInd,
			string firstName, string middleName, string surname, string telephoneNo, string telephoneExtension, string pinCode, string pictureFileName, DateTime activationDate,
			int cardNumber, int cardTypeId, bool active, string faxNo, DateTime expiryDate, string[] customFields, bool lockdownExempt)
		{
			return AddNewAdvancedPermissionsUser (accessLevels, readerAreas, departmentId, antiPassbackInd, alarmUserInd,
				firstName, middleName, surname, telephoneNo, telephoneExtension, pinCode, pictureFileName, activationDate,
				cardNumber, cardTypeId, active, faxNo, expiryDate, customFields, null, lockdownExempt);
		}
		/// <summary>
		/// Creates the user with access levels and individual reader areas taken from the two
		/// tables. It then assigns the department, adds a card and stores the picture, in that
		/// order. Returns the new ID, or ErrorCodes.AddNewUserFailed if any step throws. A failure
		/// after creation still leaves the user on the server, with its ID in LastCreatedUserId.
		/// </summary>
		public int AddNewAdvancedPermissionsUser(AccessLevelsSet.AccessLevelDataTable accessLevels, IndividualReaderAreasSet.IndividualReaderAreasDataTable readerAreas, int departmentId, bool antiPassbackInd, bool alarmUserInd,
			string firstName, string middleName, string surname, string telephoneNo, string telephoneExtension, string pinCode, string pictureFileName, DateTime activationDate,
			int cardNumber, int cardTypeId, bool active, string faxNo, DateTime expiryDate, string[] customFields, Image userPicture, bool lockdownExempt)
		{
			try {
				byte[] userPictureBytes=null;
				// The picture is always re-encoded as JPEG. An empty encoding is treated as no
				// picture, so HasImage is false and no image upload follows.
				if (userPicture != null) {
					using (MemoryStream ms = new MemoryStream()) {
						userPicture.Save (ms, ImageFormat.Jpeg);
						userPictureBytes=ms.ToArray ();
						if (userPictureBytes != null && userPictureBytes.Length == 0)
							userPictureBytes = null;
					}
				}
				// Prepare new
				ApiUser res = _apiXS.NewUser (new ApiUser () {
						ID = 0,
						FirstName = firstName,
						MiddleName = middleName,
						Surname = surname,
						ExpiryDate = expiryDate,
						ActivateDate = activationDate,
						PIN = pinCode,
						Telephone = telephoneNo,
						Extension = telephoneExtension,
						Fax = faxNo,
						IsAntiPassbackUser = antiPassbackInd,
						IsAlarmUser = alarmUserInd,
						IsLockdownExempt = lockdownExempt,
						HasImage = userPictureBytes!=null,
						CustomFields = this.GetApiCustomFields (customFields),
						DoorAccessPermissionSet = this.GetDoorAccessPermissionSet (accessLevels, readerAreas)
					});
				// A reply without an ID is turned into an exception so that the catch below
				// reports failure.
				if (res == null || !res.ID.HasValue)
					throw new Exception ("Adding a user failed");

				// Remember last added userid for retrieval outside this method
				_lastCreatedUserId = res.ID.Value;

				_apiXS.AssignUserDepartment (res.ID.Value, new ApiNameId () { ID = departmentId });
				// A card token is added only for numbers from 1 to 99999999, that is, at most
				// eight digits. A cardNumber of 0, a negative number or 100000000 creates the user
				// without any card.
				if (cardNumber > 0 && cardNumber <= 99999999)
					_apiXS.AddUserToken (res.ID.Value, new ApiToken () { ID = 0, TokenType = ApiClient.ConvertCardTypeIdToApiCardType (cardTypeId), TokenValue = cardNumber.ToString (), IsLost = false });

				if (userPictureBytes != null)
					_apiXS.AddUserImage (res.ID.Value, userPictureBytes);

				LastErrorMessage = "";
				return res.ID.Value;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return ErrorCodes.AddNewUserFailed;
			}
		}
		/// <summary>
		/// Updates the user with access levels and reader areas from the tables, then reassigns the
		/// department and handles the picture. deleteImage wins over a supplied picture: the image
		/// is deleted and HasImage is sent as false. With no picture and no deletion, no image call
		/// is made.
		/// </summary>
		public bool UpdateUserRecord(int userId, AccessLevelsSet.AccessLevelDataTable accessLevels, IndividualReaderAreasSet.IndividualReaderAreasDataTable readerAreas, int departmentId, bool antiPassbackInd, bool alarmUserInd,
			string firstName, string middleName, string surname, string telephoneNo, string telephoneExtension, string pinCode, string pictureFileName, DateTime activationDate,
			bool activeInd, string faxNo, DateTime expiryDate, string[] customFields, Image userPicture, bool deleteImage, bool lockdownExempt)
		{
			try {
				byte[] userPictureBytes=null;
        if (userPicture != null)
        {
					using (MemoryStream ms = new MemoryStream()) {
						userPicture.Save (ms, ImageFormat.Jpeg);
						userPictureBytes=ms.ToArray ();
						if (userPictureBytes != null && userPictureBytes.Length == 0)
							userPictureBytes = null;
					}
				}
				ApiUser res = _apiXS.UpdateUser (new ApiUser () {
						ID = userId,
						FirstName = firstName,
						MiddleName = middleName,
						Surname = surname,
						ExpiryDate = expiryDate,
						ActivateDate = activationDate,
						PIN = pinCode,
						Telephone = telephoneNo,
						Extension = telephoneExtension,
						Fax = faxNo,
						IsAntiPassbackUser = antiPassbackInd,
						IsAlarmUser = alarmUserInd,
						HasImage = userPictureBytes!=null && !deleteImage,
						CustomFields = this.GetApiCustomFields (customFields),
						DoorAccessPermissionSet = this.GetDoorAccessPermissionSet (accessLevels, readerAreas)
					});
				if (res == null || !res.ID.HasValue)
					throw new Exception ("Update user failed for unknown reason");
				_apiXS.AssignUserDepartment (userId, new ApiNameId () { ID = departmentId });
				if (deleteImage)
					_apiXS.DeleteUserImage (userId);
				else if (userPictureBytes!=null)
					_apiXS.AddUserImage (userId, userPictureBytes);
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			}
		}
		/// <summary>
		/// Replaces the user's permissions with the single access level accessLevelId and no
		/// individual areas. This overload makes no image calls.
		/// </summary>
		public bool UpdateUserRecord(int userId, int accessLevelId, int departmentId, bool antiPassbackInd, bool alarmUserInd,
			string firstName, string middleName, string surname, string telephoneNo, string telephoneExtension, string pinCode, string pictureFileName, DateTime activationDate,
			bool activeInd, string faxNo, DateTime expiryDate, string[] customFields)
		{
			try {
				ApiUser res = _apiXS.UpdateUser (new ApiUser () {
						ID = userId,
						FirstName = firstName,
						MiddleName = middleName,
						Surname = surname,
						ExpiryDate = expiryDate,
						ActivateDate = activationDate,
						PIN = pinCode,
						Telephone = telephoneNo,
						Extension = telephoneExtension,
						Fax = faxNo,
						IsAntiPassbackUser = antiPassbackInd,
						IsAlarmUser = alarmUserInd,
						CustomFields = this.GetApiCustomFields (customFields),
						DoorAccessPermissionSet = this.GetDoorAccessPermissionSet (accessLevelId)
					});
				if (res == null || !res.ID.HasValue)
					throw new Exception ("Update user failed for unknown reason");
				_apiXS.AssignUserDepartment (userId, new ApiNameId () { ID = departmentId });
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			}
		}
		/// <summary>
		/// Same as the table-based update with a picture, but without any image handling, and with
		/// the lockdown exemption sent to the server.
		/// </summary>
		public bool UpdateUserRecord(int userId, AccessLevelsSet.AccessLevelDataTable accessLevels, IndividualReaderAreasSet.IndividualReaderAreasDataTable readerAreas, int departmentId, bool antiPassbackInd, bool alarmUserInd,
			string firstName, string middleName, string surname, string telephoneNo, string telephoneExtension, string pinCode, string pictureFileName, DateTime activationDate,
			bool activeInd, string faxNo, DateTime expiryDate, string[] customFields, bool lockdownExempt)
		{
			try {
				ApiUser res = _apiXS.UpdateUser (new ApiUser () {
						ID = userId,
						FirstName = firstName,
						MiddleName = middleName,
						Surname = surname,
						ExpiryDate = expiryDate,
						ActivateDate = activationDate,
						PIN = pinCode,
						Telephone = telephoneNo,
						Extension = telephoneExtension,
						Fax = faxNo,
						IsAntiPassbackUser = antiPassbackInd,
						IsAlarmUser = alarmUserInd,
						IsLockdownExempt=lockdownExempt,
						CustomFields = this.GetApiCustomFields (customFields),
						DoorAccessPermissionSet = this.GetDoorAccessPermissionSet (accessLevels, readerAreas)
					});
				if (res == null || !res.ID.HasValue)
					throw new Exception ("Update user failed for unknown reason");
				_apiXS.AssignUserDepartment (userId, new ApiNameId () { ID = departmentId });
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			}
		}
		/// <summary>
		/// Sets only individual reader areas from the first table of readerAreas, with an empty
		/// access level list, and always sends IsLockdownExempt as false.
		/// </summary>
		public bool UpdateUserRecord(int userId, IIndividualReaderAreas readerAreas, int departmentId, bool antiPassbackInd, bool alarmUserInd,
			string firstName, string middleName, string surname, string telephoneNo, string telephoneExtension, string pinCode, string pictureFileName, DateTime activationDate,
			bool activeInd, string faxNo, DateTime expiryDate, string[] customFields)
		{
			try {
				ApiUser res = _apiXS.UpdateUser (new ApiUser () {
						ID = userId,
						FirstName = firstName,
						MiddleName = middleName,
						Surname = surname,
						ExpiryDate = expiryDate,
						ActivateDate = activationDate,
						PIN = pinCode,
						Telephone = telephoneNo,
						Extension = telephoneExtension,
						Fax = faxNo,
						IsAntiPassbackUser = antiPassbackInd,
						IsAlarmUser = alarmUserInd,
						IsLockdownExempt = false,
						CustomFields = this.GetApiCustomFields (customFields),
						DoorAccessPermissionSet = this.GetDoorAccessPermissionSet (readerAreas)
					});
				if (res == null || !res.ID.HasValue)
					throw new Exception ("Update user failed for unknown reason");
				_apiXS.AssignUserDepartment (userId, new ApiNameId () { ID = departmentId });
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			}
		}
		/// <summary>
		/// Single access level update with the same picture rules as the table-based overload:
		/// deleteImage takes precedence over a new picture.
		/// </summary>
		public bool UpdateUserRecord(int userId, int accessLevelId, int departmentId, bool antiPassbackInd, bool alarmUserInd,
			string firstName, string middleName, string surname, string telephoneNo, string telephoneExtension, string pinCode, string pictureFileName, DateTime activationDate,
			bool activeInd, string faxNo, DateTime expiryDate, string[] customFields, Image userPicture, bool deleteImage, bool lockdownExempt)
		{
			try {
				byte[] userPictureBytes=null;
				if (userPicture != null) {
					using (MemoryStream ms = new MemoryStream()) {
						userPicture.Save (ms, ImageFormat.Jpeg);
						userPictureBytes=ms.ToArray ();
						if (userPictureBytes != null && userPictureBytes.Length == 0)
							userPictureBytes = null;
					}
				}
				ApiUser res = _apiXS.UpdateUser (new ApiUser () {
					ID = userId,
					FirstName = firstName,
					MiddleName = middleName,
					Surname = surname,
					ExpiryDate = expiryDate,
					ActivateDate = activationDate,
					PIN = pinCode,
					Telephone = telephoneNo,
					Extension = telephoneExtension,
					Fax = faxNo,
					IsAntiPassbackUser = antiPassbackInd,
					IsAlarmUser = alarmUserInd,
					IsLockdownExempt=lockdownExempt,
					HasImage = userPictureBytes!=null && !deleteImage,
					CustomFields = this.GetApiCustomFields (customFields),
					DoorAccessPermissionSet = this.GetDoorAccessPermissionSet (accessLevelId)
				});
				if (res == null || !res.ID.HasValue)
					throw new Exception ("Update user failed for unknown reason");
				_apiXS.AssignUserDepartment (userId, new ApiNameId () { ID = departmentId });
				if (deleteImage)
					_apiXS.DeleteUserImage (userId);
				else if (userPictureBytes!=null)
					_apiXS.AddUserImage (userId, userPictureBytes);
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			}
		}
		/// <summary>
		/// Forwards with no picture file name, no picture and lockdownExempt false.
		/// </summary>
		public int AddNewUser(int accessLevelId, int departmentId, bool antiPassbackInd, bool alarmUserInd,
			string firstName, string middleName, string surname, string telephoneNo, string telephoneExtension, string pinCode, string pictureFileName, DateTime activationDate,
			int cardNumber, int cardTypeId, bool active, string faxNo, DateTime expiryDate, string[] customFields)
		{
			return AddNewUser (accessLevelId, departmentId, antiPassbackInd, alarmUserInd, firstName,
				middleName, surname, telephoneNo, telephoneExtension, pinCode, null, activationDate,
				cardNumber, cardTypeId, active, faxNo, expiryDate, customFields, null, false);
		}

		/// <summary>
		/// Same create sequence as AddNewAdvancedPermissionsUser, but with one access level and no
		/// individual areas: create, remember the ID, set the department, add a card in the 1 to
		/// 99999999 range, then store the picture.
		/// </summary>
		public int AddNewUser(int accessLevelId, int departmentId, bool antiPassbackInd, bool alarmUserInd,
			string firstName, string middleName, string surname, string telephoneNo, string telephoneExtension, string pinCode, string pictureFileName, DateTime activationDate,
			int cardNumber, int cardTypeId, bool active, string faxNo, DateTime expiryDate, string[] customFields, Image userPicture, bool lockdownExempt)
		{
			try {
				byte[] userPictureBytes=null;
				if (userPicture != null) {
					using (MemoryStream ms = new MemoryStream()) {
						userPicture.Save (ms, ImageFormat.Jpeg);
						userPictureBytes=ms.ToArray ();
						if (userPictureBytes!=null && userPictureBytes.Length == 0)
							userPictureBytes = null;
					}
				}
				ApiUser res = _apiXS.NewUser (new ApiUser () {
						ID = 0,
						FirstName = firstName,
						MiddleName = middleName,
						Surname = surname,
						ExpiryDate = expiryDate,
						ActivateDate = activationDate,
						PIN = pinCode,
						Telephone = telephoneNo,
						Extension = telephoneExtension,
						Fax = faxNo,
						IsAntiPassbackUser = antiPassbackInd,
						IsAlarmUser = alarmUserInd,
						IsLockdownExempt=lockdownExempt,
						HasImage = userPictureBytes!=null,
						CustomFields = this.GetApiCustomFields (customFields),
						DoorAccessPermissionSet = this.GetDoorAccessPermissionSet (accessLevelId)
					});
				if (res == null || !res.ID.HasValue)
					throw new Exception ("Adding a user failed");
				// Remember last added userid for retrieval outside this method
				_lastCreatedUserId = res.ID.Value;
				// Add user to the system
				_apiXS.AssignUserDepartment (res.ID.Value, new ApiNameId () { ID = departmentId });
				if (cardNumber > 0 && cardNumber <= 99999999)
					_apiXS.AddUserToken (res.ID.Value, new ApiToken () { ID = 0, TokenType = ApiClient.ConvertCardTypeIdToApiCardType (cardTypeId), TokenValue = cardNumber.ToString (), IsLost = false });
				if(userPictureBytes!=null)
					_apiXS.AddUserImage (res.ID.Value, userPictureBytes);
				LastErrorMessage = "";
				return res.ID.Value;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return ErrorCodes.AddNewUserFailed;
			}
		}
		/// <summary>
		/// Creates the user with individual reader areas only and no picture. Unlike the other
		/// create overloads it has no try block, so API failures throw to the caller and
		/// LastErrorMessage is not updated.
		/// </summary>
		public int AddNewUser(IIndividualReaderAreas readerAreas, int departmentId, bool antiPassbackInd, bool alarmUserInd,
			string firstName, string middleName, string surname, string telephoneNo, string telephoneExtension, string pinCode, string pictureFileName, DateTime activationDate,
			int cardNumber, int cardTypeId, bool active, string faxNo, DateTime expiryDate, string[] customFields)
		{
			// Prepare new
			ApiUser res = _apiXS.NewUser (new ApiUser () {
					ID = 0,
					FirstName = firstName,
					MiddleName = middleName,
					Surname = surname,
					ExpiryDate = expiryDate,
					ActivateDate = activationDate,
					PIN = pinCode,
					Telephone = telephoneNo,
					Extension = telephoneExtension,
					Fax = faxNo,
					IsAntiPassbackUser = antiPassbackInd,
					IsAlarmUser = alarmUserInd,
					IsLockdownExempt=false,
					HasImage = false,
					CustomFields = this.GetApiCustomFields (customFields),
					DoorAccessPermissionSet = this.GetDoorAccessPermissionSet (readerAreas)
				});
			if (res == null || !res.ID.HasValue)
				throw new Exception ("Adding a user failed");
			// Remember last added userid for retrieval outside this method
			_lastCreatedUserId = res.ID.Value;
			// Add user to the system
			_apiXS.AssignUserDepartment (res.ID.Value, new ApiNameId () { ID = departmentId });
			if (cardNumber > 0 && cardNumber <= 99999999)
				_apiXS.AddUserToken (res.ID.Value, new ApiToken () { ID = 0, TokenType = ApiClient.ConvertCardTypeIdToApiCardType (cardTypeId), TokenValue = cardNumber.ToString (), IsLost = false });
			return res.ID.Value;
		}
		/// <summary>
		/// Same sequence as the single-access-level AddNewUser, but reports only true or false.
		/// Read LastCreatedUserId for the new ID.
		/// </summary>
		public bool AddUserRecord(int accessLevelId, int departmentId, bool antiPassbackInd, bool alarmUserInd,
			string firstName, string middleName, string surname, string telephoneNo, string telephoneExtension, string pinCode, string pictureFileName, DateTime activationDate,
			int cardNumber, int cardTypeId, bool active, string faxNo, DateTime expiryDate, string[] customFields, Image userPicture, bool lockdownExempt=false)
		{
			try {
				byte[] userPictureBytes=null;
				if (userPicture != null) {
					using (MemoryStream ms = new MemoryStream()) {
						userPicture.Save (ms, ImageFormat.Jpeg);
						userPictureBytes=ms.ToArray ();
						if (userPictureBytes != null && userPictureBytes.Length == 0)
							userPictureBytes = null;
					}
				}
				ApiUser res = _apiXS.NewUser (new ApiUser () {
						ID = 0,
						FirstName = firstName,
						MiddleName = middleName,
						Surname = surname,
						ExpiryDate = expiryDate,
						ActivateDate = activationDate,
						PIN = pinCode,
						Telephone = telephoneNo,
						Extension = telephoneExtension,
						Fax = faxNo,
						IsAntiPassbackUser = antiPassbackInd,
						IsAlarmUser = alarmUserInd,
						IsLockdownExempt=lockdownExempt,
						HasImage = userPictureBytes!=null,
						CustomFields = this.GetApiCustomFields (customFields),
						DoorAccessPermissionSet = this.GetDoorAccessPermissionSet (accessLevelId)
					});
				if (res == null || !res.ID.HasValue)
					throw new Exception ("Adding a user failed");
				// Remember last added userid for retrieval outside this method
				_lastCreatedUserId = res.ID.Value;
				// Add user to the system
				_apiXS.AssignUserDepartment (res.ID.Value, new ApiNameId () { ID = departmentId });
				if (cardNumber > 0 && cardNumber <= 99999999)
					_apiXS.AddUserToken (res.ID.Value, new ApiToken () { ID = 0, TokenType = ApiClient.ConvertCardTypeIdToApiCardType (cardTypeId), TokenValue = cardNumber.ToString (), IsLost = false });
				if(userPictureBytes!=null)
					_apiXS.AddUserImage (res.ID.Value, userPictureBytes);
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			}
		}
		/// <summary>
		/// Forwards to the picture overload with no picture and the default lockdownExempt of
		/// false.
		/// </summary>
		public bool AddUserRecord(int accessLevelId, int departmentId, bool antiPassbackInd, bool alarmUserInd,
			string firstName, string middleName, string surname, string telephoneNo, string telephoneExtension, string pinCode, string pictureFileName, DateTime activationDate,
			int cardNumber, int cardTypeId, bool active, string faxNo, DateTime expiryDate, string[] customFields)
		{
			bool res = false;
			try {
				res=this.AddUserRecord(accessLevelId, departmentId, antiPassbackInd, alarmUserInd,
					firstName, middleName, surname, telephoneNo, telephoneExtension, pinCode, pictureFileName,
					activationDate,
					cardNumber, cardTypeId, active, faxNo, expiryDate, customFields, null);
				LastErrorMessage = "";
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
			}
			return res;
		}

		/// <summary>
		/// Turns the custom field values into numbered API fields starting at 1. A null array gives
		/// an empty list, and null entries are left out but still use up their number.
		/// </summary>
		private List<ApiCustomField> GetApiCustomFields(string[] customFields)
		{
			List<ApiCustomField> apiCustomFields=new List<ApiCustomField>();
			if (customFields != null) {
				// A 15-element array is treated as having an unused first slot, which is skipped.
				// Example: {x, "a", null, "c"} plus 11 more gives field 1 = "a" and field 3 = "c".
				// A 14-element array {"a", ...} instead gives field 1 = "a".
				bool first = customFields.Length == 15;
				int fieldNr = 1;
				foreach (string customFieldValue in customFields) {
					if (first) {
						first = false;
						continue;
					}
					if(customFieldValue!=null)
						apiCustomFields.Add (new ApiCustomField (){ID = fieldNr, Value = customFieldValue});
					fieldNr++;
				}
			}
			return apiCustomFields;
		}
		/// <summary>
		/// Builds a permission set holding exactly one access level and an empty list of individual
		/// permissions.
		/// </summary>
		private ApiDoorAccessPermissionSet GetDoorAccessPermissionSet(int accessLevelID)
		{
			ApiDoorAccessPermissionSet doorAccessPermSet = new ApiDoorAccessPermissionSet ();
			doorAccessPermSet.AccessLevels = new List<int>();
			doorAccessPermSet.AccessLevels.Add(accessLevelID);
			doorAccessPermSet.IndividualPermissions = new List<ApiIndividualPermission> ();
			return doorAccessPermSet;
		}
		/// <summary>
		/// Reads column 0 of each access level row as the level ID. From each reader area row it
		/// reads column 0 as the area and column 2 as the timezone; column 1 is not read.
		/// RowValueReader.GetInt is given -1 as its third argument. A null table contributes an
		/// empty list.
		/// </summary>
		private ApiDoorAccessPermissionSet GetDoorAccessPermissionSet(AccessLevelsSet.AccessLevelDataTable accessLevels, IndividualReaderAreasSet.IndividualReaderAreasDataTable readerAreas)
		{
			List<int> accessLevelIds = new List<int> ();
			if (accessLevels != null && accessLevels != null){
				foreach (DataRow dataRw in accessLevels.Rows) {
					accessLevelIds.Add (RowValueReader.GetInt (dataRw, 0, -1));
				}
			}
			List<ApiIndividualPermission> accessPermissions = new List<ApiIndividualPermission> ();
			if (readerAreas != null && readerAreas.Rows != null) {
				foreach (DataRow dataRw in readerAreas.Rows) {
					accessPermissions.Add (new ApiIndividualPermission (){AreaID=RowValueReader.GetInt (dataRw, 0, -1), TimezoneID=RowValueReader.GetInt (dataRw, 2, -1)});
				}
			}
			return new ApiDoorAccessPermissionSet (){ AccessLevels = accessLevelIds, IndividualPermissions = accessPermissions };
		}
		/// <summary>
		/// Reads area and timezone from columns 0 and 2 of the first table only. It always leaves
		/// the access level list empty.
		/// </summary>
		private ApiDoorAccessPermissionSet GetDoorAccessPermissionSet(IIndividualReaderAreas readerAreas)
		{
			List<int> accessLevelIds = new List<int> ();
			List<ApiIndividualPermission> accessPermissions = new List<ApiIndividualPermission> ();

			if (readerAreas != null) {
				if(readerAreas.IndividualReaderAreasDataSource!=null &&
				readerAreas.IndividualReaderAreasDataSource.Tables!=null &&
				readerAreas.IndividualReaderAreasDataSource.Tables.Count>0) {
					foreach (DataRow dataRw in readerAreas.IndividualReaderAreasDataSource.Tables[0].Rows) {
						accessPermissions.Add (new ApiIndividualPermission (){AreaID=RowValueReader.GetInt (dataRw, 0, -1), TimezoneID=RowValueReader.GetInt (dataRw, 2, -1)});
					}
				}
			}
			return new ApiDoorAccessPermissionSet (){ AccessLevels = accessLevelIds, IndividualPermissions = accessPermissions };
		}

		public bool OpenDoor(int acuAddress)
		{
			return false;
		}

		public bool CloseDoor(int acuAddress)
		{
			return false;
		}

		/// <summary>
		/// Maps relay 0 to "Relay1" and 1 to "Relay2", and function 0, 1 and 2 to "Close",
		/// "TimedOpen" and "HoldOpen". For example, relay 1 with function 2 holds Relay2 open. Any
		/// other relay or function number throws, and the method returns false with that message.
		/// </summary>
		public bool ControlDoorEx(int address, byte relay, byte function, uint dooropenTime, byte ledFlash)
		{
			try {
				string relay_id, relay_action;
				switch (relay) {
				case 0:
					relay_id = "Relay1";
					break;
				case 1:
					relay_id = "Relay2";
					break;
				default:
					throw new Exception (string.Format ("Invalid relay number: {0}", relay));
				}

				switch (function) {
				case 0:
					relay_action = "Close";
					break;//Energise
				case 1:
					relay_action = "TimedOpen";
					break;		//Open
				case 2:
					relay_action = "HoldOpen";
					break;
				default:
					throw new Exception (string.Format ("Invalid function number: {0}", function));
				}
				Net2WebAPI.DAOs.ApiCommandControlDoor cmd = new ApiCommandControlDoor ();
				cmd.DoorID = address;
				cmd.RelayFunction = new ApiRelayFunction () { RelayID = relay_id, RelayAction = relay_action, RelayOpenTime = (int)dooropenTime };
				cmd.LedFlash = (int)ledFlash;

				ApiCommandControlDoorResponse resp = _apiXS.ControlDoor (cmd);
				bool res = false;
				// Success needs a response with Output and no Errors. Errors are joined as "key:
				// value; key: value" into LastErrorMessage.
				if (resp != null && resp.Output!=null) {
					if (resp.Output.Errors==null) {
						LastErrorMessage = "";
						res = true;
					} else {
						List<string> errors = new List<string> ();
						foreach (KeyValuePair<string,object> item in resp.Output.Errors) {
							errors.Add(string.Format("{0}: {1}", item.Key, item.Value));
						}
						LastErrorMessage=string.Join ("; ", errors);
					}
				} else
					LastErrorMessage = "Invalid CommandControlDoor response";

				return res;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
			}
			return false;
		}

		/// <summary>
		/// Lists devices together with their sub-address 0 peripheral names, ordered by device ID.
		/// DoorOpenTime, DoorGroupId and SortKey are constants in the SELECT (7000, 0 and 1). A
		/// serialNo above 0 limits the result to that serial number. Success does not reset
		/// LastErrorMessage.
		/// </summary>
		public IDoors ViewDoors(int serialNo)
		{
			try {
        string sql = "SELECT d.ID, d.Address, pn.PeripheralName AS Name, 7000 AS DoorOpenTime, d.Type, d.StatusFlag, 0 AS DoorGroupId, 1 AS SortKey FROM Devices d JOIN PeripheralNames pn ON pn.SerialNumber=d.Address AND pn.SubAddress=0 ";
				if (serialNo > 0)
					sql += string.Format("AND pn.SerialNumber={0} ", serialNo);
				sql += "ORDER BY d.ID";
				List<ProxyViewDoors> doors = _apiXS.Query<ProxyViewDoors> (sql);

				DoorsType doorTypes = new DoorsType ();
				// Each column is read with .Value, so a null in any numeric column fails the whole
				// call with null.
				foreach (ProxyViewDoors door in doors) {
					doorTypes.DoorsDataSource.Door.AddDoorRow (door.ID.Value, door.Address.Value, door.Name, door.DoorOpenTime.Value,
						door.Type.Value, door.StatusFlag.Value, door.DoorGroupId.Value,  door.SortKey.Value);
				}
				return doorTypes;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return null;
			}
		}

		/// <summary>
		/// Passes 0 as the serial number, which means no filter.
		/// </summary>
		public IDoors ViewDoors()
		{
			return ViewDoors (0);
		}

		/// <summary>
		/// Sends one flash command for the given ACU and reader.
		/// </summary>
		public bool FlashAccessDenied(int acuAddress, int readerId)
		{
			try {
				_apiXS.FlashAccessDenied (new ApiCommandFlash (){ACUAddress = acuAddress, ReaderID = readerId});
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Sends one flash command for the given ACU and reader, with the permitted signal.
		/// </summary>
		public bool FlashAccessPermitted(int acuAddress, int readerId)
		{
			try {
				_apiXS.FlashAccessPermitted (new ApiCommandFlash (){ACUAddress = acuAddress, ReaderID = readerId});
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Adds an event through the API DAO. userId is parsed from text: "42" becomes 42, while
		/// blank or unparsable text becomes 0. User, card, linked event, board, input and output
		/// values of 0 are sent as null. Device address and sub-address are sent exactly as given.
		/// </summary>
		public bool AddEventRecord(EventViewEnums.Net2EventTypes eventType, 
			EventViewEnums.Net2EventSubTypes eventSubType, int deviceAddress, short deviceSubAddr,
			string userId, int cardNo, string eventDetail,
			int linkedEventId, int ioBoardId, int inputId, int outputId)
		{
			try {
				int user_id = 0;
				if (!string.IsNullOrWhiteSpace (userId)) {
					int user_id_asint;
					if (int.TryParse (userId, out user_id_asint))
						user_id = user_id_asint;
				}
				_apiXS.AddEventRecord (new ApiAddEvent () {
					EventTypeID = (int)eventType,
					EventSubTypeID = (int)eventSubType,
					DeviceAddress = deviceAddress,
					DeviceSubAddress = deviceSubAddr,
					UserID = ZeroToNull(user_id),
					CardNo = ZeroToNull(cardNo),
					EventDetails = eventDetail,
					LinkedEventID = ZeroToNull(linkedEventId),
					IOBoardID = ZeroToNull(ioBoardId),
					InputID = ZeroToNull(inputId),
					OutputID = ZeroToNull(outputId)
				});
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
				return false;
			}
		}

		public bool AddEventRecordAlt(EventViewEnums.Net2EventTypes eventType, 
			EventViewEnums.Net2EventSubTypes eventSubType, int deviceAddress, short deviceSubAddr,
			string userId, int cardNo, string eventDetail,
			int linkedEventId, int ioBoardId, int inputId, int outputId)
		{
			try {
				int user_id = 0;
				if (!string.IsNullOrWhiteSpace (userId)) {
					int user_id_asint;
					if (int.TryParse (userId, out user_id_asint))
						user_id = user_id_asint;
				}
				List<string> args = new List<string> ();
				args.Add (string.Format ("@event_type_id={0}", (int)eventType));
				args.Add (string.Format ("@event_sub_type_id={0}", (int)eventSubType));
				args.Add ("@secret='YOUR_SECRET'");
				if (deviceAddress>0)
					args.Add(string.Format ("@device_address={0}",  deviceAddress));
				if (deviceSubAddr>0)
					args.Add(string.Format ("@device_sub_addr={0}",  deviceSubAddr));
				if (user_id > 0)
					args.Add (string.Format ("@user_id={0}",    user_id));
				if (cardNo > 0)
					args.Add (string.Format ("@card_no={0}",      cardNo));
				// Single quotes in the detail text are doubled, so "it's" is sent inside the
				// quoted argument as 'it''s'.
				if (!string.IsNullOrWhiteSpace (eventDetail))
					args.Add (string.Format ("@event_detail='{0}'", eventDetail.Replace ("'", "''")));
				if (linkedEventId > 0)
					args.Add (string.Format ("@linked_event_id='{0}'", linkedEventId));
				if (ioBoardId > 0)
					args.Add (string.Format ("@io_board_id='{0}'", ioBoardId));
				if (inputId > 0)
					args.Add (string.Format ("@input_id='{0}'", inputId));
				if (outputId > 0)
					args.Add (string.Format ("@output_id='{0}'", outputId));

				string data_str = string.Format ("sdk_AddNewEvent {0}",
					                  string.Join (", ", args));

				_apiXS.Query (data_str);

				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				// An HTTP 400 response is returned as true and leaves LastErrorMessage as it was.
				if (ex is ApiHttpException && (ex as ApiHttpException).GetHttpStatusCode()==System.Net.HttpStatusCode.BadRequest) {
					// Probably an http 400
					return true;
				}
				LastErrorMessage = ex.Message;
			}
			return false;
		}

		/// <summary>
		/// Records a time-and-attendance clock-in for the user, with "SDK" as the event detail and
		/// no device.
		/// </summary>
		public bool AddClockInRecord(int userId)
		{
			return AddEventRecord (
				EventViewEnums.Net2EventTypes.TimeAndAttendance, 
				EventViewEnums.Net2EventSubTypes.ClockIn,
				0, 0,
				userId.ToString(), 0, "SDK", 0, 0, 0, 0);
		}

		/// <summary>
		/// Same as AddClockInRecord, with the ClockOut subtype.
		/// </summary>
		public bool AddClockOutRecord(int userId)
		{
			return AddEventRecord (
				EventViewEnums.Net2EventTypes.TimeAndAttendance, 
				EventViewEnums.Net2EventSubTypes.ClockOut,
				0, 0,
				userId.ToString(), 0, "SDK", 0, 0, 0, 0);
		}
		
		/// <summary>
		/// Both the where and order-by texts must pass ValidateSqlInjection, or null is returned
		/// before any query is made. Missing values are replaced with 0 or DateTime.MinValue
		/// through SafeVal. Username uses the "Surname, FirstName" form. The collection exists
		/// before the loop, so an exception partway through returns the rows gathered so far along
		/// with the error text.
		/// </summary>
		public IEvents ViewEvents(int maxRowsReturned, string whereClause, string orderBy)
		{
			MyEvents events = null;
			if (!ValidateSqlInjection (whereClause) || !ValidateSqlInjection (orderBy))
				return events;

			try {
				string sql="select EventID, EventTime, UserID, FirstName, MiddleName, Surname, SerialNumber, SubAddress, PeripheralName, EventTypeID, EventTypeDescription, EventSubTypeID, EventSubTypeDescription, EventDetails, CardNumber, DeviceDeleted from EventsEx";
				if (!string.IsNullOrWhiteSpace (whereClause))
					sql += " where " + whereClause;
				if (!string.IsNullOrWhiteSpace (orderBy))
					sql += " order by " + orderBy;

				List<ProxyGetEventsFull> getEvents=_apiXS.Query<ProxyGetEventsFull> (sql);

				events = new MyEvents ();
				foreach (ProxyGetEventsFull getEvent in getEvents) {
					events.Add (new MyEventType (){
						Address = SafeVal(getEvent.SerialNumber, 0), 
						CardNumber = SafeVal(getEvent.CardNumber, 0), 
						Details = getEvent.EventDetails, 
						EventId = SafeVal(getEvent.EventID, 0), 
						EventDescription = getEvent.EventTypeDescription, 
						EventSubDescription = getEvent.EventSubTypeDescription, 
						EventSubType = SafeVal(getEvent.EventSubTypeID, (short)0), 
						EventDateTime = SafeVal(getEvent.EventTime, DateTime.MinValue), 
						EventTypeDescription = getEvent.EventTypeDescription, 
						InputId = 0, IoBoardId = 0, DeviceName = "", 
						OutputId = 0, SubAddress = SafeVal(getEvent.SubAddress, (short)0), 
						Username = NamePartsToUserName(getEvent.Surname, getEvent.FirstName), 
						UserId = SafeVal(getEvent.UserID, 0), 
						LinkedEvent = 0, OnLineInd = false, 
						AcuStatus = 0, EventType = SafeVal(getEvent.EventTypeID, (short)0)
					});
				}
				LastErrorMessage = "";
				return events;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
			}
			return events;
		}

		/// <summary>
		/// Creates a department from the name only; the ID is left for the server to assign.
		/// </summary>
		public bool AddDepartment(string deptName)
		{
			try {
				_apiXS.AddDepartment (new ApiNameId () { Name = deptName });
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
			}
			return false;
		}
		/// <summary>
		/// Sends the ID and new name in one DAO.
		/// </summary>
		public bool UpdateDepartment(int deptId, string deptName)
		{
			try {
				_apiXS.UpdateDepartment (new ApiNameId () { ID = deptId, Name = deptName });
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
			}
			return false;
		}
		/// <summary>
		/// Deletes by ID and reports failure through the return value and LastErrorMessage.
		/// </summary>
		public bool DeleteDepartment(int deptId)
		{
			try {
				_apiXS.DeleteDepartment (deptId);
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
			}
			return false;
		}
		/// <summary>
		/// Returns DepartmentID and DepartmentName, the latter under the column name Name, ordered
		/// by ID. It is null on failure, as with QueryDb.
		/// </summary>
		public DataSet ViewDepartments()
		{
			return this.QueryDb<ProxyViewDepartments> ("select DepartmentID, DepartmentName as Name from Departments order by DepartmentID");
		}
    public ITimesheetUsersDetail ViewTimesheetUsersDetail(int operatorId)
    {
      LastErrorMessage = "Not implemented!";
      return null;
    }
    /// <summary>
    /// A null array makes the List constructor throw, which returns false with that message.
    /// </summary>
    public bool SilenceAlarm(int[] serialNos)
    {
      try
      {
        _apiXS.SilenceAlarms(new ApiCommandSilenceAlarms() { SerialNumbers = new List<int>(serialNos) });
        LastErrorMessage = "";
        return true;
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

    /// <summary>
    /// Grants temporary access to one access level until an absolute expiry time.
    /// </summary>
    public bool SetUserTemporaryAccess(int userId, int accessLevelId, DateTime expiryDateTime)
    {
      try
      {
				_apiXS.AddTemporaryAccess(userId, new ApiTemporaryAccess() { AccessLevelID=accessLevelId, ExpiryDateTime = expiryDateTime });
        LastErrorMessage = "";
        return true;
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

    /// <summary>
    /// Expiry is measured from this machine's local clock: a two-hour duration requested at 14:00
    /// expires at 16:00.
    /// </summary>
    public bool SetUserTemporaryAccess(int userId, int accessLevelId, TimeSpan duration)
    {
      DateTime expiryDateTime = DateTime.Now.Add(duration);
      return SetUserTemporaryAccess(userId, accessLevelId, expiryDateTime);
    }

    /// <summary>
    /// Wraps the single user ID in a list, because the API deletes temporary access for a list of
    /// users.
    /// </summary>
    public bool RevokeUserTemporaryAccess(int userId)
    {
      try
      {
				List<int> userIds=new List<int>(new int[]{userId});
				_apiXS.DeleteTemporaryAccess(userIds);
        LastErrorMessage = "";
        return true;
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

    /// <summary>
    /// False means either that the user has no temporary access or that the check failed.
    /// LastErrorMessage is "" only in the first case.
    /// </summary>
    public bool UserHasTemporaryAccess(int userId)
    {
      try
      {
				ApiHasTemporaryAccess accessInfo=_apiXS.GetTemporaryAccess (userId);
				if(accessInfo!=null && accessInfo.HasTemporaryAccess.HasValue) {
					LastErrorMessage = "";
					return accessInfo.HasTemporaryAccess.Value;
				}
				throw new Exception (string.Format ("HasTemporaryAccess({0} call returned null value", userId));
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

    /// <summary>
    /// Decodes the stored Base64 value into bytes. A null setting object returns null without
    /// changing LastErrorMessage. A null or invalid Base64 value throws inside the try and returns
    /// null with the error text.
    /// </summary>
    public byte[] GetApplicationSetting(string applicationName, string settingName, string userName)
    {
      try
			{
				ApiGetApplicationSetting settingInfo = _apiXS.GetApplicationSetting (applicationName, settingName, userName);
				if (settingInfo != null) {
					LastErrorMessage = "";
					return Convert.FromBase64String (settingInfo.Value);
				}
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return null;
    }

    /// <summary>
    /// Stores the bytes as Base64 with ValueType "bytes". A null blob is stored as an empty array,
    /// so a later GetApplicationSetting returns zero bytes rather than null.
    /// </summary>
    public bool SetApplicationSetting(string applicationName, string settingName, string userName, byte[] valueBlob)
    {
      try
      {
        byte[] v;;
        if (valueBlob == null)
          v = new byte[0] { };
        else
          v = valueBlob;
				_apiXS.SetApplicationSetting (new ApiSetApplicationSetting () { ValueType = "bytes", Value = Convert.ToBase64String (v) }, applicationName, settingName, userName);
        LastErrorMessage = "";
        return true;
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

    public bool DeleteApplicationSetting(string applicationName, string settingName, string userName)
    {
      try
      {
				_apiXS.DeleteApplicationSetting (applicationName, settingName, userName);
        LastErrorMessage = "";
        return true;
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
			}
			return false;
		}
    /// <summary>
    /// Success needs a response with Output and no Errors; anything else is reported as "Initiate
    /// lockdown failed".
    /// </summary>
    public bool InitiateLockdown()
    {
      try
      {
				ApiCommandControlLockdownResponse cmdResponse = _apiXS.ControlLockdown (new ApiCommandControlLockdown () { Lockdown = true });
				if (cmdResponse!=null && cmdResponse.Output!=null && cmdResponse.Output.Errors==null) {
					LastErrorMessage = "";
					return true;
				}
				throw new Exception ("Initiate lockdown failed");
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

		/// <summary>
		/// Same success check as InitiateLockdown, with Lockdown set to false.
		/// </summary>
		public bool EndLockdown()
    {
      try
      {
				ApiCommandControlLockdownResponse cmdResponse = _apiXS.ControlLockdown (new ApiCommandControlLockdown () { Lockdown = false });
				if (cmdResponse!=null && cmdResponse.Output!=null && cmdResponse.Output.Errors==null) {
					LastErrorMessage = "";
					return true;
				}
				throw new Exception ("End lockdown failed");
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

    /// <summary>
    /// Stores the vehicle mark as a token of card type 7, keeping its text as given. Success
    /// depends on AddUserToken returning a non-null result.
    /// </summary>
    public bool AddVehicleRegistration(int userId, string vehicleIndexMark)
    {
      try
      {
				if (_apiXS.AddUserToken (userId, new ApiToken () { ID = 0, TokenType = ApiClient.ConvertCardTypeIdToApiCardType (7), TokenValue = vehicleIndexMark, IsLost = false })!=null) {
					LastErrorMessage = "";
					return true;
				}
				throw new Exception ("Failed to add licence plate");
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

		    /// <summary>
		    /// Rejects card type 7 and any number whose decimal text is longer than eight
		    /// characters. 99999999 passes and 100000000 fails. The minus sign counts, so -1234567
		    /// passes and -12345678 fails.
		    /// </summary>
		    public bool AddCard(int cardNo, int cardTypeId, int userId)
    {
			try {
				if (cardTypeId == 7)
					throw new Exception ("Card Type Id 7 is for Vehicle Index plates. Use AddVehicleRegistration to use this card type.");
				
				string cardNumber = cardNo.ToString ();
				if (cardNumber.Length > 8)
					throw new Exception ("Card number cannot be more than 8 digits");
				if (_apiXS.AddUserToken (userId, new ApiToken () { ID = 0, TokenType = ApiClient.ConvertCardTypeIdToApiCardType (cardTypeId), TokenValue = cardNumber.ToString (), IsLost = false })!=null) {
					LastErrorMessage = "";
					return true;
				}
				throw new Exception ("Failed to add token");
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

    /// <summary>
    /// Deletes only the first vehicle token whose type and text match exactly. Finding no match
    /// still returns true.
    /// </summary>
    public bool DeleteVehicleRegistration(int userId, string vehicleIndexMark)
    {
      try
      {
				List<ApiToken> tokens=_apiXS.GetTokens (userId);
				if(tokens==null)
					throw new Exception (string.Format("Failed to determine user ({0}) tokens", userId));
				string tokenType=ApiClient.ConvertCardTypeIdToApiCardType(7);
				foreach (ApiToken token in tokens) {
					if (token!=null && tokenType.Equals(token.TokenType) && string.Equals (vehicleIndexMark, token.TokenValue)) {
						if(token.ID.HasValue) {
							_apiXS.DeleteUserToken (userId, token.ID.Value);
							break;
						}
					}
				}
        LastErrorMessage = "";
        return true;
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

    /// <summary>
    /// Finds the first token of the user whose value equals the card number, whatever its current
    /// type. It rewrites that token with the given type and lost flag. A matching token without an
    /// ID throws on .Value, and an unmatched number is reported as not found.
    /// </summary>
    public bool UpdateCard(int userId, int cardNr, bool lostCard, int cardTypeId)
    {
			try {
				string cardValue=cardNr.ToString();
				List<ApiToken> tokens=_apiXS.GetTokens (userId);
				if(tokens==null)
					throw new Exception (string.Format("Failed to determine user ({0}) tokens", userId));
				string tokenType=ApiClient.ConvertCardTypeIdToApiCardType(cardTypeId);
				foreach (ApiToken token in tokens) {
					if (token!=null && string.Equals (token.TokenValue, cardValue)) {
						_apiXS.UpdateUserToken (userId, new ApiToken () { ID = token.ID.Value, TokenValue  = cardValue, TokenType = tokenType, IsLost = lostCard });
						LastErrorMessage = "";
						return true;
					}
				}
				throw new Exception (string.Format("Token '{0}' of user ({1}) not found", cardValue, userId));
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

    /// <summary>
    /// Finds the owner through the Cards table and then deletes the matching token through the API.
    /// A card with no owner returns true because there is nothing to delete. Only the first owner
    /// row and the first matching token with an ID are used.
    /// </summary>
    public bool DeleteCard(int cardNo)
    {
			try {
				List<ProxyGetUserId> users=_apiXS.Query<ProxyGetUserId> (string.Format ("select UserID from Cards where CardNumber={0}", cardNo));
				if(users==null)
					throw new Exception (string.Format ("Failed to fetch user id for card number {0}", cardNo));
				if(users.Count<1)
					return true;
				int userId = users [0].UserID.Value;
				string cardValue=cardNo.ToString ();
				List<ApiToken> tokens=_apiXS.GetTokens (userId);
				if(tokens==null)
					throw new Exception (string.Format("Failed to determine user ({0}) tokens", userId));
				foreach (ApiToken token in tokens) {
					if (token!=null && string.Equals (token.TokenValue, cardValue)) {
						if(token.ID.HasValue) {
							_apiXS.DeleteUserToken (userId, token.ID.Value);
							break;
						}
					}
				}
				LastErrorMessage = "";
				return true;
			} catch (Exception ex) {
				LastErrorMessage = ex.Message;
			}
			return false;
    }

    /// <summary>
    /// Deletes by ID and reports failure through the return value and LastErrorMessage.
    /// </summary>
    public bool DeleteTimezone(int timezoneId)
    {
      try
      {
				_apiXS.DeleteTimezone (timezoneId);
        LastErrorMessage = "";
        return true;
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

    /// <summary>
    /// Treats a reply that lacks a name, an ID or a timeslot list as failure, even though the
    /// server call itself returned normally.
    /// </summary>
    public bool AddTimezone(string timezoneName, List<ApiTimeslot> slots)
    {
			try {
				ApiTimezoneDetails details = _apiXS.NewTimezone (new ApiTimezoneDetails () { ID = 0, Name = timezoneName, Timeslots = slots });
				if (details == null || details.Name == null || !details.ID.HasValue || details.Timeslots == null) {
					throw new Exception ("Failed to create a new Timezone '" + timezoneName);
				}
				LastErrorMessage = "";
				return true;
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

    /// <summary>
    /// Fetches the existing timezone first, so that a blank timezoneName keeps the current name.
    /// The timeslot list is replaced wholesale. With slots null, the update is still sent and the
    /// check after it then throws, so false is returned.
    /// </summary>
    public bool UpdateTimezone(int timezoneId, string timezoneName, List<ApiTimeslot> slots)
    {
			try {
				ApiTimezoneDetails details = _apiXS.GetTimezoneWithTimeslots (timezoneId);
				if (details == null || details.Name == null || details.ID==0 || details.Timeslots == null) {
					throw new Exception (string.Format ("Failed to fetch timezone with id {0}", timezoneId));
				}
				if (!string.IsNullOrWhiteSpace (timezoneName))
					details.Name = timezoneName;
				details.Timeslots = slots;
				_apiXS.UpdateTimezone (details);
				if (details == null || details.Name == null || details.ID==0 || details.Timeslots == null) {
					throw new Exception (string.Format ("Failed update timezone with id {0}", timezoneId));
				}
				LastErrorMessage = "";
				return true;
      }
      catch (Exception ex)
      {
        LastErrorMessage = ex.Message;
      }
      return false;
    }

    /// <summary>
    /// Keeps the current name and replaces only the timeslots.
    /// </summary>
    public bool UpdateTimezone(int timezoneId, List<ApiTimeslot> slots)
    {
      return UpdateTimezone(timezoneId, null, slots);
    }

		/// <summary>
		/// Only records the address locally; duplicates are ignored and the result is always true.
		/// The server-side _apiXS.MonitorAcu call for it happens in HandleConnect, at the next
		/// connect.
		/// </summary>
		public bool MonitorAcu(int acuAddress) 
		{
			// At reconnect, call MonitorAcu for each ACU address received with MonitorAcu
			lock (_monitoredACUs) {
				if(!_monitoredACUs.Contains(acuAddress))
					_monitoredACUs.Add (acuAddress);
			}
			return true;
		}
		/// <summary>
		/// Removing the address from the local list is enough to stop HandleLiveEvents forwarding
		/// its events. An unknown address returns false with a message.
		/// </summary>
		public bool StopMonitoringAcu (int acuAddress) 
		{
			lock (_monitoredACUs) {
				if (!_monitoredACUs.Contains (acuAddress)) {
					this.LastErrorMessage=string.Format ("ACU address {0} is apparently not being monitored.", acuAddress);
					return false;
				}
				_monitoredACUs.Remove (acuAddress);
			}
			return true;
		}

		/// <summary>
		/// Splits at the first comma only and moves the surname to the end: "B, A C" becomes "A C
		/// B". A trailing comma as in "B," gives "B". Text without a comma, or null, is returned
		/// unchanged.
		/// </summary>
		private string UserNameToAPI(string userName)
		{
			if (userName!=null && userName.IndexOf (',') >= 0) {
				//name = “Surname, First Names”
				string[] userNameParts=userName.Split(new char[]{','}, 2);
				if (userNameParts.Length == 2) {
					string surname = userNameParts [0].Trim ();
					userName=(userNameParts[1].Trim() + (" " + surname)).Trim ();
				}
			}
			return userName;
		}

		/// <summary>
		/// Builds the "Surname, FirstName" form that the operator and event names are matched and
		/// shown in. Blank parts are omitted: ("B", "A") gives "B, A", ("B", null) gives "B", and
		/// two blanks give "".
		/// </summary>
		private string NamePartsToUserName(string surname, string firstName)
		{
			List<string> parts = new List<string> ();
			if (!string.IsNullOrWhiteSpace (surname))
				parts.Add (surname.Trim ());
			if (!string.IsNullOrWhiteSpace (firstName))
				parts.Add (firstName.Trim ());
			return string.Join (", ", parts).Trim();
		}

		private bool ValidateSqlInjection(string sqlCode)
		{
			if (string.IsNullOrWhiteSpace (sqlCode))
				return true;
			//Remove anything that could be negligible in a SQL "where" clause
			string reducedSql = sqlCode.ToLowerInvariant ();
			// The first pattern is greedy and does not cross lines: it removes everything from the
			// first quote, pipe or backslash to the last one on the same line. The third runs in
			// Singleline mode, so block comments spanning lines are removed too.
			string[] searchPattern = new string[] { @"['|\\\""](.*)['|\\\""]", "-{2}.*", @"\/\*.*\*\/" };
			RegexOptions[] searchOptions = new RegexOptions[] { RegexOptions.CultureInvariant, RegexOptions.CultureInvariant, RegexOptions.Singleline | RegexOptions.CultureInvariant };

			for (int i = 0; i < searchPattern.Length; i++) {
				reducedSql = Regex.Replace (reducedSql, searchPattern [i], string.Empty, searchOptions [i]);
			}
			// Matching is by plain substring, so a word that merely ends in a keyword is rejected
			// as well: "reset " contains "set ".
			if (new string[]{";", ":", "select ", "update ", "insert ", "delete ", "drop ", "create ", "truncate ",
"fetch ", "open ", "close ", "connect ", "disconnect ", "get ", "set ", "backup ", "restore ",
"grant ", "revoke ", "commit ", "rollback ", "alter ", "cursor ", "dbcc ", "deny ",
"dump ", "exec ", "lock ", "load ", "use ", "print ", "raise ", "read ", "reconfigure ",
"restrict ", "revert ", "revoke ", "save ", "shutdown ", " tran"}.Any( t => reducedSql.Contains(t))) {
				LastErrorMessage = "The SQL entered was not really a valid 'where' clause.";
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns returnValue or (if value is null) safeValue
		/// </summary>
		/// <returns>The value if not null, else safeValue</returns>
		/// <param name="value">Value.</param>
		/// <param name="safeValue">Safe value.</param>
		private T SafeVal<T>(object value, T safeValue)
		{
			// The cast unboxes, so the boxed value must have exactly type T: a boxed int with T
			// set to short throws InvalidCastException.
			return value == null ? safeValue : (T)value;
		}

		/// <summary>
		/// Only 0 becomes null; negative values such as -1 are passed through unchanged.
		/// </summary>
		private int? ZeroToNull(int value)
		{
			return value == 0 ? (int?)null: value;
		}
	}
}
