using System.Text;
using System.Xml.Serialization;
using log4net;

namespace Net2Base.DAO
{
    /// <summary>
    ///     Encapsulates the <term>door status</term> value returned from the ACU
    ///     directly, <b>without interpretation</b>.
    /// </summary>
    public class DoorStatus
    {
        #region Public properties

        public bool IsACUAccessible { get; set; }
        public bool HasPaxtonIOBoardProblem { get; set; }
        public bool HasICPConModuleProblem { get; set; }

        /// <summary>
        /// Each flag reads true when its bit is set in the most recent StatusFlags value. It says
        /// nothing about whether that bit was ever reported, so check the matching Known property
        /// first.
        /// </summary>
        public bool IntruderAlarmIsSet => IsFlagSet(DoorStatusFlags.IntruderAlarm);

        public bool PSUIsOk => IsFlagSet(DoorStatusFlags.PSUIsOK);

        public bool TamperStatusGood => IsFlagSet(DoorStatusFlags.TamperStatusGood);

        /// <summary>
        /// This is the plain negation of the contact bit, so it also reads true while nothing is
        /// known (flags 0). Check DoorOpenCloseKnown first.
        /// </summary>
        public bool DoorIsOpen => !IsFlagSet(DoorStatusFlags.DoorContactClosed);

        public bool DoorIsClosed => IsFlagSet(DoorStatusFlags.DoorContactClosed);

        public bool AlarmIsTripped => IsFlagSet(DoorStatusFlags.AlarmTripped);

        public bool DoorRelayIsEnergized => IsFlagSet(DoorStatusFlags.DoorRelayEnergized);

        /// <summary>
        /// Becomes true as soon as any bit has been seen set in any value passed in. Once true, it
        /// never returns to false.
        /// </summary>
        public bool IsStatusKnown => m_doorStatusFlagsSeen != 0;

        public bool IntruderAlarmKnown => IsFlagSeen(DoorStatusFlags.IntruderAlarm);

        public bool PSUKnown => IsFlagSeen(DoorStatusFlags.PSUIsOK);

        public bool TamperStatusKnown => IsFlagSeen(DoorStatusFlags.TamperStatusGood);

        public bool DoorOpenCloseKnown => IsFlagSeen(DoorStatusFlags.DoorContactClosed);

        public bool AlarmKnown => IsFlagSeen(DoorStatusFlags.AlarmTripped);

        public bool DoorRelayEnergizeKnown => IsFlagSeen(DoorStatusFlags.DoorRelayEnergized);

        /// <summary>
        /// Holds only the latest value passed in, not an accumulation. A bit cleared here may still
        /// count as seen in m_doorStatusFlagsSeen.
        /// </summary>
        public int StatusFlags { get; private set; }

        public int Controller => m_controller;

        #endregion

        #region Constructors

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="controller">the controller</param>
        /// <param name="flags">the status flags</param>
        public DoorStatus(int controller, int flags)
        {
            // Initialize the values
            m_controller = controller;
            // The seen mask starts as the initial flags, so a bit that is 0 at construction counts
            // as unknown, not as false.
            StatusFlags = flags;
            m_doorStatusFlagsSeen = flags;
        }

        /// <summary>
        ///     Constructor.  Initial door status values are unknown.
        /// </summary>
        /// <param name="controller">controller for which the status information applies</param>
        public DoorStatus(int controller) : this(controller, 0)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        ///     Set the flags in the <code>DoorStatus</code>.
        /// </summary>
        /// <param name="flags">the flags to be set</param>
        public void SetFlag(int flags)
        {
            // Or in the flags
            m_doorStatusFlagsSeen |= flags;
            // Set the flags
            StatusFlags = flags;
        }

        /// <summary>
        ///     Test to see if the door status is different from another
        /// </summary>
        /// <param name="statusFlags">The integer value representing the door status</param>
        /// <returns>true if the door status is different</returns>
        public bool IsDifferent(int statusFlags)
        {
            // Compares the whole integer, so a difference in any bit, including one with no
            // DoorStatusFlags member, counts as different.
            return StatusFlags != statusFlags;
        }

        /// <summary>
        ///     Create a string visualizing all known information about the
        ///     state of the controller.
        /// </summary>
        /// <returns>a string visualizing the state of the controller</returns>
        public string GetCompleteDebugStatus()
        {
            // For each flag, "unknown" is printed whenever the bit was never seen set. A flag that
            // has only ever been 0 therefore never shows as off.
            var sb = new StringBuilder();
            sb.Append("Complete controller: ").Append(m_controller).Append(": ");
            sb.Append(IntruderAlarmKnown
                ? (IntruderAlarmIsSet ? "Intruder alarm is switched ON. " : "Intruder alarm is switched OFF. ")
                : "Intruder alarm unknown. ");
            sb.Append(PSUKnown ? (PSUIsOk ? "PSU is OK. " : "PSU is NOT OK. ") : "PSU status unknown. ");
            sb.Append(TamperStatusKnown
                ? (TamperStatusGood ? "Tamper OK. " : "Tamper detected. ")
                : "Tamper status unknown. ");
            sb.Append(DoorOpenCloseKnown
                ? (DoorIsClosed ? "Door is closed. " : "Door is opened. ")
                : "Door open/closes status unknown. ");
            sb.Append(AlarmKnown ? (AlarmIsTripped ? "Alarm is tripped. " : "Alarm is off. ") : "Alarm is unknown. ");
            sb.Append(DoorRelayEnergizeKnown
                ? (DoorRelayIsEnergized ? "Door relay energized. " : "Door relay no longer energized. ")
                : "Door relay unknown. ");
            return sb.ToString();
        }

        /// <summary>
        ///     Create a string visualizing those  parts of the door status which has changed.
        /// </summary>
        /// <param name="statusFlags">The changed door status flags</param>
        /// <returns>a string visualizing those  parts of the door status which has changed</returns>
        public string GetChangedDebugStatus(int statusFlags)
        {
            // XOR leaves only the bits that differ. Example: current 0b0101 against incoming
            // 0b0100 gives 0b0001, so only that one flag is reported.
            var changedFlags = StatusFlags ^ statusFlags;
            var sb = new StringBuilder();
            sb.Append("Status change controller: ").Append(m_controller).Append(": ");
            // The wording describes the transition away from the current value. A flag that is set
            // now and differs in the incoming value is reported as being switched off.
            if (IsFlagSet(DoorStatusFlags.IntruderAlarm, changedFlags))
                sb.Append(IntruderAlarmIsSet ? "Intruder alarm is switched off. " : "Intruder alarm is switched ON. ");
            if (IsFlagSet(DoorStatusFlags.PSUIsOK, changedFlags))
                sb.Append(PSUIsOk ? "PSU is NOT OK. " : "PSU is OK. ");
            if (IsFlagSet(DoorStatusFlags.TamperStatusGood, changedFlags))
                sb.Append(TamperStatusGood ? "Tamper detected. " : "Tamper ok. ");
            if (IsFlagSet(DoorStatusFlags.DoorContactClosed, changedFlags))
                sb.Append(DoorIsClosed ? "Door is opened. " : "Door is closed. ");
            if (IsFlagSet(DoorStatusFlags.AlarmTripped, changedFlags))
                sb.Append(AlarmIsTripped ? "Alarm is reset. " : "Alarm is tripped. ");
            if (IsFlagSet(DoorStatusFlags.DoorRelayEnergized, changedFlags))
                sb.Append(DoorRelayIsEnergized ? "Door relay no longer energized. " : "Door relay energized. ");
            return sb.ToString();
        }

        #endregion

        #region Private methods

        /// <summary>
        ///     Test to see if the flag is seen (e.g. There is an old value).
        /// </summary>
        /// <param name="flag">the flag which is looked for</param>
        /// <returns>true if the flag has been seen</returns>
        private bool IsFlagSeen(DoorStatusFlags flag)
        {
            // A bit counts as seen once any value with it set has gone through the constructor or
            // SetFlag.
            return (m_doorStatusFlagsSeen & (int) flag) > 0;
        }

        /// <summary>
        ///     Test to see if the flag is set
        /// </summary>
        /// <param name="flag">the flag which is looked for</param>
        /// <returns>true if the flag is set</returns>
        private bool IsFlagSet(DoorStatusFlags flag)
        {
            return (StatusFlags & (int) flag) > 0;
        }

        /// <summary>
        ///     Test to see if the flag is set
        /// </summary>
        /// <param name="flag">the flag which is looked for</param>
        /// <param name="flags">the flags to look into</param>
        /// <returns>true if the flag is set</returns>
        private bool IsFlagSet(DoorStatusFlags flag, int flags)
        {
            return (flags & (int) flag) > 0;
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Only ever grows through OR, so knowledge of a flag is never lost once gained.
        /// </summary>
        private int m_doorStatusFlagsSeen;

        private int m_controller;

        #endregion
    }
}
