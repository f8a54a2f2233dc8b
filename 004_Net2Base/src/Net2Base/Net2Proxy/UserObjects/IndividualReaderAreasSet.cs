/*
 * A DataSet with a three-column reader-area table: area id, name and timezone id. Its constructor
 * only creates the table; IndividualReaderAreasType adds it to Tables and reads the rows back by
 * position.
 */
using System.Data;

namespace Net2Base.Net2Proxy
{
    public class IndividualReaderAreasSet : DataSet
    {
        #region Public Properties

        public IndividualReaderAreasDataTable IndividualReaderAreas { get; set; }
        #endregion Public Properties

        #region Public Constructors

        #endregion Public Constructors

        #region Public Methods

        public IndividualReaderAreasSet()
        {
            // Not yet in Tables; the owning type registers it.
            IndividualReaderAreas = new IndividualReaderAreasDataTable();
        }

        #endregion Public Methods

        #region Public Classes

        // ProxyGetIndividualReaderAreas.sql
        public class IndividualReaderAreasDataTable : DataTable
        {
            #region Public Constructors

            #endregion Public Constructors

            #region Public Methods

            public IndividualReaderAreasDataTable()
            {
                Columns.Add("AreaID", typeof(int));
                Columns.Add("ReaderAreaName", typeof(string));
                Columns.Add("TimezoneID", typeof(int));
            }

            /// <summary>
            /// Columns follow constructor order: area id at 0, name at 1, timezone id at 2. Both
            /// dictionary builders in IndividualReaderAreasType read these indexes.
            /// </summary>
            public void AddIndividualReaderAreasRow(int areaId, string readerAreaName, int timezoneId)
            {
                DataRow row = NewRow();
                row[0] = areaId;
                row[1] = readerAreaName;
                row[2] = timezoneId;

                Rows.Add(row);
            }

            #endregion Public Methods
        }

        #endregion Public Classes
    }
}
