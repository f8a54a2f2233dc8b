/*
 * Starts and stops the reporting service. CustomStart checks the settings with m_settings.R(),
 * requires m_net2XS to be already connected, wraps it in a QueryGateway and registers reconnect
 * and state-change listeners. It then builds and starts a Worker from the configured query and
 * state paths, optionally runs a read-only test query, and loads the query definitions from the
 * same config file so they can be listed in the log. CustomStop stops the worker. The listener
 * callbacks keep _net2Disconnected up to date, and a reconnect also cancels _resendTimer through
 * m_scheduler.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Threading;
using Net2SrvBase;
using Net2Reporter;
using Net2Reporter.Logic;
using Net2Reporter.DAOs;
using System.Collections.Generic;
using System.Linq;


namespace Net2Reporter.Host
{
	class ReportLogic: BaseLogic<ReportSettings>
	{
		//---- GLOBAL ----
		// --- NEEDED FOR LOG ---
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(Resources.StringTable.GetString31());

		#region GLOBAL VAR
		/// <summary>
		/// Created in CustomStart after the connection check; it stays null if start throws
		/// earlier, which is why CustomStop calls it with ?.
		/// </summary>
		private Worker _worker;
		private QueryGateway _gateway;
		private CertificateTools.ConfigSourceBase _configSource;
		/// <summary>
		/// A separate copy of the definitions from the one the Worker loads; here it is read only
		/// to log each query at start.
		/// </summary>
		private List<QueryDefinition> _queries;
		// Whether the Net2 server is disconnected
		private bool _net2Disconnected = false;
		private System.Timers.Timer _resendTimer;
		#endregion
		protected override void CustomStart()
		{
			Log.Debug(Resources.StringTable.GetString9());

			try
			{

				//Verify settings
				if (!m_settings.R())
				{
					// A false result from R aborts start before any connection, listener or worker
					// is set up.
					Log.Warn(Resources.StringTable.GetString10());
					throw new Exception(Resources.StringTable.GetString11());
				}

				// Keep track of sync state
				_configSource = new CertificateTools.ConfigSourceBase();

				// The connection must already exist at start; otherwise the exception below ends
				// start and no listeners are registered.
				if (m_net2XS.IsConnected)
				{
					Log.Debug(Resources.StringTable.GetString12());

					_gateway = new QueryGateway(m_net2XS);

					m_net2XS.RegisterReconnectedListener(new App.Admin.CompletionCallback(OnNet2Reconnected));
					m_net2XS.RegisterStateChangedListener(new App.Admin.ShutdownCallback(OnNet2Disconnected));
				}
				else
				{
					throw new Exception(Resources.StringTable.GetString13());
				}

				// The worker gets the same gateway and reads the query config and state files
				// itself through the paths taken from settings.
				_worker = new Worker(Log, _gateway, m_settings.GetQueryConfigPath(), m_settings.GetQueryStatePath(), m_settings);

				// Start may return without a timer when the config file is missing or invalid;
				// service start carries on either way.
				_worker.Start();

				//Send test query to Net2 if set.
				if (!string.IsNullOrWhiteSpace(m_settings.GetTestQuery()))
				{
					// RunTestQuery catches and logs its own failures, so a bad or failing test
					// query never aborts start.
					RunTestQuery(m_settings.GetTestQuery());
				}

				// The Worker is already running here, so an exception thrown from LoadQueries ends
				// start after the worker has been started.
				LoadQueries();

				Log.Info(Resources.StringTable.GetString14());
				Log.Info(Resources.StringTable.GetString15());
				Log.Info(Resources.StringTable.GetString16());

				// _queries can still be null when the config file holds only whitespace, hence the
				// null check.
				if (_queries != null && _queries.Any())
				{
					foreach (QueryDefinition query in _queries)
					{
						Log.Info(query.ToString());
					}
				}
				Log.Info(Resources.StringTable.GetString17());

				Log.InfoFormat(Resources.StringTable.GetString18(), m_settings.G());
				Log.Info(Resources.StringTable.GetString19());
				Log.Debug(Resources.StringTable.GetString20());
			} catch (Exception)
			{
				throw;
			}
		}

		protected override void CustomStop()
		{
			Log.Info(Resources.StringTable.GetString21());

			_worker?.Stop();

			Log.Info(Resources.StringTable.GetString22());
		}

		// Test net2 connection
		private void RunTestQuery(string query)
		{
			try
			{
				Log.Info(Resources.StringTable.GetString23());
				
				// Comments are stripped before the checks, so a leading comment cannot hide what
				// the statement really starts with.
				string q = StringUtils.CleanQuery(query);

				//Check to see if the query is a select query. This is to prevent DB changes.
				if (!q.ToLowerInvariant().StartsWith(Resources.StringTable.GetString24()) || q.ToLowerInvariant().Contains(Resources.StringTable.GetString25()) || StringUtils.HasFurtherStatement(q))
				{
					// The query is rejected unless it starts with the required prefix, lacks the
					// second forbidden text, and HasFurtherStatement finds no write or second
					// statement.
					throw new Exception(Resources.StringTable.GetString26());
				}
				//execute test query
				if (_gateway.RunQuery(q) != null)
				{
					if (Log.IsInfoEnabled)
					{
						Log.Info(Resources.StringTable.GetString27());
					}
				} else
				{
					// A null DataSet is a warning only; no exception is raised.
					Log.Warn(Resources.StringTable.GetString28());
				}

			} catch (Exception exc)
			{
				Log.Error(Resources.StringTable.GetString28(), exc);
			}
		}

		private void OnNet2Reconnected()
		{
			// Clears the flag set by OnNet2Disconnected.
			_net2Disconnected = false;

			Log.Info(Resources.StringTable.GetString29());

			//Kill timer
			if (_resendTimer != null)
			{
				m_scheduler.StopTask(_resendTimer);
				// Setting the field to null makes a later reconnect skip StopTask for a timer that
				// has already been stopped.
				_resendTimer = null;
			}
		}

		private void OnNet2Disconnected()
		{
			_net2Disconnected = true;
			Log.Warn(Resources.StringTable.GetString30());
		}

		private void LoadQueries()
		{
			// A missing file gives an empty list rather than null.
			if (!File.Exists(m_settings.GetQueryConfigPath()))
			{
				_queries = new List<QueryDefinition>();
				return;
			}

			string value = File.ReadAllText(m_settings.GetQueryConfigPath());
			if (string.IsNullOrWhiteSpace(value))
			{
				// A whitespace-only file leaves _queries as it was, which is null on the first
				// call.
				return;
			}

			try
			{
				// JSON text of null deserializes to null, so the fallback turns it into an empty
				// list.
				_queries = Newtonsoft.Json.JsonConvert.DeserializeObject<List<QueryDefinition>>(value)
				?? new List<QueryDefinition>();
			} catch (Exception)
			{
				throw;
			}
		}
	}
}
