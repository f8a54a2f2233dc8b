/*
 * Builds an eight-column table of access-level detail rows and a helper that fills one row from
 * typed arguments. Cells are set by position, so the helper depends on the column order fixed in
 * the constructor.
 */
using System;
using System.Data;

namespace Net2Base.Net2Proxy
{
    public class AccessLevelDetailDataTable : DataTable
    {
        #region Public Constructors

        #endregion Public Constructors

        #region Public Methods

        public AccessLevelDetailDataTable()
        {
            Columns.Add("AccessLevelName", typeof(string));
            Columns.Add("TimezoneID", typeof(int));
            Columns.Add("TimezoneName", typeof(string));
            Columns.Add("AreaID", typeof(int));
            Columns.Add("AreaName", typeof(string));
            Columns.Add("Address", typeof(int));
            Columns.Add("SubAddr", typeof(Int16));
            Columns.Add("AccessLevelID", typeof(int));

        }

        /// <summary>
        /// Argument n goes to column n in constructor order. For example, subAddr lands at index 6,
        /// the Int16 SubAddr column, so reordering the columns means reordering these assignments
        /// too.
        /// </summary>
        public void AddAccessLevelDetailRow(string accessLevelName, int timezoneID, string timezoneName, int areaID, string areaName, int address, Int16 subAddr, int accessLevelID)
        {
            DataRow row = NewRow();
            row[0] = accessLevelName;
            row[1] = timezoneID;
            row[2] = timezoneName;
            row[3] = areaID;
            row[4] = areaName;
            row[5] = address;
            row[6] = subAddr;
            row[7] = accessLevelID;
            this.Rows.Add(row);
        }
        #endregion Public Methods
    }
}
