/*
 * Declares plain data holders for controller, device, door and peripheral records, with no
 * behaviour. Every value-type property is nullable, so when a list of one of these goes through
 * ConversionTools.ListToDataSet, each property becomes a column of the underlying type, holding
 * DBNull where the value was null. Column names follow the property spelling exactly.
 */
using System;

namespace Net2Base.Net2Proxy
{
    class ProxyGetControllers
    {
        public int? ID { get; set; }
        public int? Address { get; set; }
        public string PeripheralName { get; set; }
    }

    class ProxyGetDeviceAreaInformation
    {
        public int? Address { get; set; }
        public short? SubAddress { get; set; }
        public int? ToAreaID { get; set; }
    }

    /// <summary>
    /// Spells ReaderId and ToAreaId with a lowercase d, unlike ToAreaID in ProxyGetDevicesEx, so
    /// tables built from the two get differently cased column names.
    /// </summary>
    class ProxyGetDevicesRecords
    {
        public int? ReaderId { get; set; }
        public string ReaderName { get; set; }
        public int? SerialNumber { get; set; }
        public short? SubAddress { get; set; }
        public int? ToAreaId { get; set; }
        public int? ReaderTypeId { get; set; }
        public int? DefaultModeId { get; set; }
        public short? ReaderAction { get; set; }
        public string AreaName { get; set; }
        public short? SignalStrength { get; set; }
    }
    /// <summary>
    /// ProxyGetDoorName holds only the name, while ProxyGetDoorNames pairs it with SerialNumber.
    /// </summary>
    class ProxyGetDoorName
    {
        public string PeripheralName { get; set; }
    }
    class ProxyGetDoorNames
    {
        public int? SerialNumber { get; set; }
        public string PeripheralName { get; set; }
    }
    class ProxyGetDevicesEx
    {
        public short? SubAddress { get; set; }
        public int? ToAreaID { get; set; }
        public string AreaName { get; set; }
    }
    /// <summary>
    /// Widest record here; its int?, short? and bool? members become Int32, Int16 and Boolean
    /// columns.
    /// </summary>
    class ProxyGetDevices
    {
        public int? ID { get; set; }
        public int? Address { get; set; }
        public short? Type { get; set; }
        public short? CommPort { get; set; }
        public bool? Active { get; set; }
        public int? FirmwareVersion { get; set; }
        public string FirmwareChecksum { get; set; }
        public string Status { get; set; }
        public int? FireAlarmReport { get; set; }
        public string FireAlarmName { get; set; }
        public string CameraName { get; set; }
        public bool? ShowPSUStatus { get; set; }
        public bool? ShowTamperStatus { get; set; }
        public bool? ShowContactStatus { get; set; }

        public int? AlarmInput { get; set; }

        public int? AlarmOutput { get; set; }

        public int? AlarmArmingPeriod { get; set; }

        public bool? OpenAfter3 { get; set; }
        public int? StatusFlag { get; set; }
        public int? PollingSlot { get; set; }
        public bool? IsACUAccessible { get; set; }
        public int? FirmwareUpdateMode { get; set; }
        public bool? FirmwareUpdatePending { get; set; }
        public bool? WaitForValidAccess { get; set; }
        public bool? SoundFireAlarm { get; set; }
        public bool? SilentOperation { get; set; }
        public short? Revision { get; set; }
    }
    class ProxyGetPeripherals
    {
        public int? PeripheralID { get; set; }
        public int? Address { get; set; }
        /// <summary>
        /// SubAddress is int? here but short? in the other classes of this file, so the generated
        /// column types differ.
        /// </summary>
        public int? SubAddress { get; set; }
        public string PeripheralName { get; set; }
        public int? PeripheralType { get; set; }
        public int? ReaderTypeID { get; set; }
        public string ReaderType { get; set; }
        public int? KeypadTypeID { get; set; }
        public string KeypadType { get; set; }
    }
}
