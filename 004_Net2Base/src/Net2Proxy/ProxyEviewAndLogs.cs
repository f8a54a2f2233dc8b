/*
 * Defines two int-based enumerations nested in EventViewEnums, one for event types and one for
 * event subtypes. A member without an explicit value takes the previous value plus one, so many
 * values depend on their position. The two enums are numbered independently, and one number can
 * name different members: 570 is Started as a subtype but UserDetails as a type.
 */
using System;

namespace Net2Base.Net2Proxy
{
    public class EventViewEnums
    {
        #region Net2EventSubTypes

        /// <summary>
        /// Casting any int to this enum succeeds, even for a number no member names, such as 9;
        /// ToString then returns the digits.
        /// </summary>
        public enum Net2EventSubTypes
        {
            None,

            /// <summary>
            /// Implicit run from PowerOn at 1 to Initialised at 8; inserting a member inside the
            /// run would renumber every member after it.
            /// </summary>
            PowerOn,
            CopReset,
            InvalidInstruction,
            ClockFail,
            SoftwareInterrupt,
            RtcStop,
            RtcIcError,
            Initialised,
            /// <summary>
            /// PublicHolidayEnd follows as 11, and 12 to 14 have no name.
            /// </summary>
            PublicHolidayStart = 10,
            PublicHolidayEnd,
            ProximityWakeUp = 15,
            ScheduledWakeUp = 16,
            AccessLevelNotValid = 20,
            IndividualPermissionsNotValid,
            CardDetailsNotFound,

            /// <summary>
            /// 23 equals the implicit value after CardDetailsNotFound, so this explicit number
            /// keeps the run fixed even if members are inserted above it; the run ends with
            /// CardDataError at 28.
            /// </summary>
            CardDataAba = 23,
            CardZallerenUserCard,
            CardZallerenNonUserCard,
            CardThirdParty,
            CardDataWiegand26,
            CardDataError,

            ClockIn = 30,
            ClockOut,
            VehicleRegistrationNotRecognised = 32,

            Opened = 35,
            Closed,

            AntipassbackLogical = 40,
            AntipassbackTimed,
            AntipassbackLogicalTimed,
            AntipassbackLostContactWithServer = 43,

            NoAccessMade = 45,

            GoneLow = 50,
            GoneHigh,

            On = 52,
            Off,

            WithTimezone = 60,
            WithNetworkInstruction,
            WithExitButton,
            /// <summary>
            /// Skips 63, which no member names.
            /// </summary>
            WithNet2DoorEntry = 64,

            NotActive = 70,
            UserOnHoliday = 71,
            CardReportedLost,

            Armed = 80,
            Disarmed,

            AlarmStillArmed = 82,

            AnprAccessAttempt = 110,

            DuringOfflineMode = 120,

            /// <summary>
            /// LockdownEndedWithToken and LockDownStillActive follow as 132 and 133.
            /// </summary>
            LockdownInitiatedWithToken = 131,
            LockdownEndedWithToken,
            LockDownStillActive,

            #region Server Audit log event types

            BreakReceived = 500,

            Logon = 550,
            Logoff,
            AlarmActionedBy,

            InvalidDirectory = 560,

            StartStopError = 569,
            Started = 570,
            Stopped,

            ClientConnected = 572,
            ClientDisconnected,
            DatabaseCreated,

            SoftwareUpdated = 575,

            BackupRestored = 578,

            AcuAddError = 579,
            NewAcuAddedSuccessfully,

            TooManyDoors = 581,


            /// <summary>
            /// Added, Modified and Deleted follow as 590, 591 and 592.
            /// </summary>
            ModificationError = 589,
            Added,
            Modified,
            Deleted,

            FirmwareRefresh = 598,
            Reinstated,

            ModemStatus = 600,
            Connected = 610,
            Disconnected,
            ConnectionFailed,
            ConnectionCancelled,
            #endregion
        }
        #endregion
        #region Net2EventTypes

        /// <summary>
        /// Same int base and cast behaviour as the subtype enum, with numbering independent of it.
        /// </summary>
        public enum Net2EventTypes
        {
            None,

            ControlUnitReset,
            SystemSetting,
            /// <summary>
            /// 3 has no name; RealTimeClockError through ChecksumFailure run from 5 to 8, and the
            /// explicit 9 matches the implicit value.
            /// </summary>
            RealTimeClockSet = 4,
            RealTimeClockError,
            PublicHoliday,
            ControlUnit,
            ChecksumFailure,
            AcuDiagnosticsAvailable = 9,

            CardSwiped = 10,
            DesktopReader,
            ValidCodeEntered,
            ValidPinEntered1,
            AccessPermitted1 = 15,
            AccessDenied1,
            AccessDenied2,
            AccessPermittedCardOnly = 20,
            ValidPinEntered2,
            AccessPermittedCardCode,
            AccessDeniedInvalidCard,
            AccessDeniedInvalidPin,

            /// <summary>
            /// Continues the run from AccessPermittedCardOnly at 20, so AccessDeniedInvalidCode is
            /// 25 and AccessDeniedAnpr is 31.
            /// </summary>
            AccessDeniedInvalidCode,
            AccessPermittedPinOnly,
            AccessPermittedCodeOnly,
            DoorOpened1,
            DoorRelock,
            AccessPermittedAnpr,
            AccessDeniedAnpr,
            RequestAccessCheck = 32,

            AcuApbCleared = 33,

            /// <summary>
            /// Input5 to Input8 are 34 to 37, following AcuApbCleared at 33, and Output1 at 38
            /// repeats the implicit next value.
            /// </summary>
            Input5,
            Input6,
            Input7,
            Input8,

            Output1 = 38,
            Output2,
            Output3,
            Output4,
            Output5,
            Output6,

            /// <summary>
            /// Output7 is 44, so this run ends with ReaderNotActive at 50, and 51 stays unnamed.
            /// </summary>
            Output7,
            Output8,
            DoorOpened2,
            DoorClosed,
            LockOpened,

            LockClosed,
            ReaderNotActive,
            DoorBellPressed = 52,
            ReaderDetected = 54,
            KeypadDetected = 55,

            RelayToggled = 60,
            DoorNotOpened = 61,
            Relay1Toggled = 62,
            Relay2Toggled = 63,

            TriggerAndActionRuleWasRun = 65,

            TimeAndAttendance = 70,

            IntruderAlarm = 75,

            FirmwareUpdated = 80,

            SilenceAlarm = 83,

            FireAlarmInput = 85,
            FireDoor,
            PinNotValid,
            CardNotValid,
            KeypadTimeOut,

            Tamper = 90,
            MainsFailed,
            DoorForced,
            DoorLeftOpen,
            ReaderTamper,
            DuressCode,
            KeypadHacker,
            InputShort,
            InputCut,
            InputVoltageSubstitution,
            InputPressed,
            InputReleased,

            /// <summary>
            /// AccessDenied3 and AccessDeniedLockownInProgress follow as 111 and 112; after 120 and
            /// 121, SetDoorOpenedTime takes 122.
            /// </summary>
            AccessPermitted2 = 110,
            AccessDenied3,
            AccessDeniedLockownInProgress,
            DoorEnteredLockdownState = 120,
            DoorExitedLockdownState,

            SetDoorOpenedTime,

            AcuNotResponding = 500,
            AcuOnline,
            CheckCommunicationsInterface,
            IoBoardNotResponding = 510,
            IoBoardOnline,
            IoBoardFirmwareUpdateSucceeded,
            IoBoardFirmwareUpdateFailed,
            CouldNotConnectToIoBoard,
            CouldNotConfigureIoBoard,
            IoBoardSettingsUpdated,
            LoggedOnAsOemClient,
            LoggedOffAsOemClient,


            #region Server Audit log event types

            /// <summary>
            /// Implicit run from 550, so AlarmActioned is 551, ServerWarning 560 and
            /// SendMessageFailed 561.
            /// </summary>
            Operator = 550,
            AlarmActioned,

            BackupSucceeded,
            BackupFailed,
            ArchiveSucceeded,
            ArchiveFailed,

            Server,
            ServerError,
            AddAcu,
            AddAcuError,

            ServerWarning,
            SendMessageFailed,

            /// <summary>
            /// Object takes 569 implicitly and ObjectChanged is set to 569 explicitly, so both
            /// names share one value: parsing either gives 569, comparisons cannot tell them apart,
            /// and converting 569 back to a string yields only one of the two names.
            /// </summary>
            ObjectChangedLowPriority = 568,
            Object,
            ObjectChanged = 569,

            /// <summary>
            /// UserDetails at 570 through CloseDoorGroup at 582 form one implicit run.
            /// </summary>
            UserDetails = 570,
            Timezone,
            AccessLevel,
            AcuConfiguration,
            Area,
            Report,
            Antipassback,
            SystemOperator,

            FirmwareUpgradeError,
            SiteGraphics,
            RequestDoorOpen,

            OpenDoorGroup,
            CloseDoorGroup,

            LockdownInitiatedByUser = 590,
            LockdownEndedByUser,

            #endregion

            RemoteSite = 600,

            /// <summary>
            /// Starts a run ending with QueuedEventsLost at 711.
            /// </summary>
            EventTableCorrupted = 700,
            FlashCrcChanged,
            EepromCrcChanged,
            InvalidSession,
            SessionStarted,
            SessionComplete,
            CompactStarted,
            CompactComplete,
            FactoryResetStarted,
            FactoryResetComplete,
            NanoDebugInformation,
            QueuedEventsLost,


            NanoCannotUnlock = 720,
            NanoCannotLock,
            LowBattery,
            BatteryCriticallyLow,
            BatteryLevelUpdated,
        }
        #endregion
    }
}
