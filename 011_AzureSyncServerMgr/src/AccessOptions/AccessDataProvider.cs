/*
 * Reads lookup lists from the database through the inherited QueryDb and GetDepartments calls,
 * turning rows into access level names, timezones and sorted department names. Each of these
 * checks the DataSet with DataRowReader.HasRows, throws LookupException when it is empty, then
 * reads only its first table. Card types come from the static GetCardTypeNames map instead of a
 * query. The methods keep no state of their own.
 */
using System.Collections.Generic;
using System.Data;
using A;
using a;
using B;
using DataServiceBase = AcuClient.AcuManager;
using DataRowReader = AcuClient.RowValueReader;
using LookupException = CertificateTools.DatabaseException;
using UiAssets;
using Net2Base.DAO;
using Net2AzureSyncServerMgr.DAOs;

namespace AccessOptions
{
    public class AccessDataProvider : DataServiceBase
    {
        /// <summary>
        /// Builds one ZallerenCardType per map entry, in enumeration order; with excludeStarterCard
        /// true, the CardType.Unspecified entry is left out.
        /// </summary>
        public List<ZallerenCardType> GetZallerenCardTypes(bool excludeStarterCard = false)
        {
            List<ZallerenCardType> cardTypes = new List<ZallerenCardType>();
            foreach(KeyValuePair<CardType, string> entry in DataServiceBase.GetCardTypeNames)
            {
                if(excludeStarterCard && entry.Key == CardType.Unspecified)
                {
                    continue;
                }
                cardTypes.Add(new ZallerenCardType(entry.Value, entry.Key));
            }
            return cardTypes;
        }

        public List<string> GetAccessLevelNames()
        {
            List<string> names = new List<string>();
            string query = UiStrings.EN();
            DataSet dataSet = base.QueryDb<QueryGetAllAccessLevelNames>(query);
            // An empty result is treated as an error rather than returned as an empty list.
            if (!DataRowReader.HasRows(dataSet, false))
            {
                throw new LookupException(string.Format(UiStrings.En()));
            }
            foreach(DataRow row in dataSet.Tables[0].Rows)
            {
                // Column 0 holds the name, and rows keep the order the query returns them in.
                names.Add(DataRowReader.GetString(row, 0));
            }
            return names;
        }

        public List<SyncTimezone> GetTimezones()
        {
            List<SyncTimezone> timezones = new List<SyncTimezone>();
            string query = UiStrings.EO();
            DataSet dataSet = base.QueryDb<QueryGetAllTimezones>(query);
            if (!DataRowReader.HasRows(dataSet, false))
            {
                throw new LookupException(UiStrings.Eo()
                                 + BuildErrorMessage());
            }
            foreach(DataRow row in dataSet.Tables[0].Rows)
            {
                int id = DataRowReader.GetInt(row, 0, 0);
                // Rows whose id reads as 0, including the GetInt fallback of 0, are skipped.
                if (id != 0)
                {
                    // Column 1 falls back to UiStrings.af() and is trimmed before use.
                    string name = DataRowReader.GetString(row, 1, UiStrings.af()).Trim();
                    timezones.Add(new SyncTimezone(id, name));
                }
            }
            return timezones;
        }

        public List<string> GetSortedDepartmentNames()
        {
            DataSet dataSet = GetDepartments();
            if (!DataRowReader.HasRows(dataSet, true))
            {
                throw new LookupException(UiStrings.EP()
                                 + BuildErrorMessage());
            }
            List<string> names = new List<string>();
            foreach(DataRow row in dataSet.Tables[0].Rows)
            {
                if (DataRowReader.GetInt(row, 0, 0) != 0)
                {
                    string name = DataRowReader.GetString(row, 1, UiStrings.af()).Trim();
                    // A nonzero-id department whose trimmed name is blank aborts the whole lookup
                    // instead of being skipped.
                    if (string.IsNullOrEmpty(name))
                    {
                        throw new LookupException(UiStrings.Ep());
                    }
                    names.Add(name);
                }
            }
            // Sort uses the default string comparer, which is culture-sensitive.
            names.Sort();
            return names;
        }
    }
}
