/*
 * Holds the lookup tables that the sync worker builds and queries when it decides on an access
 * attempt. ControllerDeviceSet gathers ControllerDevice records by serial number.
 * AccessSnapshot.Register fills several linked tables for each used direction of a controller,
 * keyed by a string built from controller serial, subaddress and area id. FindState and FindCount
 * later rebuild that same key through BuildKey, so both sides depend on one format. DoorSlotSet
 * keeps a fixed array of four DoorSlot values, and CacheEntry and AccessEventKey produce formatted
 * string keys.
 */
using System;
using System.Collections.Generic;
using a;
using Net2Base.DAO;
using Strings;

namespace App.Grid
{
    /// <summary>
    /// Groups devices under one controller id, with the dictionary keyed by each device's
    /// SerialNumber.
    /// </summary>
    public class ControllerDeviceSet
    {
        private Dictionary<int, ControllerDevice> m_Controllers;
        private int m_ControllerId;

        public Dictionary<int, ControllerDevice> Devices
        {
            get { return m_Controllers; }
        }

        public int ControllerId
        {
            get { return m_ControllerId; }
        }

        public ControllerDeviceSet(int iControllerId)
        {
            m_ControllerId = iControllerId;
            m_Controllers = new Dictionary<int, ControllerDevice>();
        }

        /// <summary>
        /// The first device added for a serial number wins. A later device with the same serial is
        /// ignored, so Dictionary.Add never throws for a duplicate key here.
        /// </summary>
        public void AddDevice(ControllerDevice iController)
        {
            if (m_Controllers.ContainsKey(iController.SerialNumber))
            {
                return;
            }
            m_Controllers.Add(iController.SerialNumber , iController);
        }
    }

    /// <summary>
    /// Adds two slot numbers to a DeviceRecord; SlotFor picks one of them by subaddress.
    /// </summary>
    public class ControllerDevice : DeviceRecord
    {
        private int m_ReaderSlot;
        private int m_AreaSlot;
        
        public int ReaderSlot
        {
            get { return m_ReaderSlot; }
            set { m_ReaderSlot = value; }
        }

        public int AreaSlot
        {
            get { return m_AreaSlot; }
            set { m_AreaSlot = value; }
        }

        public ControllerDevice(int serialNumber, string description) : base(serialNumber, description)
        {

        }

        public ControllerDevice()
        {
        }

        /// <summary>
        /// Only subaddress 1 selects ReaderSlot, and every other value, 2 included, falls through
        /// to AreaSlot. For example, with ReaderSlot 3 and AreaSlot 7, SlotFor(1) gives 3 and
        /// SlotFor(2) gives 7.
        /// </summary>
        public int SlotFor( int iSubAddress)
        {
            if (iSubAddress == 1) {
                return ReaderSlot;
            }
            return AreaSlot ;
        }

        /// <summary>
        /// Builds the typed device through the record's GetClone&lt;ControllerDevice&gt;.
        /// </summary>
        public static ControllerDevice FromRecord(DeviceRecord iDevice)
        {
            return iDevice.GetClone<ControllerDevice>();
        }
    }

    public class CacheEntry : ControllerRecord
    {
        private int m_Address;
        private short m_Kind;
        private int m_Priority;

        /// <summary>
        /// Builds the key for the access-level dictionary. SyncWorker.MatchingDirectionCheck looks
        /// entries up with a key built here from device serial and slot, so whatever fills that
        /// dictionary has to use this same format.
        /// </summary>
        public static string FormatKey(int iBadge , int iSubaddr)
        {
            return string.Format(StringTable.CachedString235(),iBadge , iSubaddr);
        }

        public int Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }

        public short Kind
        {
            get { return m_Kind; }
            set { m_Kind = value; }
        }

        public int Priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }
    }

    public class DoorSlot
    {
        private int m_Position;
        private short m_Mode;
        private int m_Limit;

        public int Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public short Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        public int Limit
        {
            get { return m_Limit; }
            set { m_Limit = value; }
        }
    }

    /// <summary>
    /// The constructor allocates all four slots, so the getters never meet a null element.
    /// </summary>
    public class DoorSlotSet : ControllerRecord
    {
        private const int SlotCount = 4;
        private DoorSlot[] m_Slots = new DoorSlot[SlotCount];
       
        public DoorSlotSet()
        {
            for (int i = 0; i < m_Slots.Length; i++)
            {
                m_Slots[i] = new DoorSlot();
            }
        }

        /// <summary>
        /// Indices outside 0..3 are ignored without error. iMode is narrowed to short by the cast,
        /// so values outside the short range wrap.
        /// </summary>
        public void SetSlot(int iIndex, int iLimit, int iMode, int iPosition)
        {
            if (iIndex < m_Slots.Length && iIndex >= 0)
            {
                m_Slots[iIndex].Limit = iLimit;
                m_Slots[iIndex].Mode = (short)iMode;
                m_Slots[iIndex].Position = iPosition;
            }
        }

        /// <summary>
        /// Runs base.A on the source first, then copies each of the four slots through SetSlot.
        /// </summary>
        public void CopyFrom(DoorSlotSet iSource)
        {
            base.A(iSource);
            for(int i = 0 ; i < SlotCount ; i++ )
            {
                SetSlot(i , iSource.GetLimit(i)  , iSource.GetMode(i)  , iSource.GetPosition(i));
            }
        }

        /// <summary>
        /// An index of SlotCount or more returns -1 instead of throwing; GetLimit and GetMode
        /// behave the same way.
        /// </summary>
        public int GetPosition(int iIndex)
        {
            if (iIndex < m_Slots.Length)
            {
                return m_Slots[iIndex].Position;
            }
            return -1;
        }

        public int GetLimit(int iIndex)
        {
            if (iIndex < m_Slots.Length)
            {
                return m_Slots[iIndex].Limit;
            }
            return -1;
        }

        public short GetMode(int iIndex)
        {
            if (iIndex < m_Slots.Length)
            {
                return m_Slots[iIndex].Mode;
            }
            return -1;
        }

    }

    /// <summary>
    /// Immutable after construction. ToString formats the four values in the order controller,
    /// door, reader, direction.
    /// </summary>
    public class AccessEventKey
    {
        private int m_Controller;
        private int m_Door;
        private int m_Reader;
        private int m_Direction;

        public int Controller
        {
            get { return m_Controller; }
        }

        public int Door
        {
            get { return m_Door; }
        }

        public int Reader
        {
            get { return m_Reader; }
        }

        public int Direction
        {
            get { return m_Direction; }
        }

        public AccessEventKey(int iController, int iDoor, int iReader, int iDirection)
        {
            m_Controller = iController;
            m_Door = iDoor;
            m_Reader = iReader;
            m_Direction = iDirection;
        }

        public override string ToString()
        {
            return string.Format(StringTable.CachedString236(), new object[] { m_Controller, m_Door, m_Reader, m_Direction });
        }
    }

    /// <summary>
    /// Register builds linked tables from each controller and area pair. DoorStates and DoorCounts
    /// share keys, Occupancy lists each distinct AreaState once, and m_VirtualDevices maps the
    /// value of c() to the value of B().
    /// </summary>
    public class AccessSnapshot
    {
        private Dictionary<string, AreaState> m_DoorStates;
        private Dictionary<string, int> m_DoorCounts;
        private List<AreaState> m_Occupancy;
        private Dictionary<int, int> m_VirtualDevices;
        /// <summary>
        /// Created at declaration rather than in the constructor, and Reset leaves this list as it
        /// is.
        /// </summary>
        private List<int> m_ControllerIds = new List<int>();

        public List<int> ControllerIds
        {
            get { return m_ControllerIds; }
        }

        public List<AreaState> Occupancy
        {
            get { return m_Occupancy; }
        }

        public Dictionary<string, AreaState> DoorStates
        {
            get { return m_DoorStates; }
        }

        public Dictionary<string, int> DoorCounts
        {
            get { return m_DoorCounts; }
        }

        public AccessSnapshot()
        {
            m_DoorStates = new Dictionary<string, AreaState>();
            m_DoorCounts = new Dictionary<string, int>();
            m_Occupancy = new List<AreaState>();
            m_VirtualDevices = new Dictionary<int, int>();
        }
        public void Reset()
        {
            m_DoorStates.Clear();
            m_DoorCounts.Clear();
            m_Occupancy.Clear();
            m_VirtualDevices.Clear();
        }

        /// <summary>
        /// Returns null when no AreaState was registered for that serial, subaddress and area;
        /// ProcessAccessAttempt treats null as a denial.
        /// </summary>
        public AreaState FindState(int iLiftSerialNumber  , int iSubaddress , int iAreaId)
        {
           string cassetteKey =  BuildKey(iLiftSerialNumber, iSubaddress , iAreaId);
            if (!m_DoorStates.ContainsKey(cassetteKey))
            {
                return null;
            }
            return m_DoorStates[cassetteKey];
        }
        /// <summary>
        /// Returns -1 when that serial was never registered, which includes areas whose c() was
        /// negative. ProcessAccessAttempt rejects a -1 area id.
        /// </summary>
        public int FindLimit(int iLiftSerialNumber, int iVirtualDeviceSerialNumber)
        {
            if(!m_VirtualDevices.ContainsKey(iVirtualDeviceSerialNumber))
            {
                return -1 ; 
            }
            return m_VirtualDevices[iVirtualDeviceSerialNumber];

        }
        /// <summary>
        /// Returns -1 when the key is absent; SyncWorker.IsSlotUnavailable treats -1 as
        /// unavailable.
        /// </summary>
        public int FindCount(int iLiftSerialNumber, int iSubaddress , int iAreaId)
        {
            string cassetteKey = BuildKey(iLiftSerialNumber, iSubaddress , iAreaId);
            if (!m_DoorCounts.ContainsKey(cassetteKey))
            {
                return -1;
            }
            return m_DoorCounts[cassetteKey];
        }
        /// <summary>
        /// Example: a controller with serial 1001, both directions used, and an area whose B() is 5
        /// yields keys for (1001,1,5) and (1001,2,5). The counts stored for them are SlotFor(1),
        /// which is ReaderSlot, and SlotFor(2), which is AreaSlot. The method returns false at the
        /// first key that already exists in DoorStates.
        /// </summary>
        public bool Register(ControllerDevice iController, AreaState iCassette)
        {
            // Negative c() values are skipped, and only the first AreaState seen for a given c()
            // is kept.
            if (iCassette.c() >= 0 && !m_VirtualDevices.ContainsKey(iCassette.c()))
            {
                m_VirtualDevices.Add(iCassette.c() , iCassette.B());
            }

            for (int i = 1; i <= 2; i++)
            {
                if (iController.DirectionIsUsedBasedOnSubAddress(i))
                {

                    string aCassetteKey = BuildKey(iController.SerialNumber, i, iCassette.B());
                    //Duplicate Reader and Direction
                    if (m_DoorStates.ContainsKey(aCassetteKey))
                    {
                        return false;
                    }
                    m_DoorStates.Add(aCassetteKey, iCassette);

                    if (!m_ControllerIds.Contains(iController.SerialNumber))
                    {
                        m_ControllerIds.Add(iController.SerialNumber);
                    }

                    if (!m_DoorCounts.ContainsKey(aCassetteKey))
                    {
                        m_DoorCounts.Add(aCassetteKey, iController.SlotFor(i));
                    }
                    // Contains keeps one entry per AreaState even when several controllers share
                    // it; ClearFullCountWhenNecessary iterates this list.
                    if (!m_Occupancy.Contains(iCassette))
                    {
                        m_Occupancy.Add(iCassette);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// FindState, FindCount and Register all key through this method, so changing the format
        /// affects every lookup together.
        /// </summary>
        private string BuildKey(int iLiftSerialNumber, int iSubaddress, int iAreaId)
        {
            return string.Format(StringTable.CachedString237(),iLiftSerialNumber , iSubaddress , iAreaId);
        }

        /// <summary>
        /// Produces three sections, door states, controller ids and door counts. Each section has a
        /// header line followed by its entries, or by one shared placeholder line when it is empty,
        /// and all lines are joined with one separator.
        /// </summary>
        public override string ToString()
        {
            List<String> lhm_Info = new List<string>();

            lhm_Info.Add (StringTable.CachedString238());
            lhm_Info.Add(StringTable.CachedString239());
            if (m_DoorStates.Count > 0)
            {
                foreach (KeyValuePair<string, AreaState> item in m_DoorStates)
                {
                lhm_Info.Add (string.Format(StringTable.CachedString240() , item.Key , item.Value));
                }
            }
            else
            {
                lhm_Info.Add (StringTable.CachedString241());
            }
            lhm_Info.Add( StringTable.CachedString242());
            if (m_ControllerIds.Count > 0)
            {
                foreach (int item in m_ControllerIds)
                {
                    lhm_Info.Add(string.Format(StringTable.CachedString243() , item));
                }
            }
            else
            {
                lhm_Info.Add (StringTable.CachedString241());
            }
            lhm_Info.Add (StringTable.CachedString244());
            if (m_DoorCounts.Count > 0)
            {
                foreach (KeyValuePair<string, int> item in m_DoorCounts)
                {
                    lhm_Info.Add(string.Format(StringTable.CachedString245() , item.Key , item.Value));
                }
            }
            else
            {
                lhm_Info.Add(StringTable.CachedString241());
            }
            return String.Join(StringTable.CachedString198() , lhm_Info);
        }
    }
}
