using System.Collections.Generic;
using System.Data;

namespace Net2Reporter.Host
{
	public class QueryGateway
	{
		private AcuClient.AcuManager _net2;

		public QueryGateway(AcuClient.AcuManager net2)
		{
			_net2 = net2;
		}

		// Runs a query through the Net2 service and returns the result
		public DataSet RunQuery(string query)
		{
			return _net2.QueryDb<Dictionary<string, string>>(query);
		}
	}
}
