/*
 * Holds operator ids and names in a dictionary that callers fill with Add and read back with
 * UsersDictionary.
 */
using System.Collections.Generic;
namespace Net2Base.Net2Proxy
{
    public class OperatorsType : IOperators
    {
        #region Public Properties

        public OperatorSet OperatorsDataSource => null;
        #endregion Public Properties

        #region Private Fields

        private readonly Dictionary<int, string> _operators = new Dictionary<int, string>();
        #endregion Private Fields

        #region Public Methods

        public Dictionary<int, string> UsersDictionary()
        {
            // Returns the live internal dictionary, not a copy.
            return _operators;
        }

        public void Add(int id, string value)
        {
            // Throws ArgumentException if the id is already present.
            _operators.Add(id, value);
        }
        #endregion Public Methods

        #region Public Constructors

        #endregion Public Constructors
    }
}
