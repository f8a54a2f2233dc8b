/*
 * Declares record holders for users, departments, events, access levels and field names, with no
 * behaviour. Value-type properties are nullable throughout, so ConversionTools.ListToDataSet turns
 * them into columns of the underlying type that hold DBNull for missing values. String properties
 * pass through as they are, and a null string is also stored as DBNull.
 */
using System;

namespace Net2Base.Net2Proxy
{
    /// <summary>
    /// Widest record here; UserGUID is a string, not a Guid, so its column in a generated table is
    /// String.
    /// </summary>
    class ProxyGetUsersEx
    {
        public int? UserID { get; set; }
        public string UserGUID { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string UserName { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public DateTime? ActivateDate { get; set; }
        public string PIN { get; set; }
        public string AccessLevelName { get; set; }
        public int? DepartmentID { get; set; }
        public string DepartmentName { get; set; }
        public bool? Active { get; set; }
        public string Telephone { get; set; }
        public string Extension { get; set; }
        public string Fax { get; set; }
        /// <summary>
        /// Field names such as Field1_100 are used as they stand and become column names unchanged.
        /// </summary>
        public string Field1_100 { get; set; }
        public string Field2_100 { get; set; }
        public string Field3_50 { get; set; }
        public string Field4_50 { get; set; }
        public string Field5_50 { get; set; }
        public string Field6_50 { get; set; }
        public string Field7_50 { get; set; }
        public string Field8_50 { get; set; }
        public string Field9_50 { get; set; }
        public string Field10_50 { get; set; }
        public string Field11_50 { get; set; }
        public string Field12_50 { get; set; }
        public string Field13_Memo { get; set; }
        public string Field14_50 { get; set; }
        public DateTime? LastAccessTime { get; set; }
        public string LastKnownLocation { get; set; }
        public bool? AntiPassbackUser { get; set; }
        public bool? AlarmUser { get; set; }
        public int? StaffCategoryID { get; set; }
        public DateTime? LastUpdated { get; set; }
        public int? AccessLevelID { get; set; }
    }
    class ProxyGetUserId
    {

        public int? UserID { get; set; }
    }
    class ProxyViewDepartments
    {
        public int? DepartmentID { get; set; }

        public string Name { get; set; }
    }

    class ProxyGetDepartmentID
    {
        public int? DepartmentID { get; set; }
    }
    class ProxyGetUserDepartmentName
    {

        public string DepartmentName { get; set; }
    }
    /// <summary>
    /// TimeZoneID is spelled with a capital Z, unlike TimezoneID in the timezone classes, so the
    /// generated column names differ in case.
    /// </summary>
    class ProxyGetUsersReaderAreaView
    {
        public int? TimeZoneID { get; set; }
        public int? AreaID { get; set; }
    }
    /// <summary>
    /// Has the same property names as ProxyGetEventsFull, but SubAddress, EventTypeID and
    /// EventSubTypeID are int? rather than short?, and DeviceDeleted is int? rather than bool?, so
    /// tables built from the two classes have different column types.
    /// </summary>
    class ProxyGetLogRecords
    {
        public int? EventID { get; set; }
        public DateTime? EventTime { get; set; }
        public int? UserID { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public int? SerialNumber { get; set; }
        public int? SubAddress { get; set; }
        public string PeripheralName { get; set; }
        public int? EventTypeID { get; set; }
        public string EventTypeDescription { get; set; }
        public int? EventSubTypeID { get; set; }
        public string EventSubTypeDescription { get; set; }
        public string EventDetails { get; set; }
        public int? CardNumber { get; set; }
        public int? DeviceDeleted { get; set; }
    }
    /// <summary>
    /// Holds a subset of the log record properties, leaving out EventID, MiddleName, SubAddress,
    /// the two type IDs and DeviceDeleted.
    /// </summary>
    class ProxyGetEvents
    {

        public DateTime? EventTime { get; set; }
        public string EventDetails { get; set; }
        public int? SerialNumber { get; set; }
        public int? UserID { get; set; }
        public string FirstName { get; set; }
        public string Surname { get; set; }
        public int? CardNumber { get; set; }
        public string PeripheralName { get; set; }
        public string EventTypeDescription { get; set; }
        public string EventSubTypeDescription { get; set; }
    }
    /// <summary>
    /// The same IsACUAccessible bool? as on ProxyGetDevices.
    /// </summary>
    class ProxyIsACUAccessible
    {
        public bool? IsACUAccessible { get; set; }
    }
    class ProxyGetAccessLevelID
    {
        public int? AccessLevelID { get; set; }
    }
    class ProxyGetAllNet2UserFieldNames
    {
        public int? FieldID { get; set; }
        public string Name { get; set; }
    }
    class ProxyGetAccessLevelName
    {
        public string AccessLevelName { get; set; }
    }
}
