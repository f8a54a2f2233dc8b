/*
 * Owns an AccessLevelsSet, registers its table, and turns the rows into an id-to-name dictionary.
 * Callers fill the rows through AccessLevelsDataSource, then call AccessLevelsDictionary.
 */
using AcuClient;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Net2Base.Net2Proxy
{
    public class AccessLevelsType : IAccessLevels
    {
        #region Public Methods

        public AccessLevelsSet AccessLevelsDataSource => _data;

        public Dictionary<int, string> AccessLevelsDictionary()
        {
            Dictionary<int, string> accessLevels = new Dictionary<int, string>();
            // Tables[0] exists only because the constructor added AccessLevel.
            foreach (DataRow userRow in _data.Tables[0].Rows)
            {
                int accessLevelId = RowValueReader.GetInt(userRow, 0, -1);
                // -1 is the fallback passed for the id, so negative ids are skipped. For a
                // repeated id, the first row's name is kept and later rows are ignored.
                if (accessLevelId >= 0 && !accessLevels.ContainsKey(accessLevelId))
                {
                    accessLevels.Add(accessLevelId, RowValueReader.GetString(userRow, 1, ""));
                }
            }
            return accessLevels;
        }
        #endregion Public Methods

        #region Private Fields

        private readonly AccessLevelsSet _data;
        #endregion Private Fields

        #region Public Constructors

        public AccessLevelsType()
        {
            _data = new AccessLevelsSet();
            // The set's constructor leaves Tables empty, so this line supplies the table read as
            // Tables[0].
            _data.Tables.Add(_data.AccessLevel);
        }
        #endregion Public Constructors

    }
}
