using System.Collections.Generic;
using System.Data;
using A;
using a;
using B;
using UiAssets;
using Net2Base.DAO;
using Net2AzureSyncServerMgr.DAOs;

namespace AccessOptions
{
    public class AccessDataProvider : DataServiceBase
    {
        public List<ZallerenCardType> GetZallerenCardTypes(bool excludeStarterCard = false)
        {
            List<ZallerenCardType> cardTypes = new List<ZallerenCardType>();
            foreach(KeyValuePair<CardType, string> entry in DataServiceBase.h())
            {
                if(excludeStarterCard && entry.Key == CardType.PrecardedCardColossusStarterCardNotation)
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
            DataSet dataSet = base.b<QueryGetAllAccessLevelNames>(query);
            if (!DataRowReader.A(dataSet, false))
            {
                throw new LookupException(string.Format(UiStrings.En()));
            }
            foreach(DataRow row in dataSet.Tables[0].Rows)
            {
                names.Add(DataRowReader.a(row, 0));
            }
            return names;
        }

        public List<SyncTimezone> GetTimezones()
        {
            List<SyncTimezone> timezones = new List<SyncTimezone>();
            string query = UiStrings.EO();
            DataSet dataSet = base.b<QueryGetAllTimezones>(query);
            if (!DataRowReader.A(dataSet, false))
            {
                throw new LookupException(UiStrings.Eo()
                                 + m());
            }
            foreach(DataRow row in dataSet.Tables[0].Rows)
            {
                int id = DataRowReader.A(row, 0, 0);
                if (id != 0)
                {
                    string name = DataRowReader.A(row, 1, UiStrings.af()).Trim();
                    timezones.Add(new SyncTimezone(id, name));
                }
            }
            return timezones;
        }

        public List<string> GetSortedCardTypeNames()
        {
            DataSet dataSet = Y();
            if (!DataRowReader.A(dataSet, true))
            {
                throw new LookupException(UiStrings.EP()
                                 + m());
            }
            List<string> names = new List<string>();
            foreach(DataRow row in dataSet.Tables[0].Rows)
            {
                if (DataRowReader.A(row, 0, 0) != 0)
                {
                    string name = DataRowReader.A(row, 1, UiStrings.af()).Trim();
                    if (string.IsNullOrEmpty(name))
                    {
                        throw new LookupException(UiStrings.Ep());
                    }
                    names.Add(name);
                }
            }
            names.Sort();
            return names;
        }
    }
}
