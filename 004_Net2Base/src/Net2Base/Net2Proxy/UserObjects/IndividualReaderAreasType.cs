/*
 * Owns an IndividualReaderAreasSet, registers its table, and derives two dictionaries from the
 * same rows: areas keyed by area id, and the distinct timezone ids used by those areas. Both walk
 * Tables[0], so rows must be added through IndividualReaderAreasDataSource before either is
 * called. Each dictionary is rebuilt from the current rows on every call.
 */
using System.Collections.Generic;
using AcuClient;
namespace Net2Base.Net2Proxy
{
    public class IndividualReaderAreasType : IIndividualReaderAreas
    {
        #region Public Methods

        public IndividualReaderAreasSet IndividualReaderAreasDataSource => _data;

        public Dictionary<int, IReaderAreaView> IndividualReaderAreasDictionary()
        {
            Dictionary<int, IReaderAreaView> individualReaderAreas = new Dictionary<int, IReaderAreaView>();
            foreach (System.Data.DataRow readerAreaRow in _data.Tables[0].Rows)
            {
                int areaId = RowValueReader.GetInt(readerAreaRow, 0, -1);
                // Rows whose area id falls back to -1 or is otherwise negative are dropped. For a
                // repeated area id, only the first row's name and timezone are kept.
                if (areaId >= 0 && !individualReaderAreas.ContainsKey(areaId))
                {
                    individualReaderAreas.Add(areaId, new ReaderAreaViewType
                    {
                        AreaId = areaId,
                        ReaderAreaName = RowValueReader.GetString(readerAreaRow, 1, ""),
                        TimezoneId = RowValueReader.GetInt(readerAreaRow, 2, -1)
                    });
                }
            }
            return individualReaderAreas;
        }

        public Dictionary<int, string> TimezonesDictionary()
        {
            Dictionary<int, string> timezones = new Dictionary<int, string>();
            // Scans the same area rows but keys on column 2. For example, three areas with
            // timezone ids 4, 4 and 7 give two entries, 4 and 7.
            foreach (System.Data.DataRow timezoneRow in _data.Tables[0].Rows)
            {
                int timezoneId = RowValueReader.GetInt(timezoneRow, 2, -1);
                if (timezoneId >= 0 && !timezones.ContainsKey(timezoneId))
                {
                    // The table holds no timezone name column, so every value here is an empty
                    // string.
                    timezones.Add(timezoneId, "");
                }
            }
            return timezones;
        }
        #endregion Public Methods

        #region Private Fields

        private readonly IndividualReaderAreasSet _data;
        #endregion Private Fields

        #region Public Constructors

        public IndividualReaderAreasType()
        {
            _data = new IndividualReaderAreasSet();
            // Without this, Tables[0] in both dictionary methods would not exist.
            _data.Tables.Add(_data.IndividualReaderAreas);
        }
        #endregion Public Constructors

    }
}
