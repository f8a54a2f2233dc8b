/*
 * Holds the reporter's settings on top of Net2SettingsBase. Each getter reads a value through j
 * using a key from Resources.StringTable and falls back to a default when j throws, and each
 * setter writes through A(key, value). The two path getters return rooted values as they are,
 * resolve relative ones against the application's base directory, and fall back to fixed files in
 * that directory when the value is blank or cannot be read.
 */
using System;
using System.IO;
using Net2SrvBase;

namespace Net2Reporter.Host
{
	public class ReportSettings: Net2SettingsBase
	{
		//---- PUBLIC CONSTS ----
		public const string AppName = "Net2Reporter";
		public const string ProductName = "Net2Reporter";
		//---- PRIVATE CONSTS ----   
		private const string TestQueryKey = "testQuery";
		private const string QueryConfigPathKey = "query_config_path";
		private const string QueryStatePathKey = "query_runtime_state_path";
		private const string MailReceiversKey = "mail_receivers";
		private const string DefaultTestQuery = "SELECT top(1) * FROM UsersEx;";
		private const string AppNameKey = "appName";

		/// <summary>
		/// Both default paths are computed once per instance from the base directory and a file
		/// name from the string table.
		/// </summary>
		private readonly string _defaultQueryConfigPath = System.IO.Path.Combine(
		System.AppDomain.CurrentDomain.BaseDirectory,
		Resources.StringTable.GetString38());

		private readonly string _defaultQueryStatePath = System.IO.Path.Combine(
		System.AppDomain.CurrentDomain.BaseDirectory,
		Resources.StringTable.GetString39());

		private string _defaultAppName = Resources.StringTable.GetString1();
		//---- PUBLIC PROPERTIES ----
		public override string A()
		{
			// A and a both return the same string that _defaultAppName is initialised with.
			return Resources.StringTable.GetString1();
		}
		public override string a()
		{
			return Resources.StringTable.GetString1();
		}
		#region SETTINGS
		public string GetAppName()
		{
			try
			{
				// Only an exception from j selects the default; a null or empty result is returned
				// unchanged.
				return j(Resources.StringTable.GetString32());
			} catch { return _defaultAppName; }
		}

		public void SetAppName(string t)
		{
			A(Resources.StringTable.GetString32(), t);
		}

		public string GetMailReceivers()
		{
			try
			{
				return j(Resources.StringTable.GetString33());
			} catch { return Resources.StringTable.GetString4(); }
		}

		public void SetMailReceivers(string t)
		{
			// t must not be null, since ToString is called on it.
			A(Resources.StringTable.GetString33(), t.ToString());
		}

		public string GetTestQuery()
		{
			try
			{
				return j(Resources.StringTable.GetString34());
			} catch { return Resources.StringTable.GetString35(); }
		}

		public string GetQueryConfigPath()
		{
			try
			{
				// For example, with base directory C:\App\, a value of reports\q.json becomes
				// C:\App\reports\q.json, while D:\q.json is rooted and returned as is.
				string value = j(Resources.StringTable.GetString36());

				if (!string.IsNullOrWhiteSpace(value))
				{
					// Treat as absolute if rooted
					if (Path.IsPathRooted(value))
						return value;

					// Otherwise assume relative to exe
					return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, value);
				}
			}
			catch { }

			// Reached when the value is null, empty or whitespace, or when reading it threw.
			return _defaultQueryConfigPath;
		}

		public void SetQueryConfigPath(string t)
		{
			A(Resources.StringTable.GetString36(), t);
		}

		public string GetQueryStatePath()
		{
			try
			{
				string value = j(Resources.StringTable.GetString37());

				if (!string.IsNullOrWhiteSpace(value))
				{
					// Treat as absolute if rooted
					if (Path.IsPathRooted(value))
						return value;

					// Otherwise assume relative to exe
					return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, value);
				}
			}
			catch { }

			// Same resolution and fallback rules as GetQueryConfigPath, using the state path key
			// and default.
			return _defaultQueryStatePath;
		}

		public void SetQueryStatePath(string t)
		{
			A(Resources.StringTable.GetString37(), t);
		}

		#endregion
	}
}
