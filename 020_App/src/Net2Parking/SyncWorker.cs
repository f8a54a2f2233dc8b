/*
 * Runs one background thread that drains a shared batch queue of ItemState work items and applies
 * area count rules to access attempts. Start must build the first AccessSnapshot through Refresh
 * before the optional EntryAccessMonitor and the thread begin, because both rely on m_Snapshot.
 * Run sends each item by status to a refresh, the periodic checks, or one of the entry handlers,
 * and four of those handlers can end in ProcessAccessAttempt. That method runs a chain of checks
 * and then either grants through UpdateCassette or denies. DateTime fields throttle device
 * rescans, count refreshes, warning mail and the daily count clearance.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using App.Callbacks;
using B;
using a;
using Net2Base.DAO;
using Net2EventTypes = Net2Base.Net2Proxy.EventViewEnums.Net2EventTypes;
using Strings;
using log4net;
using CertificateTools;

namespace App.Grid
{
    internal class SyncWorker
    {
            /// <summary>
            /// Raw event codes cast into Net2EventTypes; they are passed to m_DataMgr.A when
            /// outcomes are reported.
            /// </summary>
            private const Net2EventTypes EventCountReleased = (Net2EventTypes)15;
            private const Net2EventTypes EventCountFull = (Net2EventTypes)16;
            private const Net2EventTypes EventKeypadDenied = (Net2EventTypes)17;
            private const Net2EventTypes EventAccessGranted = (Net2EventTypes)20;
            private const Net2EventTypes EventAccessDenied = (Net2EventTypes)23;
            private const Net2EventTypes EventGenericGranted = (Net2EventTypes)26;
            private const Net2EventTypes EventGenericDenied = (Net2EventTypes)111;

            private Thread m_WarningsPublishThread;
            /// <summary>
            /// Volatile so that Run's loop sees the flag written by Stop on another thread.
            /// </summary>
            private volatile bool m_Stop;
            private DeviceSyncClient m_DataMgr;
            private AcuClient.BatchQueue<ItemState> m_Queue;
            private AccessSnapshot m_Snapshot;
            private Dictionary <string,CacheEntry> m_AccessLevelControls;
            private ServiceContext m_Cfg;
            private EntryAccessMonitor m_ResetTask;
            private RecordCallback m_Callback;
            /// <summary>
            /// Replaced on every rescan and read by DirectionOutOfZoneCheck. It stays null until
            /// the first FindAvailableDevicesFiltered call, which Start triggers through Refresh.
            /// </summary>
            private Dictionary<int, DeviceRecord> lhm_AvailableDevices;
            /// <summary>
            /// Despite its name this holds the earliest time PublishWarnings may run again, and
            /// MinValue lets the first call run at once. The next two fields work the same way for
            /// rescans and count refreshes.
            /// </summary>
            private DateTime m_LastFullCountTime = DateTime.MinValue;
            private DateTime m_LastNotifiyTime = DateTime.MinValue;
            private DateTime m_NextCountRefreshTime = DateTime.MinValue;
            /// <summary>
            /// MaxValue blocks any clearance until RecalculateFullCountTime sets a real time, which
            /// Start does.
            /// </summary>
            private DateTime m_PendingFullCountClearanceTime = DateTime.MaxValue;
            private object lockObject = new object();
            /// <summary>
            /// Only stores its dependencies; m_Snapshot stays null until Start.
            /// </summary>
            public SyncWorker(
              DeviceSyncClient iDataMgr,
              AcuClient.BatchQueue<ItemState> iQueue,
              ServiceContext iTSettings ,
              Dictionary <string,CacheEntry> iAccessLevelConfig,
              RecordCallback iCallback)
            {
                m_DataMgr = iDataMgr;
                m_Queue = iQueue;
                m_Cfg = iTSettings;
                m_AccessLevelControls = iAccessLevelConfig ;
                m_Callback = iCallback;
            }
            /// <summary>
            /// The order matters. Refresh builds m_Snapshot, whose ControllerIds the monitor needs,
            /// and the thread starts last so that Run never sees a null snapshot. If Refresh throws
            /// because no controllers were found, Start throws before any thread exists.
            /// </summary>
            public void Start()
            {
                Refresh();
                RecalculateFullCountTime();
                if(m_Cfg.ac())
                {
                    m_ResetTask = new EntryAccessMonitor(m_DataMgr.A(), m_Cfg, m_Snapshot.ControllerIds.ToArray() , m_Callback);
                    m_ResetTask.StartWatch();
                }
                m_WarningsPublishThread = new Thread(new ThreadStart(Run));
                m_WarningsPublishThread.Start();
            }
            
            /// <summary>
            /// Setting m_Stop alone is not enough, because the worker may be waiting in Dequeue.
            /// The UnknownEntry gives it an item that Run treats as a no-op, after which the loop
            /// condition sees m_Stop and Join returns.
            /// </summary>
            public void Stop()
            {
                if(m_ResetTask != null)
                {
                    m_ResetTask.Stop();
                }
                
                if (m_WarningsPublishThread != null)
                {
                    m_Stop = true;
                    m_Queue.Enqueue(new UnknownEntry());
                    m_WarningsPublishThread.Join();
                    log.Debug(StringTable.CachedString163());
                }
            }

            /// <summary>
            /// Each item runs inside its own try. A failure is logged and followed by a two-second
            /// pause, so a repeatedly failing item cannot spin the loop, and the thread keeps
            /// serving the queue.
            /// </summary>
            private void Run()
            {
                log.Debug(StringTable.CachedString164());
                while (!m_Stop)
                {
                    ItemState aWorkItem = m_Queue.Dequeue();
                    try
                    {
                        switch (aWorkItem.GetStatus())
                        {
                        case ItemState.ItemStatus.Waiting:
                            PeriodicChecks();
                            break;

                        case ItemState.ItemStatus.Paused:
                            Refresh();
                            break;

                        case ItemState.ItemStatus.Idle:
                            ProcessTagActivity((IdleEntry)aWorkItem);
                            break;

                        case ItemState.ItemStatus.Running:
                            ProcessDirectionChangeRequest((RunningEntry)aWorkItem);
                            break;

                        case ItemState.ItemStatus.Completed:
                            ProcessRFIDActivity((CompletedEntry)aWorkItem);
                            break;

                        case ItemState.ItemStatus.Failed:
                            ProcessKeypadActivity((FailedEntry)aWorkItem);
                            break;
                        
                        case ItemState.ItemStatus.Cancelled :
                            ProcessGenericAccessEvent((CancelledEntry)aWorkItem);
                            break;

                        case ItemState.ItemStatus.Unknown:
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        log.WarnFormat(StringTable.CachedString165() , ex.Message);
                        Thread.Sleep(2000);
                    }

                    // Runs whether or not the handler threw, so every entry carrying a payload is
                    // released once it has been handled.
                    if(aWorkItem is EntryBase)
                    {
                        EntryBase aCardSwipe = aWorkItem as  EntryBase ;
                        if(aCardSwipe.GetPayload() != null)
                        {
                            aCardSwipe.Release();
                        }
                    }
                }
                log.Info(StringTable.CachedString166());
            }

        /// <summary>
        /// Rescanning first rebuilds m_Snapshot. UpdateCassettes, PublishWarnings and RefreshCounts
        /// all read the snapshot's ControllerIds or DoorStates, so they have to come after it.
        /// </summary>
        private void Refresh()
        {
            FindAvailableDevicesFiltered();
            UpdateCassettes();
            PublishWarnings();
            RefreshCounts();
        }

        /// <summary>
        /// Both the rescan and the count refresh throttle themselves, to 29 and 9 seconds, so
        /// frequent calls here are cheap.
        /// </summary>
        private void PeriodicChecks()
        {
            ClearFullCountWhenNecessary();
            FindAvailableDevicesFiltered();
            RefreshCounts();
        }   

        /// <summary>
        /// Attempts older than 10 seconds are dropped without calling DirectionChanged. A
        /// controller that is not allowed or a rejected badge calls DirectionChanged with true, and
        /// a slot that still cannot be resolved returns without any event.
        /// </summary>
        private void ProcessTagActivity(IdleEntry iAccessAttempt)
        {
            log.DebugFormat(StringTable.CachedString167() , iAccessAttempt.GetCreatedAt() , iAccessAttempt.GetItemId() , iAccessAttempt.GetSize() , iAccessAttempt.GetSlot() , iAccessAttempt.GetPriority());
            TimeSpan aElapsed = DateTime.Now.Subtract(iAccessAttempt.GetCreatedAt());
            if (aElapsed.TotalSeconds > 10)
            {
                log.DebugFormat(StringTable.CachedString168(), aElapsed.TotalSeconds);
                return;
            }
            int aControllerSerialNumber = iAccessAttempt.GetItemId();
            if (!CanAccess(aControllerSerialNumber) || !IsCardValid(iAccessAttempt.GetPriority()))
            {
                log.DebugFormat(StringTable.CachedString169(), iAccessAttempt.GetItemId());
                DirectionChanged(iAccessAttempt.GetSize(), true);
                return;
            }
            // if the subaddress was not available work it out from the device direction settings
            if (iAccessAttempt.GetSlot() > 2)
            {
                DirectionOutOfZoneCheck(iAccessAttempt);

                //still not able to work out the subaddr 
                if (iAccessAttempt.GetSlot() > 2)
                {
                    log.WarnFormat(StringTable.CachedString170(), iAccessAttempt.GetSize(), iAccessAttempt.GetSlot());
                   return ;
                }
            }
            // The area id passed on comes from the reader info's A() for this controller serial.
            ReaderInfo aReader = m_DataMgr.A(aControllerSerialNumber);
            ProcessAccessAttempt(aReader.A(), iAccessAttempt);
        }

        /// <summary>
        /// The value from GetSize is passed directly as the area id, with no CanAccess or badge
        /// check.
        /// </summary>
        private void ProcessRFIDActivity(CompletedEntry iAccessAttempt)
        {
            int iReaderSerialNumber = iAccessAttempt.GetSize();
            ProcessAccessAttempt(iReaderSerialNumber, iAccessAttempt);
        }

        /// <summary>
        /// A nonzero version is turned into a serial through m_DataMgr.D, and otherwise the
        /// priority field is used as the serial. FindLimit then maps that serial to an area id, and
        /// a -1 result makes ProcessAccessAttempt deny the attempt.
        /// </summary>
        private void ProcessKeypadActivity(FailedEntry iCardSwipe)
        {
            int aSerialNumber;

            //build the serial number from the incoming event
            if(iCardSwipe.GetVersion() != 0)
            {
                log.DebugFormat(StringTable.CachedString171() , iCardSwipe.GetSize() , iCardSwipe.GetVersion()) ;
                aSerialNumber = m_DataMgr.D(iCardSwipe.GetVersion()) ;

            }else
            {
                log.DebugFormat(StringTable.CachedString172() , iCardSwipe.GetSize() , iCardSwipe.GetPriority()) ;
                aSerialNumber = iCardSwipe.GetPriority() ;
            }
            
            int aDirectionId = m_Snapshot.FindLimit(iCardSwipe.GetSize() , aSerialNumber );

            ProcessAccessAttempt(aDirectionId, iCardSwipe);
        }

        /// <summary>
        /// Unlike ProcessTagActivity this skips the badge check, and a controller that is not
        /// allowed returns without calling DirectionChanged. Slots above 2 are resolved later in
        /// ProcessAccessAttempt.
        /// </summary>
        private void ProcessGenericAccessEvent(CancelledEntry iCardSwipe)
        {
            log.DebugFormat(StringTable.CachedString173(), iCardSwipe.GetItemId(), iCardSwipe.GetSize() , iCardSwipe.GetSlot() , iCardSwipe.GetPriority());
            int aControllerSerialNumber = iCardSwipe.GetItemId();

            if (!CanAccess(aControllerSerialNumber))
            {
                log.DebugFormat(StringTable.CachedString174() , iCardSwipe.GetItemId());
                return;
            }
            ReaderInfo aReader = m_DataMgr.A(aControllerSerialNumber);
            ProcessAccessAttempt(aReader.A(), iCardSwipe);
        }

        /// <summary>
        /// Slots 3 and 4 are turned into 1 or 2 from the device's direction settings. Example: for
        /// slot 3 with the To direction used, ToOutsideWorld gives 2 and otherwise 1. For slot 4
        /// the From direction is preferred instead. An unknown device, or one with neither
        /// direction used, keeps its slot above 2, and the callers give up on it.
        /// </summary>
        private void DirectionOutOfZoneCheck(EntryBase iCardSwipe)
        {
            if(lhm_AvailableDevices.ContainsKey(iCardSwipe.GetSize()))
            {
                log.DebugFormat(StringTable.CachedString175() , iCardSwipe.GetSize() , iCardSwipe.GetSlot());
                DeviceRecord aDevRecord = lhm_AvailableDevices[iCardSwipe.GetSize()];

                if (iCardSwipe.GetSlot() == 3) 
                {
                    if(aDevRecord.ToDirectionIsUsed)
                    {
                        iCardSwipe.SetSlot(aDevRecord.ToOutsideWorld ? 2 : 1);
                    }else if (aDevRecord.FromDirectionIsUsed)
                    {
                        iCardSwipe.SetSlot(aDevRecord.FromOutsideWorld ? 1 : 2) ;
                    }
                }else if (iCardSwipe.GetSlot() == 4)
                {
                    if(aDevRecord.FromDirectionIsUsed)
                    {
                        iCardSwipe.SetSlot(aDevRecord.FromOutsideWorld ? 2 : 1);
                    }else if(aDevRecord.ToDirectionIsUsed)
                    {
                        iCardSwipe.SetSlot(aDevRecord.ToOutsideWorld ? 1 : 2);
                    }
                }
                log.DebugFormat(StringTable.CachedString176() , iCardSwipe.GetSize() , iCardSwipe.GetSlot());
            }
        }
        /// <summary>
        /// Each denial branch sets aActionCompleted, and only the grant path leaves it false, so
        /// DirectionChanged receives true for denials. A negative area id is denied at once.
        /// </summary>
        private void ProcessAccessAttempt(int iAreaId, EntryBase aAccessAttempt)
        {
            bool aActionCompleted = false;
           
            // if we couldn't find the area id reject the attempt
            if (iAreaId >= 0 )
            {
                if (aAccessAttempt.GetSlot() > 2)
                {
                    DirectionOutOfZoneCheck(aAccessAttempt);
                    if (aAccessAttempt.GetSlot() > 2)
                    {
                        log.WarnFormat(StringTable.CachedString170() , aAccessAttempt.GetSize() , aAccessAttempt.GetSlot());
                        return;
                    }
                }

                AreaState aCassette = m_Snapshot.FindState(aAccessAttempt.GetSize(), aAccessAttempt.GetSlot(), iAreaId);

                bool lbRelayOpenDuration  = false ;
                int liDoorSlot = 0   ;

                // With no AreaState, liDoorSlot stays 0, but the null check below short-circuits
                // before IsSlotUnavailable can use it.
                if(aCassette != null)
                {
                    lbRelayOpenDuration = aCassette.A(aAccessAttempt.GetSize()  , aAccessAttempt.GetSlot());
                    liDoorSlot = m_Snapshot.FindCount(aAccessAttempt.GetSize() , aAccessAttempt.GetSlot() , iAreaId);
                }

                if (aCassette == null||
                    IsSlotUnavailable(aAccessAttempt , liDoorSlot)                        
                   )
                {
                    if(aCassette == null)
                    {
                        log.DebugFormat(StringTable.CachedString177() , aAccessAttempt.GetSize() , aAccessAttempt.GetSlot() , iAreaId);
                    }
                    aActionCompleted = true ;
                }else if(aCassette.g().Contains(aAccessAttempt.GetSize()) && !lbRelayOpenDuration)
                {
                    aActionCompleted = true ;
                    log.DebugFormat(StringTable.CachedString178() , aAccessAttempt.GetSize());
                }
                else if (!CheckAccessLevel(aAccessAttempt.GetItemId(),aAccessAttempt.GetSize()   ,lbRelayOpenDuration))
                {
                    aActionCompleted = true;                  
                    log.DebugFormat(StringTable.CachedString179() , aAccessAttempt.GetSize() , aAccessAttempt.GetItemId()); 
                }
                else
                {
                    // m_DataMgr.A receives the AreaState before any of the remaining checks read
                    // it.
                    m_DataMgr.A(aCassette);

                    if (IsCardRejected(aAccessAttempt, aCassette))
                    {
                        aActionCompleted = true ;
                    }
                    else if (TailgatingCheck(aAccessAttempt, aCassette))
                    {
                        aActionCompleted = true ; 
                    }
                    else if (MatchingDirectionCheck(aAccessAttempt))
                    {
                        aActionCompleted = true ;
                    }
                    else if (IsDoorSubaddr(aAccessAttempt , aCassette , lbRelayOpenDuration))
                    {
                        // The capacity check both denies and reports: G() selects the override
                        // report, and otherwise the full report is sent only when f() holds.
                        // A(true) is then set on the AreaState.
                        if (aCassette.G())
                        {
                            ReportOverrideAreaFull(aCassette);
                        }
                        else if (aCassette.f())
                        {
                            ReportAreaFull(aCassette);
                        }
                        aCassette.A(true);
                        aActionCompleted = true ;
                    }
                    else
                    {
                        // The vacancy report depends on the count before UpdateCassette changes
                        // it, so this check has to run first.
                        if (IsCarParkCardHolder(aAccessAttempt, aCassette))
                        {
                            if (aCassette.G())
                            {
                                ReportOverrideAreaVacant(aCassette);
                            }
                            else
                            {
                                ReportAreaVacant(aCassette);
                            }
                            aCassette.A(false);
                        }
                        UpdateCassette(aAccessAttempt , aCassette , lbRelayOpenDuration);
                    }
                }
            }
            else
            {
                log.WarnFormat(StringTable.CachedString180());
                aActionCompleted = true ;
            }

            //ACTION HAS BEEN COMPLETED FOR THIS ACCESS ATTEMPT
            DirectionChanged(aAccessAttempt.GetSize() , aActionCompleted );
        }

        /// <summary>
        /// Returns true when the item id equals CompletedEntry.DefaultCapacity, when no group name
        /// is configured, or when the group lookup returns null. Otherwise an empty list, or a list
        /// containing the serial, returns iRelayOpenMode, and a list without the serial returns
        /// false. Example: with list [10,12] and serial 12, the result is whatever iRelayOpenMode
        /// holds.
        /// </summary>
        private bool CheckAccessLevel(int iItemId, int iSerialNumber, bool iRelayOpenMode)
        {
            if (iItemId == CompletedEntry.DefaultCapacity)
            {
                return true;
            }
            string aGroupName = m_Cfg.Z();
            if (string.IsNullOrWhiteSpace(aGroupName))
            {
                return true;
            }
            List<int> lhm_Allowed = m_DataMgr.A(aGroupName, iItemId);
            if (lhm_Allowed == null)
            {
                return true;
            }
            if (lhm_Allowed.Count == 0)
            {
                return iRelayOpenMode;
            }
            foreach (int aSerial in lhm_Allowed)
            {
                if (aSerial == iSerialNumber)
                {
                    return iRelayOpenMode;
                }
            }
            return false;
        }

        /// <summary>
        /// Sent only when F() holds; the override variants below report without that check.
        /// </summary>
        private void ReportAreaFull(AreaState iCassette)
        {
            if (iCassette.F())
            {
                string aMessage = string.Format(StringTable.CachedString181(), iCassette.b(), iCassette.C());
                log.Debug(aMessage);
                m_DataMgr.A(EventCountFull, 0, 0, iCassette.A(), 0, aMessage);
            }
        }

        private void ReportAreaVacant(AreaState iCassette)
        {
            if (iCassette.F())
            {
                string aMessage = string.Format(StringTable.CachedString182(), iCassette.b(), iCassette.C());
                log.Debug(aMessage);
                m_DataMgr.A(EventCountReleased, 0, 0, iCassette.A(), 0, aMessage);
            }
        }

        private void ReportOverrideAreaVacant(AreaState iCassette)
        {
            string aMessage = string.Format(StringTable.CachedString183(), iCassette.b());
            log.Debug(aMessage);
            m_DataMgr.A(EventCountReleased, 0, 0, iCassette.A(), 0, aMessage);
        }

        private void ReportOverrideAreaFull(AreaState iCassette)
        {
            string aMessage = string.Format(StringTable.CachedString184(), iCassette.b());
            log.Debug(aMessage);
            m_DataMgr.A(EventCountFull, 0, 0, iCassette.A(), 0, aMessage);
        }

        /// <summary>
        /// Only logs, with no count change and no event.
        /// </summary>
        private void ProcessDirectionChangeRequest(RunningEntry iRequest)
        {
            log.DebugFormat(StringTable.CachedString185(), iRequest.GetSize());
        }

        /// <summary>
        /// The count E() moves by one, and iDecrement, which the caller takes from the relay-open
        /// flag, chooses minus. A result below zero is clamped: with E() at 0, decrementing gives
        /// -1 and is then set back to 0.
        /// </summary>
        private void UpdateCassette(EntryBase aAccessAttempt , AreaState Out_aCassette , bool iDecrement)
        {
            Out_aCassette.B(iDecrement ? Out_aCassette.E() - 1 : Out_aCassette.E() + 1);
            if (Out_aCassette.E() < 0)
            {
                Out_aCassette.B(0);
            }

            log.DebugFormat(StringTable.CachedString186() , 
                            aAccessAttempt.GetSize() ,
                            iDecrement ? StringTable.CachedString188() : StringTable.CachedString187() ,
                            Out_aCassette.b(),
                            Out_aCassette.E(),
                            Out_aCassette.C(),
                            aAccessAttempt.ToString());
       
            Net2EventTypes aEventType ;
            // The comparison is on the exact runtime type, so subclasses of these entries fall
            // through to EventAccessGranted.
            if(aAccessAttempt.GetType() == typeof(CancelledEntry))
            {
                aEventType = EventGenericGranted ;
                aAccessAttempt.SetPriority(0); 

            }else if (aAccessAttempt.GetType() == typeof(FailedEntry))
            {
                aEventType = EventCountReleased;
                aAccessAttempt.SetPriority(0); 
            
            }else
            {
                aEventType = EventAccessGranted;
            }

            // When the item id equals DefaultCapacity, the AreaState's A() is reported in its
            // place.
            int aSubaddress = aAccessAttempt.GetItemId() == CompletedEntry.DefaultCapacity ? Out_aCassette.A() : aAccessAttempt.GetItemId();

            m_DataMgr.A(aEventType, aAccessAttempt.GetSize(), aAccessAttempt.GetSlot() , aSubaddress , aAccessAttempt.GetPriority(), string.Format(StringTable.CachedString189() , Out_aCassette.E() , Out_aCassette.C()));
            
            m_DataMgr.C(aAccessAttempt.GetSize());

            if (m_ResetTask != null)
            {
                m_ResetTask.OpenEntries(aAccessAttempt.GetSize());
            }

            m_DataMgr.a(Out_aCassette);

            // Marks an AccessDecision payload as handled only here on the grant path; the denial
            // paths leave it as it is.
            if(aAccessAttempt.GetPayload() is AccessDecision)
            {
                (aAccessAttempt.GetPayload() as AccessDecision).SetHandled(true);
            }
        }

        /// <summary>
        /// Sets every Occupancy area's count to 0 and passes it to m_DataMgr.a. A SyncException for
        /// one area does not stop the rest, but only the last error message is kept, logged and
        /// mailed. The next clearance time is scheduled afterwards in any case.
        /// </summary>
        private void ClearFullCountWhenNecessary()
        {
            if (m_Cfg.ab() && m_PendingFullCountClearanceTime <= DateTime.Now)
            {
                log.Debug(StringTable.CachedString190());

                string LError = null;

                foreach (AreaState aCassette in m_Snapshot.Occupancy)
                {
                    try
                    {
                        aCassette.B(0);

                        m_DataMgr.a(aCassette);
                        
                    }
                    catch (SyncException exc)
                    {
                        LError = exc.Message;
                    }
                }
                if (LError != null)
                {
                    string aError = StringTable.CachedString191() + LError;
                    log.Error(aError) ;
                    Mailer.SendHtmlTo(StringTable.CachedString192(), aError);
                }

                RecalculateFullCountTime();
            }
        }

        /// <summary>
        /// Example: at 14:00 with an alarm time of 02:30, today's 02:30 is already past, so the
        /// clearance moves to 02:30 tomorrow. With an alarm time of 18:00 it stays today. A time
        /// exactly equal to now is not in the past.
        /// </summary>
        private void RecalculateFullCountTime()
        {
            DateTime aNow = DateTime.Now;
            DateTime aAlarmTime = m_Cfg.aC();

            m_PendingFullCountClearanceTime = new DateTime(aNow.Year, aNow.Month, aNow.Day, aAlarmTime.Hour, aAlarmTime.Minute, aAlarmTime.Second);

            if (m_PendingFullCountClearanceTime < aNow)
            {
                m_PendingFullCountClearanceTime = m_PendingFullCountClearanceTime.Add(new TimeSpan(1,0,0,0));
            }
            log.DebugFormat(StringTable.CachedString193() , m_PendingFullCountClearanceTime.ToString());
        }

        //PERIODIC CHECKS
        private void PublishWarnings()
        {
            // A TimeSpan tick is 100 ns, so one minute is 60 * 10,000,000 ticks, and an aa() of 15
            // gives 9,000,000,000 ticks. An aa() of zero or less sets MaxValue, which limits the
            // warnings to one run. Mail goes out only when the alarm list is non-empty.
            DateTime aTime = DateTime.Now;
            if (m_Cfg.aA() && aTime >= m_LastFullCountTime && m_Snapshot.ControllerIds.Count > 0)
            {
                if (m_Cfg.aa() > 0)
                {
                    m_LastFullCountTime = aTime.Add(new TimeSpan((long)m_Cfg.aa() * 60 * 10000000));
                }
                else
                {
                    m_LastFullCountTime = DateTime.MaxValue;
                }
                List <string> lhm_AreasInAlarm = m_DataMgr.c();
                if(lhm_AreasInAlarm.Count > 0 )
                {
                    List<String> lhm_Lines = new List<String>();
                    lhm_Lines.Add(StringTable.CachedString194());
                    lhm_Lines.Add(StringTable.CachedString15());
                    foreach(String lhm_Item    in lhm_AreasInAlarm)    
                    {
                        log.WarnFormat(StringTable.CachedString195() ,  lhm_Item);  
                        lhm_Lines.Add(String.Format(StringTable.CachedString196() , lhm_Item));
                    }
                    Mailer.SendHtmlTo(StringTable.CachedString197(), String.Join(StringTable.CachedString198() , lhm_Lines.ToArray()));
                }
            }
        }
        /// <summary>
        /// Makes up to 15 attempts with a two-second sleep after each failure, including the last,
        /// so it can block the worker for about 30 seconds. Only SyncException is retried, and
        /// other exceptions reach Run's catch.
        /// </summary>
        private bool UpdateCassettes()
        { 
            log.Debug(StringTable.CachedString199());

            string aErrorTrace = StringTable.CachedString33();
            for (int i = 0; i < 15; i++)
            {
                try
                {
                    m_DataMgr.A(m_Snapshot.ControllerIds);
                    log.Debug(StringTable.CachedString200());
                    return true;
                }
                catch (SyncException exc)
                {
                    aErrorTrace = exc.Message;
                }
                Thread.Sleep(2000);
            }
            log.Error(StringTable.CachedString201() + aErrorTrace);

            return false;
        }
        /// <summary>
        /// A null old snapshot, or a different number of door states, counts as changed. Otherwise
        /// the method compares DoorCounts values and, per key, the AreaState's A(), a(), f() and
        /// G(). When these differ, values read from the old state through D() and d() are carried
        /// into the new one, and it keeps scanning so that every difference is logged.
        /// </summary>
        private bool CassetteManagerHasChanged(AccessSnapshot oldCassetteManager, AccessSnapshot newCassettemanager)
        {
            bool hasChanged = false;
            if (newCassettemanager == null)
            {
                throw new ArgumentException(StringTable.CachedString202());
            }
            if (oldCassetteManager == null || oldCassetteManager.DoorStates.Count != newCassettemanager.DoorStates.Count)
            {
                log.Debug(StringTable.CachedString203());
                return true;
            }

            //check reader mappings
            foreach (KeyValuePair<string, int> pair in newCassettemanager.DoorCounts)
            {
                if (oldCassetteManager.DoorCounts.ContainsKey(pair.Key))
                {
                    Int32 aNewDirection = pair.Value;
                    Int32 aOldDirection = oldCassetteManager.DoorCounts[pair.Key];

                    if (aNewDirection != aOldDirection)
                    {
                        log.DebugFormat(StringTable.CachedString204() , aOldDirection , aNewDirection);
                        hasChanged = true;
                    }

                }
                else
                {
                    log.DebugFormat(StringTable.CachedString205() , pair.Key , pair.Value);
                    hasChanged = true;
                }
            }

            foreach (KeyValuePair<string, AreaState> pair in newCassettemanager.DoorStates)
            {
                if (oldCassetteManager.DoorStates.ContainsKey(pair.Key))
                {
                    AreaState aOldCassette = oldCassetteManager.DoorStates[pair.Key];
                    AreaState aNewCassette = pair.Value;

                    if (aNewCassette.A() != aOldCassette.A() ||
                        aNewCassette.a() != aOldCassette.a() ||
                        aNewCassette.f() != aOldCassette.f() ||
                        aNewCassette.G() != aOldCassette.G()
                       )
                    {
                        hasChanged = true;
                        log.Debug(StringTable.CachedString206());
                        aNewCassette.a(aOldCassette.D());
                        aNewCassette.A(aOldCassette.d());
                    }
                }
                else
                {
                    log.DebugFormat(StringTable.CachedString207() , pair.Key , pair.Value.A());
                    hasChanged = true;
                }
            }

            return hasChanged;
        }
        /// <summary>
        /// Runs only when the configured list w() is non-empty. A flag becomes true only when the
        /// reader id is in that list and its direction is used; with an empty list the flags stay
        /// as fetched.
        /// </summary>
        private void Copy (Dictionary<int, DeviceRecord> FilteredDevices)
        {
            List<int> lhm_LiftSerialNumbers = m_Cfg.w();
            if(lhm_LiftSerialNumbers.Count > 0)
            {
                foreach(KeyValuePair<int , DeviceRecord > aDevice in FilteredDevices)
                {
                    aDevice.Value.ToOutsideWorld    = lhm_LiftSerialNumbers.Contains(aDevice.Value.ToReaderId) && aDevice.Value.ToDirectionIsUsed;
                    aDevice.Value.FromOutsideWorld  = lhm_LiftSerialNumbers.Contains(aDevice.Value.FromReaderId) && aDevice.Value.FromDirectionIsUsed;
                }
            }
        }
        /// <summary>
        /// Runs at most once every 29 seconds. A new snapshot replaces m_Snapshot only when it
        /// differs from the current one. UpdateCassettes is called only when the controller id set
        /// changed, and on the first build the flag stays true, which is why Refresh calls
        /// UpdateCassettes next. The throw for zero controllers happens before the next scan time
        /// is set, so the following call retries at once.
        /// </summary>
        private bool FindAvailableDevicesFiltered()
        {
            bool hasChanged = false;
            if (DateTime.Now > m_LastNotifiyTime)
            {
                long BeforeTime = DateTime.Now.Ticks;

                AccessSnapshot aTempCassetteManager = new AccessSnapshot();

                lock(lockObject) 
                {
                    lhm_AvailableDevices = m_DataMgr.B();
                    Copy(lhm_AvailableDevices);
                }
                
                m_DataMgr.A(aTempCassetteManager , lhm_AvailableDevices);
                
                bool lbOverrideAccessGroupAnalysis = true ;
                if (CassetteManagerHasChanged(m_Snapshot, aTempCassetteManager))
                {
                    if(m_Snapshot == null)
                    {
                        log.Debug(StringTable.CachedString208());
                    }else
                    {
                        log.Debug(StringTable.CachedString209());
                        lbOverrideAccessGroupAnalysis = CompareAccessGroups(
                                                m_Snapshot.ControllerIds , 
                                                aTempCassetteManager.ControllerIds);
                    }

                    m_Snapshot = aTempCassetteManager;
                    if(!lbOverrideAccessGroupAnalysis)
                    {   
                        log.Info(StringTable.CachedString210());
                        UpdateCassettes();
                    }

                    hasChanged = true;
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(m_Snapshot.ToString());
                    }

                    long AfterTime = DateTime.Now.Ticks;
                    // Ticks are 100 ns units, so 1000 ticks is 0.1 ms.
                    if (AfterTime - BeforeTime > 1000)
                    {
                        log.WarnFormat(StringTable.CachedString211(), (AfterTime - BeforeTime));
                    }
                }

                if (m_Snapshot.ControllerIds.Count <= 0)
                {
                    throw new Exception(StringTable.CachedString212());
                }
                //scan every 29 seconds from the last scan
                m_LastNotifiyTime = DateTime.Now.Add(new TimeSpan(0, 0, 29));
            }
            return hasChanged;
        }
        

        /// <summary>
        /// Compares by count and membership, ignoring order, so [3,5] and [5,3] are equal.
        /// </summary>
        private bool CompareAccessGroups(List<int> first , List <int> second)
        {
            if (first.Count != second.Count)
            {
                return false;
            }

            foreach (int aItem in first)
            {
                if(!second.Contains(aItem))
                {
                    return false ; 
                }
            }
            return true ; 
        }
        /// <summary>
        /// Relay-open mode never blocks here. Otherwise a count E() at or above C() denies; with a
        /// capacity of 50, a count of 50 is already full. The event type depends on the exact entry
        /// type.
        /// </summary>
        private bool IsDoorSubaddr(EntryBase aAccessAttempt , AreaState aCassette , bool iRelayOpenMode)
        {
            if (!iRelayOpenMode && aCassette.E() >= aCassette.C())
            {
               log.DebugFormat(StringTable.CachedString213() , aCassette.b() , aCassette.C());
                
                String aEventDescription = string.Format(StringTable.CachedString214()  , aCassette.b() , aCassette.C());
               
                Net2EventTypes eventType ;
                if (aAccessAttempt.GetType() == typeof(CancelledEntry))
                {
                    eventType = EventGenericDenied ;
                    aAccessAttempt.SetPriority(0);
                }else if (aAccessAttempt.GetType() == typeof(FailedEntry))
                {
                    eventType = EventKeypadDenied;
                }else
                {
                    eventType = EventCountFull;
                }

                m_DataMgr.A(eventType, aAccessAttempt.GetSize(),aAccessAttempt.GetSlot(), aAccessAttempt.GetItemId(),aAccessAttempt.GetPriority(),  aEventDescription);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Denies when FindCount returned -1 or m_DataMgr.c rejects the slot. The event is
        /// EventCountFull when the priority is 0 and EventAccessDenied otherwise.
        /// </summary>
        private bool IsSlotUnavailable(EntryBase aAccessAttempt , int iDoorSlot)
        {
            if (iDoorSlot == -1 || !m_DataMgr.c(iDoorSlot))
            {
                log.DebugFormat(StringTable.CachedString215());
                m_DataMgr.A(aAccessAttempt.GetPriority() == 0 ? EventCountFull : EventAccessDenied, aAccessAttempt.GetSize(), aAccessAttempt.GetSlot(), aAccessAttempt.GetItemId(), aAccessAttempt.GetPriority(), StringTable.CachedString216());
                return true;
            }
            return false;
        }
        /// <summary>
        /// Requires slot 2 and a count exactly equal to capacity: 50 of 50 matches, and 51 of 50
        /// does not.
        /// </summary>
        private bool IsCarParkCardHolder(EntryBase aAccessAttempt , AreaState aCassette)
        {
            return aAccessAttempt.GetSlot() == 2 && aCassette.E() == aCassette.C();
        }

        /// <summary>
        /// The decision comes from the AreaState's a() called with the priority and m_Cfg.y().
        /// </summary>
        private bool IsCardRejected(EntryBase aAccessAttempt, AreaState aCassette)
        {
            if (aCassette.a(aAccessAttempt.GetPriority(), m_Cfg.y()))
            {
                log.DebugFormat(StringTable.CachedString217());
                m_DataMgr.A(EventAccessDenied, aAccessAttempt.GetSize(), aAccessAttempt.GetSlot(), aAccessAttempt.GetItemId(), aAccessAttempt.GetPriority(), StringTable.CachedString218());
                return true;
            }
            return false;
        }
        private bool CanAccess(int iControllerSerialNumber)
        {
            return m_DataMgr.a(iControllerSerialNumber);
        }
        /// <summary>
        /// A true result from m_DataMgr.b means the badge is rejected.
        /// </summary>
        private bool IsCardValid(int iBadge)
        {
            return !m_DataMgr.b(iBadge);
        }
        /// <summary>
        /// Returns false at once when Y() and X() are both off and z() is not positive. The last
        /// earlier event is searched only among codes 20 and 26, the same values as
        /// EventAccessGranted and EventGenericGranted, and finding none returns false.
        /// </summary>
        private bool TailgatingCheck(EntryBase aAccessAttempt , AreaState aCassette)
        {
            bool tailgating = false;
            bool hasParkingTimedOut = aCassette.A(aAccessAttempt.GetSize(), aAccessAttempt.GetSlot());
            if (!m_Cfg.Y() && m_Cfg.z() <= 0 && !m_Cfg.X())
            {
                return false;
            }
            List<int> lhm_SUSEQs = aCassette.H();

            List<int> lhm_FilterReaderEvents = new List<int>();
            lhm_FilterReaderEvents.Add(20);
            lhm_FilterReaderEvents.Add(26);

            EntryBase aLastEvent = m_DataMgr.A(aAccessAttempt.GetItemId(), lhm_SUSEQs , lhm_FilterReaderEvents);
            if (aLastEvent == null)
            {
                return tailgating;
            }
            bool hasOppositeTimedOut = aCassette.A(aLastEvent.GetSize(), aLastEvent.GetSlot());
            int liTimeOut = m_Cfg.z();

            // Example: with z() at 5 and a last event at 10:00, an attempt at 10:03 falls inside
            // the window because 10:05 is later than 10:03. It is blocked unless the parking side
            // has timed out.
            if (aLastEvent.GetCreatedAt().AddMinutes(liTimeOut) > DateTime.Now)
            {
                if (hasParkingTimedOut)
                {
                    log.DebugFormat(StringTable.CachedString219() , aAccessAttempt.GetItemId());
                }
                else
                {
                    log.DebugFormat(StringTable.CachedString220(),
                                    aAccessAttempt.GetItemId() ,
                                    aLastEvent.GetCreatedAt().ToString(StringTable.CachedString221()));
                    return true;
                }
            }
            String lhm_User = m_DataMgr.B(aAccessAttempt.GetItemId());
            if (!hasParkingTimedOut && !hasOppositeTimedOut && m_Cfg.X())
            {
                tailgating = true;
                log.DebugFormat(StringTable.CachedString222(), lhm_User);
            }
            // Mail is sent when both timeout flags agree, whether both true or both false, and Y()
            // is enabled. This is independent of the tailgating result.
            if (hasParkingTimedOut == hasOppositeTimedOut && m_Cfg.Y())
            {
                string lstrType = hasParkingTimedOut ? StringTable.CachedString224() : StringTable.CachedString223();
                Mailer.SendHtmlTo(StringTable.CachedString225(), StringTable.CachedString226() + lhm_User + StringTable.CachedString227() + lstrType + StringTable.CachedString228());
            }
            return tailgating;
        }
        /// <summary>
        /// Uses the same key format as CacheEntry.FormatKey. It denies only when a record exists
        /// and its E(Priority) is false, and an attempt with no record passes.
        /// </summary>
        private bool MatchingDirectionCheck(EntryBase aAccessAttempt)
        {
            string aKey = CacheEntry.FormatKey(aAccessAttempt.GetSize(), aAccessAttempt.GetSlot())  ;
            if ( m_AccessLevelControls.ContainsKey(aKey))
            {
                CacheEntry aAccessLevelRecord = m_AccessLevelControls[aKey];
                m_DataMgr.A((ControllerRecord)aAccessLevelRecord);
                bool bEnabled = aAccessLevelRecord.E(aAccessLevelRecord.Priority);
                if (bEnabled)
                {
                    log.Debug(StringTable.CachedString229());
                }else
                {
                    log.Debug(StringTable.CachedString230());
                }
                return !bEnabled;
            }
            return false;
        }

        /// <summary>
        /// Runs at most every 9 seconds. For each door state whose A() is in the fetched counts,
        /// Item1 goes to B() and Item2 goes to A(). Example: with C() at 100, E() at 100 and F()
        /// false, the full branch runs; an area shared by two keys is visited twice. Events are
        /// sent only when f() holds.
        /// </summary>
        private void RefreshCounts()
        {
            if (DateTime.Now > m_NextCountRefreshTime)
            {
                string aMessage = StringTable.CachedString15();
                m_NextCountRefreshTime = DateTime.Now.Add(new TimeSpan(0, 0, 9));
                Dictionary<int, Tuple<int, int>> lhm_Counts = m_DataMgr.C();
                foreach (KeyValuePair<string, AreaState> pair in m_Snapshot.DoorStates)
                {
                    AreaState aCassette = pair.Value;
                    if (lhm_Counts.ContainsKey(aCassette.A()))
                    {
                        aCassette.B(lhm_Counts[aCassette.A()].Item1);
                        aCassette.A(lhm_Counts[aCassette.A()].Item2);
                    }
                    else
                    {
                        log.WarnFormat(StringTable.CachedString231(), aCassette.b());
                        continue;
                    }
                    if (aCassette.E() >= aCassette.C() && !aCassette.F())
                    {
                        if (aCassette.f())
                        {
                            aMessage = string.Format(StringTable.CachedString232(), aCassette.b(), aCassette.C());
                            log.Debug(aMessage);
                            m_DataMgr.A(EventCountFull, 0, 0, aCassette.A(), 0, aMessage);
                        }
                        aCassette.A(true);
                    }
                    else if (aCassette.E() < aCassette.C() && aCassette.F())
                    {
                        if (aCassette.f())
                        {
                            aMessage = string.Format(StringTable.CachedString233(), aCassette.b());
                            log.Debug(aMessage);
                            m_DataMgr.A(EventCountReleased, 0, 0, aCassette.A(), 0, aMessage);
                        }
                        aCassette.A(false);
                    }
                }
            }
        }

        /// <summary>
        /// Calls m_DataMgr.A with 3000 only for completed or denied attempts, and only when aB() is
        /// enabled.
        /// </summary>
        private void DirectionChanged(int iDeviceId, bool iResetUsageTimer)
        {
            if (iResetUsageTimer && m_Cfg.aB())
            {
                m_DataMgr.A(iDeviceId, 3000);
            }
        }

        private static readonly ILog log = LogManager.GetLogger(StringTable.CachedString234());

    }
}
