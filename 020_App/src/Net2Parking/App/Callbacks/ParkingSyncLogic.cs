/*
 * Starts parking sync on service start. A DeviceSyncClient is built on the shared Net2 connection,
 * and controller events, connection events and a one-second tick all feed one ItemState batch
 * queue, exposed as Events. A SyncWorker built with the parking lights from settings is then
 * started. A ChangeDetector for the parking devices from settings is started only when some are
 * configured, and both write into the same queue. HandleRecord turns raw records of selected event
 * types into typed entries. CustomStop passes an empty list to the client, then stops the worker
 * and the detector, and logs any error instead of throwing.
 */
using System;
using System.Collections.Generic;
using log4net;
using log4net.Core;
using Net2SrvBase;
using a;
using B;
using App.Grid;
using Net2Base;
using Strings;
using CertificateTools;
using PollCallback = Net2Base.Net2Proxy.AcuEventHandler;

namespace App.Callbacks
{
	public class ParkingSyncLogic : BaseLogic<ServiceContext>
	{
		private static readonly ILog log = LogManager.GetLogger(StringTable.CachedString142());
		private DeviceSyncClient syncClient;
		private AcuClient.BatchQueue<ItemState> eventQueue;
		private SessionKeeper sessionKeeper;
		private SyncWorker syncWorker;
		private ChangeDetector changeDetector;
		private int tickCount;

		public AcuClient.BatchQueue<ItemState> Events
		{
			get
			{
				return eventQueue;
			}
		}

		protected override void CustomStart()
		{
			log.Info(StringTable.CachedString123());
			try
			{
				log.DebugFormat(StringTable.CachedString124(), new object[]
				{
					(!m_settings.x())
					? StringTable.CachedString125()
					: StringTable.CachedString126()
				});
				// Unless all five character checks on the settings succeed, the logger obtained by
				// the table name is forced to Info level.
				if (!m_settings.A(0, 'D') || !m_settings.A(5, 'E') || !m_settings.A(10, 'B') || !m_settings.A(15, 'U') || !m_settings.A(20, 'G'))
				{
					log4net.Repository.Hierarchy.Logger obj = (log4net.Repository.Hierarchy.Logger)((ILoggerWrapper)LogManager.GetLogger(StringTable.CachedString127())).Logger;
					obj.Level = Level.Info;
				}
				// Throws before any client exists. The catch below then mails and logs the message
				// and rethrows, so the start fails.
				if (!m_net2XS.IsConnected)
				{
					throw new Exception(StringTable.CachedString128());
				}
				log.Info(StringTable.CachedString129());
				syncClient = new DeviceSyncClient(m_net2XS, new PollCallback(OnControllerEvent), new EventHandler(OnConnectionEvent));
				eventQueue = new AcuClient.BatchQueue<ItemState>();
				// The tick is scheduled before sessionKeeper is assigned. OnTick only uses
				// sessionKeeper once tickCount reaches 300.
				ScheduleTick();
				sessionKeeper = new SessionKeeper(2);
				sessionKeeper.A();
				StartSync();
				StartChangeDetector();
			}
			catch (Exception ex)
			{
				Mailer.SendHtmlTo(StringTable.CachedString130(), StringTable.CachedString131() + ex.Message);
				log.Fatal(StringTable.CachedString130(), ex);
				throw ex;
			}
			log.Debug(StringTable.CachedString132());
		}

		protected override void CustomStop()
		{
			log.Debug(StringTable.CachedString133());
			try
			{
				if (syncClient != null)
				{
					// An empty list is passed to the client's A call before the worker threads are
					// stopped.
					List<int> stubConfigIndexList = new List<int>();
					syncClient.A(stubConfigIndexList);
				}
				if (syncWorker != null)
				{
					syncWorker.Stop();
				}
				if (changeDetector != null)
				{
					changeDetector.Stop();
				}
			}
			catch (Exception ex)
			{
				log.Error(StringTable.CachedString134() + ex.Message);
			}
			log.Debug(StringTable.CachedString135());
		}

		/// <summary>
		/// Builds one DoorSlotSet per controller number that appears in both the settings and the
		/// client's controller list. Each key is split on '_'. Parts 1, 3 and 4 give the
		/// controller, channel and speed, and part 2 gives type 1 if it equals the table string,
		/// otherwise 2. The value gives the device number. For example, key "K_3_Z_2_10" with value
		/// "5" adds channel 2, device 5, speed 10 to controller 3. A key with fewer than five
		/// parts, or with non-numeric parts, throws and aborts CustomStart.
		/// </summary>
		private List<DoorSlotSet> LoadParkingDevices()
		{
			List<a.ControllerRecord> controllers = syncClient.F();
			List<DoorSlotSet> parkingDevices = new List<DoorSlotSet>();
			foreach (KeyValuePair<string, string> entry in m_settings.v())
			{
				string[] key = entry.Key.Split('_');
				int controllerNo = int.Parse(key[1]);
				int type = (key[2] == StringTable.CachedString11()) ? 1 : 2;
				int channelNo = int.Parse(key[3]);
				int speed = int.Parse(key[4]);
				int deviceNo = int.Parse(entry.Value);
				foreach (a.ControllerRecord controller in controllers)
				{
					if (controller.A() != controllerNo)
					{
						continue;
					}
					DoorSlotSet parkingDevice = null;
					// Reuses the set already made for this controller number, so several settings
					// for one controller add slots to a single set.
					foreach (DoorSlotSet p in parkingDevices)
					{
						if (p.A() == controllerNo)
						{
							parkingDevice = p;
							break;
						}
					}
					if (parkingDevice == null)
					{
						DoorSlotSet parkingDevice2 = new DoorSlotSet();
						parkingDevice2.A(controller);
						parkingDevices.Add(parkingDevice2);
						parkingDevice = parkingDevice2;
					}
					parkingDevice.SetSlot(channelNo, deviceNo, type, speed);
				}
			}
			return parkingDevices;
		}

		/// <summary>
		/// Key parts are read as in LoadParkingDevices, but the value is the light channel, which
		/// becomes Address, while the key's channel becomes Priority. Entries are keyed by
		/// CacheEntry.FormatKey(light channel, type), so a later setting with the same light
		/// channel and type replaces the earlier one.
		/// </summary>
		private Dictionary<string, CacheEntry> LoadParkingLights()
		{
			List<a.ControllerRecord> controllers = syncClient.F();
			Dictionary<string, CacheEntry> parkingLights = new Dictionary<string, CacheEntry>();
			foreach (KeyValuePair<string, string> entry in m_settings.W())
			{
				string[] key = entry.Key.Split('_');
				int controllerNo = int.Parse(key[1]);
				int type = (key[2] == StringTable.CachedString11()) ? 1 : 2;
				int channelNo = int.Parse(key[3]);
				int channelNoL = int.Parse(entry.Value);
				foreach (a.ControllerRecord controller in controllers)
				{
					if (controller.A() != controllerNo)
					{
						continue;
					}
					string parkingLightKey = CacheEntry.FormatKey(channelNoL, type);
					CacheEntry parkingLight = new CacheEntry();
					parkingLight.A(controller);
					parkingLight.Address = channelNoL;
					parkingLight.Kind = (short)type;
					parkingLight.Priority = channelNo;
					parkingLights[parkingLightKey] = parkingLight;
				}
			}
			return parkingLights;
		}

		private void StartSync()
		{
			log.Info(StringTable.CachedString136());
			Dictionary<string, CacheEntry> parkingLights = LoadParkingLights();
			syncWorker = new SyncWorker(syncClient, eventQueue, m_settings, parkingLights, new RecordCallback(HandleRecord));
			log.Debug(StringTable.CachedString137());
			syncWorker.Start();
		}

		private void StartChangeDetector()
		{
			List<DoorSlotSet> parkingDevices = LoadParkingDevices();
			// With no configured devices, changeDetector stays null and CustomStop skips it.
			if (parkingDevices.Count > 0)
			{
				log.Info(StringTable.CachedString138());
				changeDetector = new ChangeDetector(parkingDevices, syncClient, eventQueue);
				changeDetector.Start();
				log.Info(StringTable.CachedString139());
			}
			else
			{
				log.Info(StringTable.CachedString140());
			}
		}

		/// <summary>
		/// Maps event types to entries: PinCode (-3) and 24 give CancelledEntry, IntercomCode (-2)
		/// and 140 give FailedEntry with user 0, 23 and 31 give IdleEntry, and 28 and 46 give
		/// RunningEntry. Any other type queues nothing.
		/// </summary>
		private void HandleRecord(DateTime eventDate, int eventId, short eventType, short eventSubType, int address, short subAddress, int userId, int cardNo, string details, object state)
		{
			log.DebugFormat(StringTable.CachedString141(), eventDate, eventId, eventType, eventSubType, address, subAddress, userId, cardNo, details);
			EntryBase controllerEvent = null;
			switch (eventType)
			{
				case EntryAccessMonitor.PinCode:
				case 24:
					controllerEvent = new CancelledEntry(state, userId, cardNo, address, subAddress, eventId, eventDate, details);
					eventQueue.Enqueue(controllerEvent);
					break;
				case EntryAccessMonitor.IntercomCode:
				case 140:
					controllerEvent = new FailedEntry(state, 0, cardNo, address, subAddress, eventId, eventDate, details);
					eventQueue.Enqueue(controllerEvent);
					break;
				case 23:
				case 31:
					controllerEvent = new IdleEntry(state, userId, cardNo, address, subAddress, eventId, eventDate, details);
					eventQueue.Enqueue(controllerEvent);
					break;
				case 28:
				case 46:
					controllerEvent = new RunningEntry(state, userId, cardNo, address, subAddress, eventId, eventDate, details);
					eventQueue.Enqueue(controllerEvent);
					break;
			}
			// Records from OnControllerEvent carry a null state and never wait. A caller that
			// supplies a state blocks up to 2000 ms on the queued entry's signal before returning.
			if (state != null && controllerEvent != null)
			{
				controllerEvent.WaitForSignal(2000);
			}
		}

		private void OnConnectionEvent(object sender, EventArgs e)
		{
			// Each connection event from the client queues a PausedEntry.
			eventQueue.Enqueue(new PausedEntry());
		}

		private void OnTick(object state)
		{
			// Runs every 1000 ms. Every 300th call, about every five minutes, sessionKeeper.A is
			// called and the count restarts. Every call queues a WaitingEntry.
			tickCount++;
			if (tickCount >= 300)
			{
				sessionKeeper.A();
				tickCount = 0;
			}
			eventQueue.Enqueue(new WaitingEntry());
		}

		private void ScheduleTick()
		{
			base.m_scheduler.CreateRepeatingTask(1000.0, new Scheduler.ScheduleCallback(OnTick), null);
		}

		private void OnControllerEvent(DateTime eventDate, int eventId, short eventType, short eventSubType, int address, short subAddress, int userId, int cardNo)
		{
			// Events with sub-address 11 are dropped. Others go to HandleRecord with no details
			// and no state.
			if (subAddress != 11)
			{
				HandleRecord(eventDate, eventId, eventType, eventSubType, address, subAddress, userId, cardNo, null, null);
			}
		}
	}
}
