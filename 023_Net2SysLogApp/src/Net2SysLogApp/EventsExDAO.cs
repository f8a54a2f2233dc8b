namespace Net2SysLog.DAOs
{
    using System;
    using System.Globalization;
    using Types = Net2Base.Net2Proxy.EventViewEnums.Net2EventTypes;

    // One row of the Net2 events view (the columns of QueryGetEvents) as text, and its syslog severity by event type.
    public class EventsExDAO
    {
        public static string[] FieldNames = { "EventID", "EventTime", "UserID", "FirstName", "MiddleName", "Surname", "SerialNumber", "SubAddress", "PeripheralName", "EventTypeID", "EventTypeDescription", "EventSubTypeID", "EventSubTypeDescription", "EventDetails", "CardNumber", "DeviceDeleted" };

        private static readonly Types[] Alerts = { Types.Tamper, Types.DoorForced, Types.ReaderTamper, Types.DuressCode, Types.KeypadHacker, Types.FireAlarmInput, Types.IntruderAlarm, Types.LockdownInitiatedByUser };
        private static readonly Types[] Criticals = { Types.MainsFailed, Types.AcuNotResponding, Types.IoBoardNotResponding, Types.EventTableCorrupted, Types.BatteryCriticallyLow, Types.QueuedEventsLost };
        private static readonly Types[] Errors = { Types.RealTimeClockError, Types.ChecksumFailure, Types.InputShort, Types.InputCut, Types.InputVoltageSubstitution, Types.IoBoardFirmwareUpdateFailed, Types.CouldNotConnectToIoBoard, Types.CouldNotConfigureIoBoard, Types.BackupFailed, Types.ArchiveFailed, Types.ServerError, Types.AddAcuError, Types.SendMessageFailed, Types.FirmwareUpgradeError, Types.NanoCannotUnlock, Types.NanoCannotLock };
        private static readonly Types[] Warnings = { Types.AccessDenied1, Types.AccessDenied2, Types.AccessDenied3, Types.AccessDeniedInvalidCard, Types.AccessDeniedInvalidPin, Types.AccessDeniedInvalidCode, Types.AccessDeniedAnpr, Types.AccessDeniedLockownInProgress, Types.PinNotValid, Types.CardNotValid, Types.KeypadTimeOut, Types.DoorLeftOpen, Types.DoorNotOpened, Types.ServerWarning, Types.LowBattery, Types.DoorEnteredLockdownState };
        private static readonly Types[] Informationals = { Types.AccessPermitted1, Types.AccessPermitted2, Types.AccessPermittedCardOnly, Types.AccessPermittedCardCode, Types.AccessPermittedPinOnly, Types.AccessPermittedCodeOnly, Types.AccessPermittedAnpr, Types.DoorOpened1, Types.DoorOpened2, Types.DoorClosed, Types.DoorRelock, Types.LockOpened, Types.LockClosed, Types.DoorBellPressed, Types.TimeAndAttendance, Types.InputPressed, Types.InputReleased, Types.RelayToggled, Types.Relay1Toggled, Types.Relay2Toggled };
        private static readonly Types[] Notices = { Types.ControlUnitReset, Types.RealTimeClockSet, Types.AcuOnline, Types.IoBoardOnline, Types.FirmwareUpdated, Types.IoBoardFirmwareUpdateSucceeded, Types.DoorExitedLockdownState, Types.LockdownEndedByUser, Types.Operator, Types.AlarmActioned, Types.BackupSucceeded, Types.ArchiveSucceeded, Types.ObjectChanged, Types.UserDetails, Types.Timezone, Types.AccessLevel, Types.AcuConfiguration, Types.SystemOperator, Types.RequestDoorOpen, Types.LoggedOnAsOemClient, Types.LoggedOffAsOemClient };
        private static readonly Types[] Debugs = { Types.AcuDiagnosticsAvailable, Types.CardSwiped, Types.RequestAccessCheck, Types.NanoDebugInformation, Types.BatteryLevelUpdated };

        public string[] Values;

        public EventsExDAO(object[] row)
        {
            Values = new string[row.Length];
            for (int i = 0; i < row.Length; i++)
            {
                object value = row[i];
                Values[i] = (value == null || value is DBNull) ? null : value is DateTime ? ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        public int GetEventID()
        {
            return int.Parse(Values[0]);
        }
        public bool IsAlert() { return HasType(Alerts); }
        public bool IsCritical() { return HasType(Criticals); }
        public bool IsError() { return HasType(Errors); }
        public bool IsWarning() { return HasType(Warnings); }
        public bool IsInformational() { return HasType(Informationals); }
        public bool IsNotice() { return HasType(Notices); }
        public bool IsDebug() { return HasType(Debugs); }

        private bool HasType(Types[] types)
        {
            short type;
            return short.TryParse(Values[9], out type) && Array.IndexOf(types, (Types)type) >= 0;
        }
        public override string ToString()
        {
            return string.Format("EventID={0} EventTypeID={1} {2}", Values[0], Values[9], Values[10]);
        }
    }
}
