/*
 * Runs event queries over the AcuManager connection and turns the one result table into
 * EventsExDAO objects. GetEventsSince and GetEventsAfter format a resource query and pass it to
 * QueryEvents. QueryEvents checks the connection and the table count, then drives ReadRows with a
 * collector's AddRow. A null list means no connection or an unexpected result; callers then use
 * GetLastError.
 */
namespace Net2SyslogBridge
{
    using AcuClient;
    using CertificateTools;
    using at;
    using B;
    using Net2SysLog.DAOs;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;

    internal class EventRepository
    {
        private AcuManager database;

        public EventRepository(AcuManager database)
        {
            this.database = database;
        }

        /// <summary>
        /// Returns null instead of throwing when disconnected or when the result has zero or
        /// several tables, so callers must check for null; an empty table gives an empty list.
        /// </summary>
        private List<EventsExDAO> QueryEvents<T>(string query)
        {
            EventCollector<T> collector = new EventCollector<T>();
            if (!database.IsConnected)
            {
                return null;
            }
            DataSet dataset = database.QueryDb<T>(query);
            if ((dataset == null) || (dataset.Tables.Count != 1))
            {
                return null;
            }
            collector.Events = new List<EventsExDAO>();
            ReadRows(new RowHandler(collector.AddRow), dataset, EventsExDAO.FieldNames);
            return collector.Events;
        }
        public List<EventsExDAO> GetEventsSince(DateTime? since)
        {
            // A null since is formatted as empty text.
            string query = string.Format(ResourceStrings.B(), since);
            return QueryEvents<QueryGetEvents>(query);
        }
        public string GetLastError()
        {
            return database.GetLastError;
        }
        public List<EventsExDAO> GetEventsAfter(int eventId)
        {
            string query = string.Format(ResourceStrings.b(), eventId);
            return QueryEvents<QueryGetEvents>(query);
        }
        public bool IsConnected()
        {
            // TryConnect is only attempted when the connection is down.
            return database.IsConnected || database.TryConnect();
        }
        /// <summary>
        /// Copies the named columns of each row, in fieldNames order, into one array that is reused
        /// for every row, so a handler must copy what it keeps. A false return stops reading, and a
        /// missing column makes the DataRow indexer throw.
        /// </summary>
        private void ReadRows(RowHandler handler, DataSet dataset, string[] fieldNames)
        {
            if ((dataset == null) || (dataset.Tables.Count != 1))
            {
                throw new ConfigurationException(ResourceStrings.C());
            }
            DataTable table = dataset.Tables[0];
            object[] values = new object[fieldNames.Length];
            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < fieldNames.Length; i++)
                {
                    values[i] = row[fieldNames[i]];
                }
                if (!handler(values))
                {
                    return;
                }
            }
        }
        private DateTime GetMinimumDate()
        {
            DateTime result;
            // If parsing fails, the out value stays default(DateTime) and is returned.
            DateTime.TryParseExact(ResourceStrings.c(), ResourceStrings.D(), CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
            return result;
        }

        private delegate bool RowHandler(object[] row);

        private sealed class EventCollector<T>
        {
            public List<EventsExDAO> Events;

            /// <summary>
            /// Always returns true, so every row is collected.
            /// </summary>
            internal bool AddRow(object[] row)
            {
                EventsExDAO item = new EventsExDAO(row);
                Events.Add(item);
                return true;
            }
        }
    }
}
