/*
 * Owns a DoorsSet, registers its table, and converts each row into a DoorViewType. Callers fill
 * rows through DoorsDataSource, then call DoorsList.
 */
using AcuClient;
using System.Collections.Generic;

namespace Net2Base.Net2Proxy
{
    public class DoorsType : IDoors
    {
        #region Public Properties

        public DoorsSet DoorsDataSource => _data;
        #endregion Public Properties

        #region Public Methods

        public Dictionary<int, string> DoorsDictionary()
        {

            return null;
        }

        public List<IDoorView> DoorsList()
        {
            List<IDoorView> Doors = new List<IDoorView>();

            // Reads Tables[0], which exists only because the constructor added Door.
            foreach (System.Data.DataRow userRow in _data.Tables[0].Rows)
            {

                // Unlike the dictionary builders, this keeps every row, duplicates included, in
                // table order. Column 7 (SortKey) is not copied because DoorViewType has no field
                // for it.
                DoorViewType door = new DoorViewType
                {
                    Id = RowValueReader.GetInt(userRow, 0, -1),
                    Address = RowValueReader.GetInt(userRow, 1, -1),
                    Name = RowValueReader.GetString(userRow, 2, ""),
                    DoorOpenTime = RowValueReader.GetInt(userRow, 3, -1),
                    DoorType = RowValueReader.GetInt(userRow, 4, -1),
                    StatusFlag = RowValueReader.GetInt(userRow, 5, -1),
                    DoorGroupId = RowValueReader.GetInt(userRow, 6, -1)
                };

                Doors.Add(door);

            }
            return Doors;
        }
        #endregion Public Methods
        #region Private Fields

        private readonly DoorsSet _data;
        #endregion Private Fields

        #region Public Constructors

        public DoorsType()
        {
            _data = new DoorsSet();
            // Registers the door table so that Tables[0] resolves in DoorsList.
            _data.Tables.Add(_data.Door);
        }
        #endregion Public Constructors
    }
}
