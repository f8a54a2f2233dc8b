/*
 * Runs a background thread that checks parking slot flags every half second and queues a
 * CompletedEntry when a slot's flag turns true and its limit is positive. It keeps two deep copies
 * of the device list. currentDevices is handed to the sync client's A call on each poll, and
 * lastDevices holds the previous flags, updated slot by slot after each comparison. Start launches
 * Run, which calls A on both copies before it loops, and Stop clears the running flag and joins
 * the thread. After more than six failed polls in a row, or an exception escaping the loop, a
 * failure report is mailed and the thread ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using log4net;
using Net2SrvBase;
using B;
using App.Grid;
using Strings;
using CertificateTools;

namespace App.Callbacks
{
	internal class ChangeDetector
	{
		private static readonly ILog log = LogManager.GetLogger(StringTable.CachedString122());
		private List<DoorSlotSet> currentDevices;
		private List<DoorSlotSet> lastDevices;
		private DeviceSyncClient syncClient;
		private AcuClient.BatchQueue<ItemState> eventQueue;
		private Thread workerThread;
		private volatile bool running;
		private int errorCount;

		public ChangeDetector(List<DoorSlotSet> parkingDevices, DeviceSyncClient client, AcuClient.BatchQueue<ItemState> eventQueue)
		{
			// Separate copies keep the poll's reads out of the baseline, so a change is seen once
			// as a difference between the two lists.
			currentDevices = CopyDevices(parkingDevices);
			lastDevices = CopyDevices(parkingDevices);
			syncClient = client;
			this.eventQueue = eventQueue;
		}

		/// <summary>
		/// Builds a new DoorSlotSet for each element through CopyFrom, so the result shares no set
		/// objects with source. An empty source gives an empty list.
		/// </summary>
		private List<DoorSlotSet> CopyDevices(List<DoorSlotSet> source)
		{
			List<DoorSlotSet> result = new List<DoorSlotSet>();
			foreach (DoorSlotSet pd in source)
			{
				DoorSlotSet pd2 = new DoorSlotSet();
				pd2.CopyFrom(pd);
				result.Add(pd2);
			}
			return result;
		}

		public void Start()
		{
			workerThread = new Thread(Run);
			workerThread.Start();
		}

		public void Stop()
		{
			if (workerThread != null)
			{
				// Clearing the flag lets the loop end after its current poll and sleep. Join then
				// blocks for that long, which can exceed 10 s after a failed poll.
				running = false;
				workerThread.Join();
				log.Debug(StringTable.CachedString110());
			}
		}

		private void Run()
		{
			try
			{
				log.Debug(StringTable.CachedString111());
				running = true;
				ReadInitialState();
				while (running)
				{
					Poll();
					Thread.Sleep(500);
					// errorCount counts failed polls in a row and is reset by any successful poll.
					// The seventh failure in a row (7 > 6) ends the loop.
					if (errorCount > 6)
					{
						ReportFailure(StringTable.CachedString112());
						break;
					}
				}
				log.Info(StringTable.CachedString113());
			}
			catch (Exception ex)
			{
				string msg = string.Format(StringTable.CachedString114(), ex.Message);
				log.Fatal(msg);
				ReportFailure(msg);
			}
		}

		private void ReadInitialState()
		{
			syncClient.A(currentDevices);
			syncClient.A(lastDevices);
		}

		private void ReportFailure(string reason)
		{
			// Builds the report from table strings, the local time and the reason, and sends it
			// with Mailer.SendHtml.
			StringBuilder msg = new StringBuilder();
			msg.Append(StringTable.CachedString115());
			msg.Append(StringTable.CachedString116()).Append(DateTime.Now.ToString(StringTable.CachedString117())).Append(StringTable.CachedString118());
			msg.Append(reason);
			Mailer.SendHtml(msg.ToString());
		}

		private void Poll()
		{
			try
			{
				// When the client's a call returns false, the poll is skipped and errorCount is
				// left as it is.
				if (!syncClient.a())
				{
					return;
				}
				syncClient.A(currentDevices);
				// lastDevices is indexed by the same position, which relies on both lists being
				// copied from one source in the same order.
				for (int i = 0; i < currentDevices.Count; i++)
				{
					DoorSlotSet parkingDevice = currentDevices[i];
					DoorSlotSet parkingDeviceL = lastDevices[i];
					for (int j = 0; j < parkingDevice.b(); j++)
					{
						if (parkingDevice.E(j) == parkingDeviceL.E(j))
						{
							continue;
						}
						int k = parkingDevice.GetLimit(j);
						// A change from false to true with limit k > 0 queues an entry. A change
						// from true to false with k > 0 is only logged. With k <= 0 neither
						// happens.
						if (parkingDevice.E(j) && !parkingDeviceL.E(j) && k > 0)
						{
							log.DebugFormat(StringTable.CachedString119(), parkingDevice.B(), parkingDevice.b(j), parkingDevice.GetPosition(j), parkingDevice.GetMode(j));
							CompletedEntry entry = new CompletedEntry(parkingDevice.A(), parkingDevice.B(j), parkingDevice.GetPosition(j), k, parkingDevice.GetMode(j));
							eventQueue.Enqueue(entry);
						}
						else if (k > 0)
						{
							log.DebugFormat(StringTable.CachedString120(), parkingDevice.B(), parkingDevice.b(j), parkingDevice.GetPosition(j), parkingDevice.GetMode(j));
						}
						// Stores the new flag in the baseline so that the same change is not
						// reported on the next poll.
						parkingDeviceL.A(j, parkingDevice.E(j));
					}
				}
				errorCount = 0;
			}
			catch (Exception ex)
			{
				errorCount++;
				log.Error(string.Format(StringTable.CachedString121(), ex.ToString()));
				// A failed poll adds a 10 s pause on top of the loop's 500 ms sleep.
				Thread.Sleep(10000);
			}
		}
	}
}
