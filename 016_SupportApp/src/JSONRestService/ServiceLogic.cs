/*
 * Runs the service's start and stop sequence. CustomStart checks the settings, logs the
 * configuration and validates any script engine setup. It then connects the client, starts the
 * event thread when devices are to be monitored, starts the HTTP host and finally launches the
 * script; any failure is mailed, logged as fatal and rethrown. The event thread moves each device
 * event from the client's callback through a queue to HttpHost.Broadcast. CustomStop stops the
 * script, releases subscriptions, wakes the event thread with a stop item and stops the host.
 */
using log4net;
using Net2SrvBase;
using System;
using System.Collections.Generic;
using System.IO;
using AcuClient;
using B;
using Net2Web.Handlers;

namespace App.ServerHost
{
	internal class ServiceLogic : BaseLogic<WebServerSettings>
	{
		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(Config.StringTable.Text77());

		private HttpHost m_host;

		private StateStore m_stateStore;

		private List<string> m_names;

		private AcuSubscriber m_subscriber;

		private System.Threading.Thread m_eventThread;

		/// <summary>
		/// Created on the event thread, so it stays null when no devices are monitored; CustomStop
		/// checks for that.
		/// </summary>
		private BatchQueue<EventItemBase> m_eventQueue;

		private volatile bool m_running;

		private ExternalProcess m_scriptProcess;

		protected override void CustomStart()
		{
			Logger.Info(Config.StringTable.Text32());
			try
			{
				// If this check fails, a mail is sent and start is aborted before anything is
				// connected or opened.
				if (!m_settings.R())
				{
					global::CertificateTools.Mailer.SendHtml(Config.StringTable.Text33());
					throw new Exception(Config.StringTable.Text34());
				}
				Logger.Info(Config.StringTable.Text35());
				Logger.InfoFormat(Config.StringTable.Text36());
				Logger.InfoFormat(Config.StringTable.Text37(), LicenceName(m_settings.F()));
				string interfaceLabel = ((m_settings.WebInterface == ConnectionState.Connected) ? Config.StringTable.Text39() : Config.StringTable.Text38());
				Logger.InfoFormat(Config.StringTable.Text40(), m_settings.WebProtocol, interfaceLabel, m_settings.Port);
				Logger.InfoFormat(Config.StringTable.Text41(), m_settings.WebUser2);
				List<KeyValuePair> users = m_settings.WebUsers;
				if (users != null && users.Count > 0)
				{
					Logger.Info(Config.StringTable.Text42());
					foreach (KeyValuePair user in users)
					{
						Logger.InfoFormat(Config.StringTable.Text43(), user.GetKey());
					}
				}
				if (m_settings.UseSSL)
				{
					Logger.InfoFormat(Config.StringTable.Text44(), m_settings.CertFile);
				}
				Logger.Info(Config.StringTable.Text45() + string.Join(Config.StringTable.Text46(), m_settings.MonitoredACUs));
				if (m_settings.ScriptEngineType != ExternalProcess.ScriptEngineType.None)
				{
					Logger.Info(Config.StringTable.Text47() + m_settings.ScriptEngineType);
					if (m_settings.ScriptEngineType == ExternalProcess.ScriptEngineType.Custom)
					{
						ExternalProcess.RuntimePath = m_settings.ScriptEngineCustom;
						Logger.Info(Config.StringTable.Text48() + m_settings.ScriptEngineCustom);
					}
					Logger.Info(Config.StringTable.Text49() + m_settings.ScriptEngineArguments);
					Logger.Info(Config.StringTable.Text50() + m_settings.ScriptFile);
					Logger.Info(Config.StringTable.Text51() + m_settings.ScriptArguments);
					m_scriptProcess = new ExternalProcess();
					if (string.IsNullOrWhiteSpace(m_settings.ScriptWorkingDir))
					{
						Logger.Info(Config.StringTable.Text52());
					}
					else
					{
						// A configured working directory and the script file must both exist;
						// otherwise start fails with the path in the message.
						if (!Directory.Exists(m_settings.ScriptWorkingDir))
						{
							throw new Exception(Config.StringTable.Text53() + m_settings.ScriptWorkingDir + Config.StringTable.Text54());
						}
						Logger.Info(Config.StringTable.Text55() + m_settings.ScriptWorkingDir);
						m_scriptProcess.WorkingDirectory = m_settings.ScriptWorkingDir;
					}
					m_scriptProcess.Runtime = m_settings.ScriptEngineType;
					if (!File.Exists(m_settings.ScriptFile))
					{
						throw new Exception(Config.StringTable.Text56() + m_settings.ScriptFile + Config.StringTable.Text54());
					}
				}
				else
				{
					Logger.Info(Config.StringTable.Text57());
				}
				if (m_settings.BlockedCalls.Count > 0)
				{
					Logger.InfoFormat(Config.StringTable.Text58(), string.Join(Config.StringTable.Text46(), m_settings.BlockedCalls));
				}
				else
				{
					Logger.Info(Config.StringTable.Text59());
				}
				Logger.InfoFormat(Config.StringTable.Text60());
				m_stateStore = new StateStore();
				m_names = new List<string>();
				// A connection failure is mailed and aborts start, and the HTTP host is not
				// created.
				if (!m_net2XS.TryConnect())
				{
					global::CertificateTools.Mailer.SendHtml(Config.StringTable.Text61());
					throw new Exception(Config.StringTable.Text62());
				}
				// Without monitored devices, no thread, queue or subscriber is created.
				if (m_settings.MonitoredACUs.Count > 0)
				{
					m_eventThread = new System.Threading.Thread(EventLoop);
					m_eventThread.Start();
				}
				m_host = new HttpHost(m_settings, m_net2XS);
				m_host.Start();
				if (m_scriptProcess != null)
				{
					// Joins engine arguments, script file and script arguments with the
					// string-table separator. Trim drops the edge whitespace left when the first
					// or last part is empty.
					string arguments = string.Join(Config.StringTable.Text17(), m_settings.ScriptEngineArguments, m_settings.ScriptFile, m_settings.ScriptArguments).Trim();
					m_scriptProcess.Start(arguments);
				}
			}
			catch (Exception ex)
			{
				global::CertificateTools.Mailer.SendHtmlTo(Config.StringTable.Text63(), Config.StringTable.Text64() + ex.Message);
				Logger.Fatal(Config.StringTable.Text63(), ex);
				throw ex;
			}
			Logger.Debug(Config.StringTable.Text65());
		}

		protected override void CustomStop()
		{
			Logger.Debug(Config.StringTable.Text66());
			try
			{
				if (m_scriptProcess != null)
				{
					m_scriptProcess.Stop();
				}
				if (m_subscriber != null)
				{
					m_subscriber.ReleaseAll();
				}
				if (m_eventQueue != null)
				{
					// A Standard item is the stop signal EventLoop checks for. It ends the loop
					// after the items queued before it.
					m_eventQueue.Enqueue(new StandardEventItem());
				}
				if (m_host != null)
				{
					Logger.Debug(Config.StringTable.Text67());
					m_host.Stop();
				}
			}
			catch (Exception ex)
			{
				// An error in any step is only logged, and the steps after the failing one are
				// skipped.
				Logger.Error(Config.StringTable.Text68() + ex.Message);
			}
			Logger.Debug(Config.StringTable.Text69());
		}

		private void EventLoop()
		{
			try
			{
				Logger.Debug(Config.StringTable.Text70());
				// Queue and subscriber are created on this thread, and the handler is attached
				// before Resync subscribes any device.
				m_eventQueue = new BatchQueue<EventItemBase>();
				m_subscriber = new AcuSubscriber(m_net2XS, m_settings.MonitoredACUs);
				m_subscriber.DataReceived += OnAcuEvent;
				// If any device cannot be monitored, Resync throws and the outer catch ends the
				// thread.
				m_subscriber.Resync();
				m_running = true;
				while (m_running)
				{
					try
					{
						EventItemBase item = m_eventQueue.Dequeue();
						EventItemBase.EventKind kind = item.GetEventType();
						// Standard ends the loop, Custom is broadcast to WebSocket clients, and
						// any other kind is dropped.
						if (kind == EventItemBase.EventKind.Standard)
						{
							m_running = false;
							continue;
						}
						if (kind == EventItemBase.EventKind.Custom)
						{
							m_host.Broadcast(((AcuEventItem)item).GetEventData());
						}
					}
					catch (Exception ex)
					{
						// A failure with one item is logged and mailed, and the loop carries on
						// with the next item.
						Logger.ErrorFormat(Config.StringTable.Text71(), ex);
						global::CertificateTools.Mailer.SendHtmlTo(Config.StringTable.Text72(), Config.StringTable.Text73() + ex.Message);
					}
				}
			}
			catch (Exception ex)
			{
				string message = Config.StringTable.Text74() + ex;
				Logger.Error(message);
				Logger.Error(ex);
				global::CertificateTools.Mailer.SendHtmlTo(Config.StringTable.Text75(), message);
				m_running = false;
			}
			finally
			{
				Logger.Info(Config.StringTable.Text76());
			}
		}

		private void OnAcuEvent(DateTime eventTime, int deviceAddress, short eventType, short eventSubType, int userId, short portNumber, int eventData1, int eventData2)
		{
			// Runs on the client's callback thread and only queues, leaving serialization and
			// sending to the event thread.
			m_eventQueue.Enqueue(new AcuEventItem(eventTime, deviceAddress, eventType, eventSubType, userId, portNumber, eventData1, eventData2));
		}
	}
}
