using System.Collections.Generic;
using System.Data;
using System.Text;
using A;
using AcuClient;
using Net2JsonRestServer.Json;

namespace a
{
    // Data of the queryDb call: the rows of an SQL query on the Net2 database, as a JSON array of row objects
    public class AcuDataGenerator
    {
        private readonly AcuManager _client;

        public AcuDataGenerator(AcuManager client)
        {
            _client = client;
        }

        public string GenerateData(string query)
        {
            DataSet data = _client.QueryDb<Dictionary<string, string>>(query);
            if (data == null || data.Tables.Count == 0)
            {
                throw new StatusCodeException(Net2Base.WebSocket.Net.HttpStatusCode.BadRequest, _client.GetLastError);
            }
            return Encoding.UTF8.GetString(new QueryDBRes(data).GetBytes());
        }
    }

    public static class AcuDataGeneratorAccess
    {
        public static AcuDataGenerator GetACUDataGenerator(this AcuManager client)
        {
            return new AcuDataGenerator(client);
        }
    }
}
