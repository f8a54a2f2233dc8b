/*
 * A DataSet holding a two-column access-level table. Its constructor only creates the table; the
 * owner must add it to Tables, as AccessLevelsType does, before anything reads Tables[0].
 */
using System.Data;

namespace Net2Base.Net2Proxy
{
    public class AccessLevelsSet : DataSet
    {
        #region Public Properties

        public AccessLevelDataTable AccessLevel { get; set; }
        #endregion Public Properties

        #region Public Constructors

        #endregion Public Constructors

        #region Public Methods

        public AccessLevelsSet()
        {
            // The table is created here but not registered in Tables, so Tables stays empty until
            // the owner adds AccessLevel.
            AccessLevel = new AccessLevelDataTable();
        }

        #endregion Public Methods

        #region Public Classes

        // ProxyGetAccessLevels.sql
        public class AccessLevelDataTable : DataTable
        {
            #region Public Constructors

            #endregion Public Constructors

            #region Public Methods

            public AccessLevelDataTable()
            {
                Columns.Add("AccessLevelID", typeof(int));
                Columns.Add("Name", typeof(string));
            }

            /// <summary>
            /// Writes the id to column 0 and the name to column 1. AccessLevelsType reads those
            /// same positions back.
            /// </summary>
            public void AddAccessLevelRow(int accessLevelId, string accessLevelName)
            {
                DataRow row = NewRow();
                row[0] = accessLevelId;
                row[1] = accessLevelName;

                Rows.Add(row);
            }

            #endregion Public Methods
        }

        #endregion Public Classes
    }
}
