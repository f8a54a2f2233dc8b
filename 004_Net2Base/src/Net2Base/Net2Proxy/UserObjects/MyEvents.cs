/*
 * Collects event views keyed by EventId and exposes them either as that dictionary or as a DataSet
 * built from its values.
 */
using System.Collections.Generic;
using System.Data;
namespace Net2Base.Net2Proxy
{
    public class MyEvents : IEvents
    {
        #region Public Methods

        public void Add(IEventView evt)
        {
            // Dictionary.Add throws ArgumentException if an event with the same EventId is already
            // held.
            _eventList.Add(evt.EventId, evt);
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Builds a new DataSet from a copy of the values on every read, so later Adds are not seen
        /// by a set that was already fetched.
        /// </summary>
        public DataSet EventsDataSource => ConversionTools.ListToDataSet(new List<IEventView>(_eventList.Values));

        #endregion Public Properties

        #region Public Methods

        public Dictionary<int, IEventView> EventsList()
        {
            // Returns the internal dictionary itself, so callers' changes affect this collection.
            return _eventList;
        }

        #endregion Public Methods

        #region Private Fields

        private readonly Dictionary<int, IEventView> _eventList = new Dictionary<int, IEventView>();

        #endregion Private Fields
    }
}
