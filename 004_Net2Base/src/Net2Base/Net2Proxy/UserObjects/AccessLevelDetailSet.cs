/*
 * A DataSet whose constructor both creates its one detail table and registers it in Tables, so
 * callers must not add it again.
 */
using System.Data;

namespace Net2Base.Net2Proxy
{
    public class AccessLevelDetailSet : DataSet
    {
        #region Public Fields

        public AccessLevelDetailDataTable AccessLevelDetail;
        #endregion Public Fields

        #region Public Constructors

        #endregion Public Constructors

        #region Public Methods

        public AccessLevelDetailSet()
        {
            AccessLevelDetail = new AccessLevelDetailDataTable();
            // A DataTable can belong to only one DataSet, so a second Tables.Add of this instance
            // would throw.
            this.Tables.Add(AccessLevelDetail);
        }
        #endregion Public Methods
    }
}
