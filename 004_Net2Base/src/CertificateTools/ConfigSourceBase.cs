using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AcuClient;
using App.Strings;

namespace CertificateTools
{
	/// <summary>
	/// The base settings store of every service and manager: one XML file of key/value pairs per product,
	/// DataFolder\&lt;product&gt;\settings.xml. The manager writes it, the service reads it.
	/// </summary>
	public class ConfigSourceBase
	{
		public const string Net2Host = "Net2Host", Net2Port = "Net2Port", Net2AllowSelfSigned = "Net2AllowSelfSigned",
			Net2Operator = "Net2Operator", Net2Password = "Net2Password", MailEnabled = "MailEnabled", MailRecipients = "MailRecipients",
			MailSender = "MailSender", MailPlatform = "MailPlatform", MailTenant = "MailTenant", MailUser = "MailUser",
			MailPassword = "MailPassword", MailServer = "MailServer", MailPort = "MailPort", MailSubjectPrefix = "MailSubjectPrefix",
			DebugFlags = "DebugFlags", LicenceType = "LicenceType", Configured = "Configured";

		/// <summary>Folder of all products' settings and licence files.</summary>
		public static string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), LogFiles.LogFileName);

		/// <summary>Product (service) name of this process; set once at start by the service or its manager.</summary>
		public static string Product;

		private static readonly object s_fileLock = new object();

		private Dictionary<string, string> values;

		/// <summary>Product / instance id (also the licence salt).</summary>
		public virtual string A() { return Product ?? StringTable.GetString286(); }

		/// <summary>Log file of the product's service, beside the programs: the service writes it, its manager shows it.</summary>
		public string LogFile() { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, A() + ".log"); }

		/// <summary>Licence file of the product.</summary>
		public static string W() { return Path.Combine(DataFolder, Product ?? StringTable.GetString286(), "licence.lic"); }

		public string M() { return Get(Net2Host, "127.0.0.1"); }
		public bool m() { return BG.B(Get(Net2AllowSelfSigned, "false")); }
		public int N() { return GetInt(Net2Port, 8080); }
		public string O() { return Get(Net2Operator, ""); }
		public string o() { return Get(Net2Password, ""); }

		public bool G() { return BG.B(Get(MailEnabled, "false")); }
		public string j() { return Get(MailRecipients, ""); }
		public string J() { return Get(MailSender, ""); }
		public string d() { return Get(MailPlatform, ""); }
		public string K() { return Get(MailTenant, ""); }
		public string p() { return Get(MailUser, ""); }
		public string P() { return Get(MailPassword, ""); }
		public string i() { return Get(MailServer, "127.0.0.1"); }
		public int L() { return GetInt(MailPort, 25); }
		public string k() { return Get(MailSubjectPrefix, ""); }
		public int b() { return GetInt(DebugFlags, 0); }

		/// <summary>Licence level the product is configured for.</summary>
		public virtual ChannelStatus F()
		{
			ChannelStatus status;
			return Enum.TryParse(Get(LicenceType, ""), out status) ? status : ChannelStatus.Idle;
		}

		/// <summary>True once the manager has saved a valid configuration.</summary>
		public bool R() { return BG.B(Get(Configured, "false")); }

		/// <summary>Reads a setting; throws when it is absent.</summary>
		public string j(string key)
		{
			string value;
			if (!Values().TryGetValue(key, out value))
			{
				throw new ConfigurationException("Setting not found: " + key);
			}
			return value;
		}

		public void A(string key, string value)
		{
			Values()[key] = value ?? "";
			string path = SettingsFile();
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			lock (s_fileLock)
			{
				new XDocument(new XElement("settings", Values().Select(kv => new XElement("setting", new XAttribute("key", kv.Key), new XAttribute("value", kv.Value))))).Save(path);
			}
		}

		public void A(string key, int value) { A(key, value.ToString()); }

		public void A(string key, bool value) { A(key, value.ToString()); }

		protected string Get(string key, string defaultValue)
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		protected int GetInt(string key, int defaultValue)
		{
			int value;
			return int.TryParse(Get(key, ""), out value) ? value : defaultValue;
		}

		private string SettingsFile() { return Path.Combine(DataFolder, A(), "settings.xml"); }

		private Dictionary<string, string> Values()
		{
			if (values == null)
			{
				Dictionary<string, string> loaded = new Dictionary<string, string>();
				string path = SettingsFile();
				lock (s_fileLock)
				{
					if (File.Exists(path))
					{
						foreach (XElement e in XDocument.Load(path).Root.Elements("setting"))
						{
							loaded[(string)e.Attribute("key")] = (string)e.Attribute("value");
						}
					}
				}
				values = loaded;
			}
			return values;
		}
	}
}
