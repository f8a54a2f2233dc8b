/*
 * Keeps the client's set of monitored devices in step with a wanted list and forwards each device
 * event to the DataReceived callback. The constructor hooks an event listener and a state-change
 * listener on the client. Resync subscribes the configured devices and ReleaseAll drops them all,
 * both through Synchronize under a lock on m_subscribed. When the client's state changes,
 * everything is released and then resubscribed with retries.
 */
using System;
using System.Collections.Generic;
using Net2Base.Net2Proxy;
using B;

namespace App.ServerHost
{
	using AcuClient = global::AcuClient.AcuManager;
	public class AcuSubscriber
	{
		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(Config.StringTable.Text14());

		private AcuClient m_client;

		/// <summary>
		/// Devices currently monitored; also the lock object for Synchronize.
		/// </summary>
		private List<int> m_subscribed = new List<int>();

		public ReadingCallback DataReceived;

		/// <summary>
		/// The same list instance passed to the constructor; Resync reads it each time it runs.
		/// </summary>
		private List<int> m_monitored;

		public AcuSubscriber(AcuClient client, List<int> monitored)
		{
			m_monitored = monitored;
			m_client = client;
			m_client.AddAcuEventListener(OnAcuEvent);
			m_client.RegisterStateChangedListener(OnDisconnected);
		}

		public void Resync()
		{
			Synchronize(m_monitored);
		}

		public void ReleaseAll()
		{
			Synchronize(new List<int>());
		}

		/// <summary>
		/// Subscribes missing devices first, then stops those no longer wanted. Example: subscribed
		/// {1,2}, wanted {2,3}: 3 is monitored and added, then 1 is stopped and dropped, leaving
		/// {2,3}. A device that cannot be monitored throws at once, and devices added before it
		/// stay in the list.
		/// </summary>
		private void Synchronize(List<int> wanted)
		{
			lock (m_subscribed)
			{
				foreach (int device in wanted)
				{
					if (m_subscribed.Contains(device))
					{
						continue;
					}
					Logger.DebugFormat(Config.StringTable.Text2(), device);
					bool subscribed = false;
					string reason = Config.StringTable.Text3();
					try
					{
						subscribed = m_client.MonitorAcu(device);
						if (!subscribed)
						{
							reason = m_client.BuildErrorMessage();
						}
					}
					catch (Exception ex)
					{
						reason = ex.Message;
					}
					if (!subscribed)
					{
						throw new Exception(string.Format(Config.StringTable.Text4(), device, reason));
					}
					m_subscribed.Add(device);
				}
				// Removals are collected and applied after the loop because removing from
				// m_subscribed while enumerating it would throw.
				List<int> removed = new List<int>();
				foreach (int current in m_subscribed)
				{
					if (!wanted.Contains(current))
					{
						Logger.DebugFormat(Config.StringTable.Text5(), current);
						// A failed stop is only logged; the device is still removed below.
						if (!m_client.StopMonitoringAcu(current))
						{
							Logger.InfoFormat(Config.StringTable.Text6(), current, m_client.BuildErrorMessage());
						}
						removed.Add(current);
					}
				}
				foreach (int device in removed)
				{
					m_subscribed.Remove(device);
				}
			}
		}

		private void OnDisconnected()
		{
			Logger.Debug(Config.StringTable.Text7());
			ReleaseAll();
			Reconnect();
		}

		/// <summary>
		/// Makes up to 15 Resync attempts with a 2000 ms pause after each failure, so about 30
		/// seconds of waiting. It then logs the last failure message and returns false.
		/// </summary>
		private bool Reconnect()
		{
			Logger.Debug(Config.StringTable.Text8());
			string reason = Config.StringTable.Text9();
			for (int attempt = 0; attempt < 15; attempt++)
			{
				try
				{
					Resync();
					Logger.Debug(Config.StringTable.Text10());
					return true;
				}
				catch (Exception ex)
				{
					reason = ex.Message;
				}
				System.Threading.Thread.Sleep(2000);
			}
			Logger.Error(Config.StringTable.Text11() + reason);
			return false;
		}

		private void OnAcuEvent(DateTime eventTime, int deviceAddress, short eventType, short eventSubType, int userId, short portNumber, int eventData1, int eventData2)
		{
			Logger.DebugFormat(Config.StringTable.Text12(), eventTime, deviceAddress, eventType, eventSubType, userId, portNumber, eventData1, eventData2);
			// Exceptions from the callback are logged here so they do not propagate back into the
			// client's event dispatch.
			try
			{
				DataReceived?.Invoke(eventTime, deviceAddress, eventType, eventSubType, userId, portNumber, eventData1, eventData2);
			}
			catch (Exception ex)
			{
				Logger.Error(Config.StringTable.Text13() + ex);
			}
		}
	}
}
