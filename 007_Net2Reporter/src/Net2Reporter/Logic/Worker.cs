/*
 * Runs scheduled queries in the background. Start loads JSON query definitions from the config
 * path and, only when that succeeds, starts a 30-second auto-reset timer. Each tick takes a lock
 * without waiting so overlapping ticks are dropped, and RunOnce compares each enabled query's
 * schedule with its last run time from QueryStateManager, runs it through QueryExecutor, writes
 * the result as CSV, records the run and optionally mails the file. A query whose run throws is
 * disabled in the in-memory list.
 */
using log4net;
using Net2Reporter.DAOs;
using Net2Reporter.Host;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;
using Net2Reporter;
using MailSender = CertificateTools.Mailer;

namespace Net2Reporter.Logic
{
	public class Worker
	{
		private readonly ILog _logger;
		private readonly QueryGateway _net2Rep;
		private readonly string _configPath;
		/// <summary>
		/// Holds last-run times per query id; ShouldRunNow reads them and RunOnce writes one after
		/// each successful export.
		/// </summary>
		private readonly QueryStateManager _queryStateManager;

		// Cached queries and timer
		private List<QueryDefinition> _queries;
		private Timer _timer;
		/// <summary>
		/// True only after the config file deserialized without error; Start creates the timer only
		/// then.
		/// </summary>
		private bool _isValid;
		private readonly object _lock = new object();
		private readonly QueryExecutor _executor;
		private readonly ReportSettings _settings;


		public Worker(ILog logger, QueryGateway net2Rep, string configPath, string queryStatePath, ReportSettings settings)
		{
			_settings = settings;
			_logger = logger;
			_net2Rep = net2Rep;
			_configPath = configPath;
			_queryStateManager = new QueryStateManager(queryStatePath);
			_executor = new QueryExecutor(_net2Rep, _logger);
		}

		public void Start()
		{
			// Load queries
			LoadQueries();

			if (_isValid == false)
			{
				_logger.Info("Worker is not running missing query config.");
				return;
			}
			// Interval is 30,000 ms, so a query is picked up at most about 30 seconds after its
			// scheduled time.
			_timer = new Timer(30 * 1000); // 30 seconds
			_timer.Elapsed += OnElapsed;
			_timer.AutoReset = true;
			_timer.Start();

			_logger.Info("Worker started");
		}

		public void Stop()
		{
			// The ?. calls let Stop run safely when Start returned early without creating a timer.
			_timer?.Stop();
			_timer?.Dispose();
			_timer = null;
			_logger.Info("Worker stopped");
		}



		private void OnElapsed(object sender, ElapsedEventArgs e)
		{
			// TryEnter without a timeout returns at once if the previous tick is still running, so
			// that tick is skipped rather than queued.
			if (!Monitor.TryEnter(_lock))
			{
				return;
			}

			try
			{
				RunOnce();
			}
			catch (Exception ex)
			{
				// Errors are logged and not rethrown, so later ticks still run.
				_logger.Error("Worker failed", ex);
			}
			finally
			{
				Monitor.Exit(_lock);
			}
		}

		private void RunOnce()
		{
			// A single timestamp is used for all queries, and it is the value stored as their last
			// run.
			DateTime now = DateTime.Now;
			foreach (QueryDefinition query in _queries)
			{
				if (ShouldRunNow(query, now))
				{
					_logger.Info("Running query " + query.Id);
					try
					{
						DataSet result = _executor.Execute(query);
						string path = ExportCsv(query, result);
						// Recorded after the export but before mailing, so a mail failure does not
						// make the query run again.
						_queryStateManager.SetLastRun(query.Id, now);
						// send email etc...
						if (query.MailResult == true)
						{
							// ExportCsv returns null when there is no table; File.Exists is false
							// for null, so the mail is skipped with a warning.
							if (!File.Exists(path))
							{
								_logger.Warn("Send mail failed, attachment not found: " + path);
								continue;
							}

							// A false return is only logged; the query stays enabled and counts as
							// run.
							if (
								MailSender.SendHtmlWithAttachment(query.Contacts, _settings.J(),
								"Net2Reporter - Report: " + query.Id,
								"The result of query " + query.Id + " is attached.",
								path, false) == false)
							{
								_logger.Error("Failed to send email for query " + query.Id);
							}
						}
					} catch (Exception ex)
					{
						_logger.Error("Query " + query.Id + " failed - " + ex.Message);
						_logger.Info("Query " + query.Id + " automatically disabled, please refactor the query in the manager.");
						// Only the in-memory definition changes; nothing here writes Enabled back
						// to the config file.
						query.Enabled = false;
					}
				}
			}
		}

		private string ExportCsv(QueryDefinition query, DataSet data)
		{
			if (data == null || data.Tables.Count == 0)
			{
				return null;
			}

			try
			{
				if (!Directory.Exists(query.Output.Path))
				{
					Directory.CreateDirectory(query.Output.Path);
				}

				// A query with id Q1 exported at 14:05:09 gets a name of the form
				// Q1_<year-month-day>_14-05-09.csv.
				string fileName = string.Format("{0}_{1:yyyy-MM-dd_HH-mm-ss}.csv", query.Id, DateTime.Now);
				string fullPath = Path.Combine(query.Output.Path, fileName);
				
				CsvExporter.WriteCsv(data,fullPath);
				
				_logger.Info("Query export created: " + fullPath);
				return fullPath;
			} catch (Exception ex)
			{
				_logger.Error("CSV export failed for query " + query.Id, ex);
				// Rethrown so that RunOnce treats the export failure like a query failure and
				// disables the query.
				throw;
			}
		}

		private bool ShouldRunNow(QueryDefinition query, DateTime now)
		{
			if (!query.Enabled)
				return false;

			if (query.Schedule == null)
				return false;

			DateTime scheduledToday;
			switch (query.Schedule.Type)
			{
				case ScheduleType.Daily:
					// Schedule.Time is added to midnight; with Time 07:30 and now 08:00,
					// scheduledToday is 07:30 today.
					scheduledToday = now.Date + query.Schedule.Time;
					break;

				case ScheduleType.Weekly:
					if (!query.Schedule.DayOfWeek.HasValue)
						return false;
					if (now.DayOfWeek != query.Schedule.DayOfWeek.Value)
						return false;
					scheduledToday = now.Date + query.Schedule.Time;
					break;

				case ScheduleType.Monthly:
					if (!query.Schedule.DayOfMonth.HasValue)
						return false;
					// A DayOfMonth of 31 only ever matches in months that have a 31st day.
					if (now.Day != query.Schedule.DayOfMonth.Value)
						return false;
					scheduledToday = now.Date + query.Schedule.Time;
					break;

				default:
					return false;
			}

			// Too early for today's exucution
			if (now < scheduledToday)
				return false;
			DateTime? lastRun = _queryStateManager.GetLastRun(query.Id);
			// A last run yesterday at 07:30 is earlier than today's 07:30, so the query runs; once
			// run, the stored time is at or after 07:30 and it is skipped for the rest of the day.
			bool alreadyRunToday = lastRun.HasValue && lastRun.Value >= scheduledToday;

			if (alreadyRunToday)
				return false;
			return true;
		}

		private void LoadQueries()
		{
			// With no file the list is empty and marked invalid, so Start returns without a timer.
			if (!File.Exists(_configPath))
			{
				_queries = new List<QueryDefinition>();
				_logger.Warn($"No query config file found at: {_configPath}. Please run the manager application first.");
				_isValid = false;
				return;
			}
			string value = File.ReadAllText(_configPath);

			// A whitespace-only file leaves _queries unset, but the invalid flag keeps the timer
			// from ever starting.
			if (string.IsNullOrWhiteSpace(value))
			{
				_logger.Warn($"No queries found in file: {_configPath}. Please run the manager application first.");
				_isValid = false;
				return;
			}

			try
			{
				// JSON text of null gives an empty list that still counts as valid, so the timer
				// runs with nothing to do.
				_queries = Newtonsoft.Json.JsonConvert.DeserializeObject<List<QueryDefinition>>(value)
				?? new List<QueryDefinition>();
				_isValid = true;
			} catch (Exception ex)
			{
				_logger.Warn($"Failed to deserialize query config. Starting with empty list. Error: {ex.Message}");
				// Marking the config invalid stops Start from creating the timer.
				_isValid = false;
			}
		}
	}
}
