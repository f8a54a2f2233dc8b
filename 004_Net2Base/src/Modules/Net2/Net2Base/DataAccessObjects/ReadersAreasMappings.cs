/*
 * Models one door controller, identified by serial number and door name, with two reader
 * directions: "To" (sub-address 1) and "From" (sub-address 2). Each direction has a reader, an
 * area, a controller type, an action type, and outside-world and entrance flags. SetToArea and
 * SetFromArea classify each direction from its reader type, mode and area id. When either area is
 * OUTSIDE_AREA_ID, they also mark the opposite direction's entrance flag. Because that check runs
 * in both methods, the two calls may come in either order. The entrance and outside-world setters
 * keep the two directions consistent and throw on combinations they reject. The sub-address
 * helpers map 1 and 2 onto the directions and give neutral defaults for other values.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using Net2Base.DAO;

namespace Net2Base.DAO
{
    // ---------------------------------------------------------------------------------
    public class DeviceRecord
    {
        /// <summary>
        /// DetermineControllerType produces these values. Only AreaDoorDevice and NonAreaDoorDevice
        /// count as giving access; NoDevice marks a direction as unused.
        /// </summary>
        public enum ControllerType
        {
            AreaDoorDevice,
            NonAreaDoorDevice,
            ClockInDevice,
            ClockOutDevice,
            NoDevice
        }

        /// <summary>
        /// SetToArea and SetFromArea fill this by casting the raw readerAction integer. Values 0 to
        /// 4 map in declaration order, and any other integer is stored unchecked as an undeclared
        /// enum value.
        /// </summary>
        public enum ReaderActionType
        {
            Relais1OpensForDoorTime,
            Relais2Toggles,
            Relais1Toggles,
            BothRelaisOpensForDoorTime,
            TurnstileMode
        }

        /// <summary>
        /// Only the constructor and GetClone set this. ToString shows it together with DoorName.
        /// </summary>
        public int SerialNumber { get; private set; }
        public string DoorName { get; private set; }

        /// <summary>
        /// Besides marking the outside world, this is the threshold in DetermineControllerType:
        /// area ids below it become NonAreaDoorDevice, and ids from it upward become
        /// AreaDoorDevice.
        /// </summary>
        public const int OUTSIDE_AREA_ID = 1000000;

        /// <summary>
        /// These are compared against the value SetToArea and SetFromArea pass as defaulModeId, not
        /// against readerTypeId.
        /// </summary>
        private const int CLOCK_IN_READER = 10;
        private const int CLOCK_OUT_READER = 11;

        // direction to
        public ControllerType ToAreaControllerType { get; set; }
        /// <summary>
        /// The setters are private, so the To reader fields change only through SetToArea and
        /// GetClone.
        /// </summary>
        public int ToReaderId { get; private set; }
        public int ToAreaId { get; set; }
        public string ToAreaName { get; set; }
        public string ToReaderName { get; private set; }
        public ReaderActionType ToReaderActionType { get; private set; }
        /// <summary>
        /// These flags are protected so GetClone can copy them onto a new T. SetToArea and
        /// SetFromArea change them, as do the outside-world and entrance setters and the
        /// cross-direction rules in the opposite direction's methods.
        /// </summary>
        protected bool m_toOutsideWorld = false;
        protected bool m_toIsEntrance = false;

        /// <summary>
        /// Only the constructor and GetClone assign this.
        /// </summary>
        public bool IsNet2NanoDevice { get; private set; }

        public bool ToDirectionIsUsed
        {
            get
            {
                return ToAreaControllerType != ControllerType.NoDevice;
            }
        }

        /// <summary>
        /// Clock-in and clock-out readers count as used (ToDirectionIsUsed) but not as giving
        /// access.
        /// </summary>
        public bool ToDirectionGivesAccess
        {
            get
            {
                return ToAreaControllerType == ControllerType.AreaDoorDevice || 
                       ToAreaControllerType == ControllerType.NonAreaDoorDevice;
            }
        }

        /// <summary>
        /// Assigning true goes through SetToIsEntrance, which can throw or silently leave the flag
        /// unchanged.
        /// </summary>
        public bool ToDirectionIsEntrance
        {
            get
            {
                return m_toIsEntrance;
            }
            set
            {
                SetToDirectionIsEntrance(value);
            }
        }

        /// <summary>
        /// This is true only when both directions are door devices, for example an area door on one
        /// side and a non-area door on the other.
        /// </summary>
        public bool HasTwoAccessReaders
        { 
            get 
            {
                return ToDirectionGivesAccess && FromDirectionGivesAccess;
            }
        }

        public bool ToOutsideWorld
        {
            get
            {
                return m_toOutsideWorld;
            }
            set
            {
                // Setting true goes through the sub-address 1 rule. That rule throws unless the To
                // controller is a NonAreaDoorDevice or the flag is already set, and it also marks
                // an access-giving From reader as the entrance. Setting false clears only this
                // flag and leaves that entrance mark in place.
                if (value == true)
                    SetAccessToOutsideWorldBasedOnSubAddress(1);
                else
                    m_toOutsideWorld = false;
            }
        }
        
        public int ToDirectionFlag { get; set; }


        // direction from
        public ControllerType FromAreaControllerType { get; set; }
        /// <summary>
        /// These mirror the To fields for sub-address 2. The private setters mean only SetFromArea
        /// and GetClone change them.
        /// </summary>
        public int FromReaderId { get; private set; }
        public int FromAreaId { get; set; }
        public string FromAreaName { get; set; }
        public string FromReaderName { get; private set; }
        public ReaderActionType FromReaderActionType { get; private set; }
        protected bool m_fromOutsideWorld = false;
        protected bool m_fromIsEntrance = false;

        public bool FromDirectionIsUsed
        {
            get
            {
                return FromAreaControllerType != ControllerType.NoDevice;
            }
        }

        public bool FromDirectionIsEntrance
        {
            get
            {
                return m_fromIsEntrance;
            }
            set
            {
                SetFromDirectionIsEntrance(value);
            }
        }

        public bool FromDirectionGivesAccess
        {
            get
            {
                return FromAreaControllerType == ControllerType.AreaDoorDevice || 
                       FromAreaControllerType == ControllerType.NonAreaDoorDevice;
            }
        }

        public bool FromOutsideWorld 
        {
            get
            {
                return m_fromOutsideWorld;
            }
            set
            {
                // Same rule as ToOutsideWorld, routed through sub-address 2.
                if (value == true)
                    SetAccessToOutsideWorldBasedOnSubAddress(2);
                else
                    m_fromOutsideWorld = false;
            }
        }

        public int FromDirectionFlag { get; set; }


        // helpers
        public ControllerType GetAreaControllerTypeBasedOnSubAddress(int subAddress)
        {
            // Sub-address 1 selects the To direction and 2 the From direction. Any other value
            // falls through to a neutral default; each helper below uses the same scheme.
            if (subAddress == 1) // to area
			{
                return ToAreaControllerType;
			}
            else if (subAddress == 2) // from area
			{
                return FromAreaControllerType;
			}
            return ControllerType.NoDevice;
        }

        public int GetReaderIdBasedOnSubAddress(int subAddress)
        {
            if (subAddress == 1) // to area
            {
                return ToReaderId;
            }
            else if (subAddress == 2) // from area
            {
                return FromReaderId;
            }
            // -1 signals a sub-address other than 1 or 2.
            return -1;
        }

        public string GetReaderNameBasedOnSubAddress(int subAddress)
        {
            if (subAddress == 1) // to area
            {
                return ToReaderName;
            }
            else if (subAddress == 2) // from area
            {
                return FromReaderName;
            }
            return null;
        }

        public bool DirectionIsUsedBasedOnSubAddress(int subAddress)
        {
            if (subAddress == 1) // to area
            {
                return ToDirectionIsUsed;
            }
            else if (subAddress == 2) // from area
            {
                return FromDirectionIsUsed;
            }
            return false;
        }

        public bool GetAccessToOutsideWorldBasedOnSubAddress(int subAddress)
        {
            if (subAddress == 1) // to area
            {
                // The flag alone is not enough: a direction whose controller type is NoDevice
                // reports false even if the flag was set earlier.
                return m_toOutsideWorld && ToDirectionIsUsed;
            }
            else if (subAddress == 2) // from area
            {
                return m_fromOutsideWorld && FromDirectionIsUsed;
            }
            return false;
        }

        // returns null if no area is associated with this direction (controller address)
        public string GetAreaNameBasedOnSubAddress(int subAddress)
        {
            if (subAddress == 1) // to area
            {
                // Only an area door that does not lead outside has a named area. A
                // NonAreaDoorDevice, a clock reader, or an AreaDoorDevice flagged as outside world
                // all give null.
                if (ToAreaControllerType == ControllerType.AreaDoorDevice && m_toOutsideWorld == false)
                {
                    return ToAreaName;
                }
            }
            else if (subAddress == 2) // from area
            {
                if (FromAreaControllerType == ControllerType.AreaDoorDevice && m_fromOutsideWorld == false)
                {
                    return FromAreaName;
                }
            }
            return null;
        }

        public T GetClone<T>() where T : DeviceRecord, new()
        {
            // The new() constraint lets this build any derived T. Only members declared in
            // DeviceRecord are assigned, so fields a derived T adds keep whatever its
            // parameterless constructor gives. The private setters and protected fields are
            // reachable because the assignments run inside DeviceRecord.
            T clone = new T();

            clone.DoorName = DoorName;
            clone.SerialNumber = SerialNumber;

            // direction to
            clone.ToAreaId = ToAreaId;
            clone.ToAreaName = ToAreaName;
            clone.m_toOutsideWorld = m_toOutsideWorld;
            clone.m_toIsEntrance = m_toIsEntrance;
            clone.ToReaderId = ToReaderId;
            clone.ToReaderName = ToReaderName;
            clone.ToAreaControllerType = ToAreaControllerType;
            clone.ToReaderActionType = ToReaderActionType;
            clone.ToDirectionFlag = ToDirectionFlag;

            // direction from
            clone.FromAreaId = FromAreaId;
            clone.FromAreaName = FromAreaName;
            clone.m_fromOutsideWorld = m_fromOutsideWorld;
            clone.m_fromIsEntrance = m_fromIsEntrance;
            clone.FromReaderId = FromReaderId;
            clone.FromReaderName = FromReaderName;
            clone.FromAreaControllerType = FromAreaControllerType;
            clone.FromReaderActionType = FromReaderActionType;
            clone.FromDirectionFlag = FromDirectionFlag;


            clone.IsNet2NanoDevice = IsNet2NanoDevice;

            return clone;
        }

        // create directionless record
        public DeviceRecord()
        {
            // These defaults leave both directions unused, with area ids 0 and SerialNumber 0,
            // until SetToArea or SetFromArea runs.
            DoorName = "<not set>";
            ToAreaId = 0;
            FromAreaId = 0;
            ToAreaControllerType = ControllerType.NoDevice;
            FromAreaControllerType = ControllerType.NoDevice;
            ToReaderActionType = ReaderActionType.Relais1OpensForDoorTime;
            FromReaderActionType = ReaderActionType.Relais1OpensForDoorTime;
            IsNet2NanoDevice = false;
        }

        public DeviceRecord(int serialNumber, string doorName, bool isNet2NanoDevice = false) : this()
        {
            // this() runs first, so the defaults are in place before these three values overwrite
            // them.
            SerialNumber = serialNumber;
            DoorName = doorName;
            IsNet2NanoDevice = isNet2NanoDevice;
        }

        // assign settings
        public void SetToArea(int toReaderId, int toAreaId, int readerTypeId, int defaulModeId, int readerAction, string toReaderName, string toAreaName)
        {
            // The caller passes defaulModeId into DetermineControllerType's readerType parameter.
            // So the mode is what gets compared with 10 and 11, while readerTypeId only separates
            // NoDevice from a real device.
            ToAreaId = toAreaId;
            ToAreaName = toAreaName;
            ToReaderId = toReaderId;
            ToReaderName = toReaderName;
            // Example: toAreaId 1000000, readerTypeId 3 and mode 1 give m_toOutsideWorld true and
            // AreaDoorDevice. With readerTypeId 0 the result is false and NoDevice.
            m_toOutsideWorld = (toAreaId == OUTSIDE_AREA_ID) && (readerTypeId > 0);
            ToAreaControllerType = DetermineControllerType(toAreaId, defaulModeId, readerTypeId);
            ToReaderActionType = (ReaderActionType)readerAction;

            // if entering outside world, then direction from must be entrance
            if (toAreaId == OUTSIDE_AREA_ID)
            {
                // Both cross-direction checks are needed because either setter may run first. If
                // To is set first, the From side is still NoDevice here and nothing happens;
                // SetFromArea's second check then marks From as the entrance once it gives access.
                if (FromDirectionGivesAccess)
                    m_fromIsEntrance = true;
            }
            // special case for from area outside world
            if (FromAreaId == OUTSIDE_AREA_ID)
            {
                // When From is already on the outside world, an access-giving To reader becomes
                // the entrance. These writes go straight to the fields and bypass the throwing
                // entrance setters.
                if (ToDirectionGivesAccess)
                    m_toIsEntrance = true;
            }
        }
        public void SetFromArea(int fromReaderId, int fromAreaId, int readerTypeId, int defaulModeId, int readerAction, string fromReaderName, string fromAreaName)
        {
            FromAreaId = fromAreaId;
            FromAreaName = fromAreaName;
            FromReaderId = fromReaderId;
            FromReaderName = fromReaderName;
            // This mirrors SetToArea with the directions swapped, including passing the mode as
            // DetermineControllerType's readerType.
            m_fromOutsideWorld = (fromAreaId == OUTSIDE_AREA_ID) && (readerTypeId > 0);
            FromAreaControllerType = DetermineControllerType(fromAreaId, defaulModeId, readerTypeId);
            FromReaderActionType = (ReaderActionType)readerAction;

            // if entering outside world, then direction to must be entrance
            if (fromAreaId == OUTSIDE_AREA_ID)
            {
                if (ToDirectionGivesAccess)
                    m_toIsEntrance = true;
            }
            // special case for to area outside world
            if (ToAreaId == OUTSIDE_AREA_ID)
            {
                if (FromDirectionGivesAccess)
                    m_fromIsEntrance = true;
            }
        }

        // sets value to either TO or FROM direction based on sub address
        public void SetAccessToOutsideWorldBasedOnSubAddress(int subAddress)
        {
            // to direction
            if (subAddress == 1)
            {
                // Only a NonAreaDoorDevice may be newly assigned to the outside world. An
                // already-set flag passes, so setting true again on an AreaDoorDevice that
                // SetToArea placed on OUTSIDE_AREA_ID does not throw. Clock readers and NoDevice
                // throw.
                if (ToAreaControllerType != ControllerType.NonAreaDoorDevice && m_toOutsideWorld == false)
                    throw new System.Exception("Cant assign 'outside world' to 'TO' device: " + ToString() + ".");
                m_toOutsideWorld = true;
                
                // Once To leads outside, an access-giving From reader is the way in. It is flagged
                // as the entrance directly, without the SetFromIsEntrance checks.
                if (FromDirectionGivesAccess)
                    m_fromIsEntrance = true;
            }
            // from direction
            else
            {
                // Any sub-address other than 1, including 0 or 3, lands in this From branch.
                if (FromAreaControllerType != ControllerType.NonAreaDoorDevice && m_fromOutsideWorld == false)
                    throw new System.Exception("Cant assign 'outside world' to 'FROM' device: " + ToString() + ".");
                m_fromOutsideWorld = true;

                if (ToDirectionGivesAccess)
                    m_toIsEntrance = true;
            }
        }


        // direction to
        private void SetToDirectionIsEntrance(bool isEntrance)
        {
            // SetToIsEntrance runs first and may throw. Only if it returns is a NonAreaDoorDevice
            // on the From side tied to the outside world. Setting false changes nothing on the
            // From side.
            if (isEntrance)
            {
                SetToIsEntrance(isEntrance);

                // special case, 'From' device assigned to outside world
                if (FromAreaControllerType == ControllerType.NonAreaDoorDevice)
                    m_fromOutsideWorld = true;
            }
            else
                SetToIsEntrance(isEntrance);
        }

        // direction from
        private void SetFromDirectionIsEntrance(bool isEntrance)
        {
            // Mirror of SetToDirectionIsEntrance. A throw from SetFromIsEntrance leaves the To
            // side untouched.
            if (isEntrance)
            {
                SetFromIsEntrance(isEntrance);

                // special case, 'To' device assigned to outside world
                if (ToAreaControllerType == ControllerType.NonAreaDoorDevice)
                    m_toOutsideWorld = true;
            }
            else
                SetFromIsEntrance(isEntrance);
        }

        private void SetFromIsEntrance(bool isEntrance)
        {
            if (isEntrance)
            {
                // An entrance cannot also be the outside-world side. FromOutsideWorld reads the
                // flag directly, whatever the controller type.
                if (FromOutsideWorld)
                    throw new System.Exception("Can't assign 'fromIsEntrance' to device: " + ToString() +
                        " because it is already connected to the 'Outside World'.");

                // Non Area devices are always entrance - always assigned to Outside World.
                if (FromAreaControllerType == ControllerType.NonAreaDoorDevice)
                {
                    m_fromIsEntrance = true;
                }
                else if (FromAreaControllerType == ControllerType.AreaDoorDevice)
                {
                    // An area door becomes the entrance only when the To side is not an
                    // inward-facing area door. Acceptable To sides are unused, a clock reader, a
                    // non-area door, or an area door leading outside. Otherwise the request is
                    // ignored without an error and m_fromIsEntrance keeps its old value.
                    if (ToAreaControllerType == ControllerType.NoDevice ||
                        ToAreaControllerType == ControllerType.ClockInDevice ||
                        ToAreaControllerType == ControllerType.ClockOutDevice ||
                        ToAreaControllerType == ControllerType.NonAreaDoorDevice ||
                        (ToAreaControllerType == ControllerType.AreaDoorDevice && ToOutsideWorld))
                    {
                        m_fromIsEntrance = true;
                    }
                }
                else
                    throw new System.Exception("Can't assign 'from entrance' to device: " + ToString() +
                        " because it is not a valid controller type.");
            }
            else
            {
                // Clearing is unconditional and never throws, even for NoDevice or clock readers.
                m_fromIsEntrance = false;
            }
        }

        private void SetToIsEntrance(bool isEntrance)
        {
            if (isEntrance)
            {
                // Same rules as SetFromIsEntrance with the directions swapped; it rejects To when
                // it already leads outside.
                if (ToOutsideWorld)
                    throw new System.Exception("Can't assign 'toIsEntrance' to device: " + ToString() +
                        " because it is already giving access to the 'Outside World'.");

                // Non Area devices are always entrance - always assigned to Outside World.
                if (ToAreaControllerType == ControllerType.NonAreaDoorDevice)
                {
                    m_toIsEntrance = true;
                }
                else if (ToAreaControllerType == ControllerType.AreaDoorDevice)
                {
                    // If the From side is an inward-facing area door, the call returns silently
                    // and m_toIsEntrance keeps its value.
                    if (FromAreaControllerType == ControllerType.NoDevice ||
                        FromAreaControllerType == ControllerType.ClockInDevice ||
                        FromAreaControllerType == ControllerType.ClockOutDevice ||
                        FromAreaControllerType == ControllerType.NonAreaDoorDevice ||
                        (FromAreaControllerType == ControllerType.AreaDoorDevice && FromOutsideWorld))
                    {
                        m_toIsEntrance = true;
                    }
                }
                else
                    throw new System.Exception("Can't assign 'to entrance' to device: " + ToString() +
                        " because it is not a valid controller type.");
            }
            else
            {
                m_toIsEntrance = false;
            }
        }

        /// <summary>
        /// Checks run in this order: a zero readerTypeId or readerType means no device; readerType
        /// 10 or 11 gives a clock reader regardless of area; then the area id decides between
        /// non-area and area door. Example: area 5, readerType 11 gives ClockOutDevice; area 5,
        /// readerType 1 gives NonAreaDoorDevice; area 1000000, readerType 1 gives AreaDoorDevice.
        /// </summary>
        private ControllerType DetermineControllerType(int areaId, int readerType, int readerTypeId)
        {
            if (readerTypeId == 0 || readerType == 0)
                return ControllerType.NoDevice;

            if (readerType == CLOCK_IN_READER)
                return ControllerType.ClockInDevice;

            if (readerType == CLOCK_OUT_READER)
                return ControllerType.ClockOutDevice;

            if (areaId < OUTSIDE_AREA_ID)
                return ControllerType.NonAreaDoorDevice;

            if (areaId >= OUTSIDE_AREA_ID)
                return ControllerType.AreaDoorDevice;

            return ControllerType.NoDevice;
        }

        public override string ToString()
        {
            // Every exception message thrown by the setters in this class includes this text, so
            // the serial number and door name identify the record.
            return string.Format("[{0}, {1}]", SerialNumber, DoorName);
        }
    }

	/// <summary>
	/// Plain holder of four string token fields. Even the expiry values stay strings, and nothing
	/// here parses them.
	/// </summary>
	public class AzureTokenObject
	{
		public string token_type { set; get; }
		public string expires_in { set; get; }
		public string ext_expires_in { set; get; }
		public string access_token { set; get; }
	}
}
