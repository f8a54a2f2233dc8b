/*
 * Holds one raw access-control log event as plain settable properties, with no checks and no
 * derived values. GetClone builds a new record and copies each of the seventeen properties across,
 * so the copy's strings are shared references while its numbers and times are independent values.
 */
using System;

namespace Net2Base.DAO
{
    /// <summary>
    ///     Net², raw log record.
    /// </summary>
    public class Net2LogRecord
    {
        #region Public properties

        public int EventID { get; set; }

        /// <summary>
        /// Nullable, like most columns here, so an absent value stays null instead of becoming a
        /// default such as zero.
        /// </summary>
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

        /// <summary>
        /// An int rather than a bool, and not nullable, so an unset record reads 0.
        /// </summary>
        public int DeviceDeleted { get; set; }

        public int? DepartmentID { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        ///     Create a clone of this <code>Net²LogRecord</code>
        /// </summary>
        /// <returns>The cloned <code>Net²LogRecord</code></returns>
        public Net2LogRecord GetClone()
        {
            // Create the object which will be returned
            return new Net2LogRecord
            {
                // Clone all the values
                EventID = EventID,
                EventTime = EventTime,
                UserID = UserID,
                FirstName = FirstName,
                MiddleName = MiddleName,
                Surname = Surname,
                SerialNumber = SerialNumber,
                SubAddress = SubAddress,
                PeripheralName = PeripheralName,
                EventTypeID = EventTypeID,
                EventTypeDescription = EventTypeDescription,
                EventSubTypeID = EventSubTypeID,
                EventSubTypeDescription = EventSubTypeDescription,
                EventDetails = EventDetails,
                CardNumber = CardNumber,
                DeviceDeleted = DeviceDeleted,
                DepartmentID = DepartmentID
            };
        }

        #endregion
    }
}
