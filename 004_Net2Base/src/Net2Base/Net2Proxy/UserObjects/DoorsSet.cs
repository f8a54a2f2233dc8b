/*
 * A DataSet with an eight-column door table and a positional row helper. The constructor only
 * creates the table; DoorsType registers it in Tables, and DoorsList then reads the rows back by
 * the same column positions.
 */
using System.Data;

namespace Net2Base.Net2Proxy
{
    public class DoorsSet : DataSet
    {
        #region Public Properties

        public DoorDataTable Door { get; set; }
        #endregion Public Properties

        #region Public Constructors

        #endregion Public Constructors

        #region Public Methods

        public DoorsSet()
        {
            // Created but not added to Tables; the owning DoorsType adds it.
            Door = new DoorDataTable();
        }

        #endregion Public Methods

        #region Public Classes

        public class DoorDataTable : DataTable
        {
            #region Public Constructors

            #endregion Public Constructors

            #region Public Methods

            /// <summary>
            /// The column order here is the index contract for AddDoorRow and for
            /// DoorsType.DoorsList, which reads columns 0 to 6 by number.
            /// </summary>
            public DoorDataTable()
            {
                Columns.Add("ID", typeof(int));
                Columns.Add("Address", typeof(int));
                Columns.Add("Name", typeof(string));
                Columns.Add("DoorOpenTime", typeof(int));
                Columns.Add("Type", typeof(int));
                Columns.Add("StatusFlag", typeof(int));
                Columns.Add("DoorGroupId", typeof(int));
                Columns.Add("SortKey", typeof(int));
            }

            /// <summary>
            /// Each argument is stored at the index of its column, for example sortKey at 7. If the
            /// constructor's order changes, both this method and DoorsList must change with it.
            /// </summary>
            public void AddDoorRow(int id, int address, string name, int doorOpenTime, int type, int statusFlag, int doorGroupId, int sortKey)
            {
                DataRow row = NewRow();
                row[0] = id;
                row[1] = address;
                row[2] = name;
                row[3] = doorOpenTime;
                row[4] = type;
                row[5] = statusFlag;
                row[6] = doorGroupId;
                row[7] = sortKey;

                Rows.Add(row);
            }

            #endregion Public Methods
        }

        #endregion Public Classes
    }
}
