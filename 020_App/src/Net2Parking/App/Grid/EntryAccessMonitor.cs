/*
 * Connects a Net2Entry service to the record callback. Card, PIN and intercom requests from a
 * reader are mapped to a controller and passed to the callback as records carrying an
 * AccessDecision, whose handled flag becomes the reply. OpenEntries sets the mapped entries' state
 * true and stamps them in lastSeen. The Watch thread sets any entry not stamped again within seven
 * seconds to false and drops it. When config.ac() is false, the constructor leaves every field
 * unset and OpenEntries does nothing. StartWatch starts the watch thread and the service, and Stop
 * sets the stop flag and stops the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;
using Net2SrvBase;
using Net2Base;
using Net2Com.Net2Entry;
using App.Callbacks;
using Strings;
using AcuClient;

namespace App.Grid
{
	public class EntryAccessMonitor : INet2EntryAccessHandler
	{
		private static readonly ILog log = LogManager.GetLogger(StringTable.CachedString162());
		/// <summary>
		/// Negative event types for intercom and PIN requests, matched in
		/// ParkingSyncLogic.HandleRecord alongside numeric codes.
		/// </summary>
		public const short IntercomCode = -2;
		public const short PinCode = -3;
		private ServiceContext config;
		private Net2EntryService entryService;
		private AcuManager repository;
		private TimeSpan heartbeatTimeout = new TimeSpan(0, 0, 7);
		private Dictionary<int, DateTime> lastSeen;
		private Thread watchThread;
		private RecordCallback recordCallback;
		private volatile bool stopping;

		/// <summary>
		/// Returns early when config.ac() is false, leaving entryService, lastSeen and repository
		/// null. Otherwise the service is created on port 9997 before ValidateControllers runs, so
		/// validation can throw after it exists.
		/// </summary>
		public EntryAccessMonitor(AcuManager net2, ServiceContext config, int[] controllerIds, RecordCallback eventHandler)
		{
			if (!config.ac())
			{
				return;
			}
			lastSeen = new Dictionary<int, DateTime>();
			entryService = new Net2EntryService(config.aD(), 9997);
			entryService.Net2EntryAccessHandler = this;
			log.DebugFormat(StringTable.CachedString143(), new object[]
			{
				config.aD()
			});
			repository = net2;
			this.config = config;
			recordCallback = eventHandler;
			LoadPinLength();
			ValidateControllers(controllerIds);
		}

		private void LoadPinLength()
		{
			// The first byte of the setting is the PIN length, for example a byte of 6 gives 6. A
			// null or empty value keeps the default of 4.
			byte[] data = repository.GetApplicationSetting(StringTable.CachedString154(), StringTable.CachedString155(), StringTable.CachedString156());
			int pinLength = 4;
			if (data != null && data.Length != 0)
			{
				pinLength = data[0];
			}
			entryService.PinLength = pinLength;
		}

		public void StartWatch()
		{
			// Calls after the first do nothing, so the service is started once.
			if (watchThread != null)
			{
				return;
			}
			watchThread = new Thread(Watch);
			watchThread.Start();
			entryService.Start();
		}

		public void OpenEntries(int controllerId)
		{
			if (!config.ac())
			{
				return;
			}
			foreach (Net2Parking.Config.MappingElement mapping in Net2Parking.Config.Net2EntryMappingInfo.FindByController(controllerId))
			{
				entryService.SetState(mapping.Net2Entry, true);
				// Locks the dictionary shared with Watch, so stamps and removals never interleave.
				Dictionary<int, DateTime> lockTarget = lastSeen;
				lock (lockTarget)
				{
					// Adds the entry or refreshes its UTC time, which keeps it open for another
					// seven seconds.
					if (!lastSeen.ContainsKey(mapping.Net2Entry))
					{
						lastSeen.Add(mapping.Net2Entry, DateTime.UtcNow);
					}
					else
					{
						lastSeen[mapping.Net2Entry] = DateTime.UtcNow;
					}
				}
			}
		}

		public void Stop()
		{
			stopping = true;
			if (entryService != null)
			{
				entryService.Stop();
			}
		}

		public bool OnCard(int readerId, short readerType, int cardNo)
		{
			// With no callback, every card is accepted. An unknown card (negative id), an unmapped
			// reader or any exception gives false. Otherwise the card is sent as event type 23,
			// with sub-address 3 for entry mappings and 4 otherwise.
			if (recordCallback != null)
			{
				try
				{
					log.Debug(StringTable.CachedString144());
					int userToken = repository.GetUserIdByCardNumber(cardNo.ToString());
					Net2Parking.Config.MappingElement mapping = Net2Parking.Config.Net2EntryMappingInfo.FindByNet2Entry(readerId);
					if (userToken < 0 || mapping == null)
					{
						log.WarnFormat(StringTable.CachedString145(), cardNo, readerId);
						return false;
					}
					AccessDecision accessResult = new AccessDecision();
					recordCallback(DateTime.Now, 0, 23, 0, mapping.Controller, (short)((!mapping.IsEntry) ? 4 : 3), userToken, cardNo, null, accessResult);
					return accessResult.IsHandled();
				}
				catch (Exception ex)
				{
					log.Error(StringTable.CachedString146(), ex);
					return false;
				}
			}
			return true;
		}

		public bool OnPin(int readerId, short readerType, int pinInt)
		{
			if (recordCallback != null)
			{
				try
				{
					log.Debug(StringTable.CachedString147());
					int[] userTokens = repository.GetUserIdsByPin(pinInt);
					// The first matching user id is used. No match gives -1, which rejects the
					// PIN.
					int userToken = (userTokens.Length == 0) ? -1 : userTokens[0];
					Net2Parking.Config.MappingElement mapping = Net2Parking.Config.Net2EntryMappingInfo.FindByNet2Entry(readerId);
					if (userToken < 0 || mapping == null)
					{
						log.WarnFormat(StringTable.CachedString148(), pinInt, readerId);
						return false;
					}
					AccessDecision accessResult = new AccessDecision();
					// The PIN value goes in the card number slot of the record.
					recordCallback(DateTime.Now, 0, PinCode, 0, mapping.Controller, (short)((!mapping.IsEntry) ? 4 : 3), userToken, pinInt, null, accessResult);
					return accessResult.IsHandled();
				}
				catch (Exception ex)
				{
					log.Error(StringTable.CachedString149(), ex);
					return false;
				}
			}
			return true;
		}

		public bool OnIntercom(int readerId, int calleeId, string message)
		{
			if (recordCallback != null)
			{
				try
				{
					log.Debug(StringTable.CachedString150());
					Net2Parking.Config.MappingElement mapping = Net2Parking.Config.Net2EntryMappingInfo.FindByNet2Entry(readerId);
					if (mapping == null)
					{
						log.WarnFormat(StringTable.CachedString151(), calleeId, readerId);
						return false;
					}
					// An intercom record has user id 0, the callee id in the card number slot, and
					// the formatted name as details.
					string symbolicName = string.Format(StringTable.CachedString152(), calleeId, message);
					AccessDecision accessResult = new AccessDecision();
					recordCallback(DateTime.Now, 0, IntercomCode, 0, mapping.Controller, (short)((!mapping.IsEntry) ? 4 : 3), 0, calleeId, symbolicName, accessResult);
					return accessResult.IsHandled();
				}
				catch (Exception ex)
				{
					log.Error(StringTable.CachedString153(), ex);
					return false;
				}
			}
			return true;
		}

		private void Watch()
		{
			// Expired keys are collected first and removed after the loop, because removing from a
			// dictionary while enumerating it throws.
			List<int> stubUserRemoveList = new List<int>();
			while (!stopping)
			{
				Thread.Sleep(500);
				DateTime now = DateTime.UtcNow;
				// Stays null when the constructor returned early, so the loop only sleeps until
				// Stop.
				if (lastSeen == null)
				{
					continue;
				}
				Dictionary<int, DateTime> lockTarget = lastSeen;
				lock (lockTarget)
				{
					stubUserRemoveList.Clear();
					foreach (KeyValuePair<int, DateTime> entry in lastSeen)
					{
						// For example, an entry stamped at t and checked at t + 7.5 s is past the
						// 7 s window, so it is set false and removed.
						if (now - entry.Value > heartbeatTimeout)
						{
							entryService.SetState(entry.Key, false);
							stubUserRemoveList.Add(entry.Key);
						}
					}
					foreach (int user in stubUserRemoveList)
					{
						lastSeen.Remove(user);
					}
				}
			}
		}

		private void ValidateControllers(int[] controllerIds)
		{
			// Throws if there are no mappings, if a mapped controller is missing from the
			// repository's controller table, or if a mapped controller is absent from
			// controllerIds.
			if (Net2Parking.Config.Net2EntryMappingInfo.Count <= 0)
			{
				throw new Exception(StringTable.CachedString157());
			}
			List<int> stubInfo = new List<int>();
			foreach (System.Data.DataRow data in repository.GetControllers().Tables[0].Rows)
			{
				stubInfo.Add((int)data[StringTable.CachedString158()]);
			}
			foreach (int controllerId in Net2Parking.Config.Net2EntryMappingInfo.Controllers)
			{
				if (stubInfo.Contains(controllerId))
				{
					log.DebugFormat(StringTable.CachedString159(), controllerId);
				}
				else
				{
					throw new Exception(string.Format(StringTable.CachedString160(), controllerId));
				}
				if (!controllerIds.Contains(controllerId))
				{
					throw new Exception(string.Format(StringTable.CachedString161(), controllerId));
				}
			}
		}
	}
}
