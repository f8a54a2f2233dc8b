/*
 * Empty DataSet subclass; it adds no tables or members.
 */
using System.Data;

namespace Net2Base.Net2Proxy
{
    public class OperatorSet : DataSet
    {
        #region Public Constructors

        #endregion Public Constructors
    }
}
