using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using CertificateTools;
using Newtonsoft.Json;

namespace App.ServerHost
{
	// Settings of the JSON REST server in its settings store; its manager (Net2JsonRestServerMgr) writes them under these keys.
	// The ZIP of static files is stored under the key DocumentRoot.
	public class WebServerSettings : ConfigSourceBase
	{
		public const string ProductName = "Net2JsonRestServer";

		public const string InterfaceKey = "WebInterface", ProtocolKey = "WebProtocol", PortKey = "WebPort", UseSslKey = "UseSSL",
			SslProtocolsKey = "SslProtocols", CertFileKey = "CertFile", CertPasswordKey = "CertPassword", UserKey = "WebUser",
			PasswordKey = "WebPassword", UsersKey = "WebUsers", StaticZipKey = "DocumentRoot", BlockedCallsKey = "BlockedCalls",
			MonitoredAcusKey = "MonitoredACUs", EngineTypeKey = "ScriptEngineType", EngineArgumentsKey = "ScriptEngineArguments",
			ScriptFileKey = "ScriptFile", ScriptArgumentsKey = "ScriptArguments", WorkingDirKey = "ScriptWorkingDir",
			CustomEngineKey = "ScriptEngineCustom";

		public override string A() { return ProductName; }

		public ConnectionState WebInterface { get { return (ConnectionState)GetInt(InterfaceKey, (int)ConnectionState.Connected); } }
		public string WebProtocol { get { return Get(ProtocolKey, "http"); } }
		public int Port { get { return GetInt(PortKey, 8181); } }
		public bool UseSSL { get { return Flag(UseSslKey); } }
		public SslProtocols SslProtocols { get { return (SslProtocols)GetInt(SslProtocolsKey, (int)SslProtocols.Tls12); } }
		public string CertFile { get { return Get(CertFileKey, ""); } }
		public string CertPassword { get { return Get(CertPasswordKey, ""); } }
		public string StaticFilesZip { get { return Get(StaticZipKey, ""); } }
		public string WebUser2 { get { return Get(UserKey, ""); } }
		public string WebPassword2 { get { return Get(PasswordKey, ""); } }
		public List<string> BlockedCalls { get { return List(BlockedCallsKey); } }
		public List<int> MonitoredACUs { get { return List(MonitoredAcusKey).Select(int.Parse).ToList(); } }
		public ExternalProcess.ScriptEngineType ScriptEngineType { get { return (ExternalProcess.ScriptEngineType)GetInt(EngineTypeKey, 0); } }
		public string ScriptEngineCustom { get { return Get(CustomEngineKey, ""); } }
		public string ScriptEngineArguments { get { return Get(EngineArgumentsKey, ""); } }
		public string ScriptFile { get { return Get(ScriptFileKey, ""); } }
		public string ScriptArguments { get { return Get(ScriptArgumentsKey, ""); } }
		public string ScriptWorkingDir { get { return Get(WorkingDirKey, ""); } }

		// Additional users, stored as a JSON list of {UserName, Password}
		public List<KeyValuePair> WebUsers
		{
			get
			{
				List<Dictionary<string, string>> users = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(Get(UsersKey, "[]"));
				return users.Select(u => { KeyValuePair p = new KeyValuePair(); p.SetKey(u["UserName"]); p.SetValue(u["Password"]); return p; }).ToList();
			}
		}

		private bool Flag(string key)
		{
			return string.Equals(Get(key, ""), bool.TrueString, StringComparison.OrdinalIgnoreCase);
		}

		private List<string> List(string key)
		{
			return Get(key, "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList();
		}
	}
}
