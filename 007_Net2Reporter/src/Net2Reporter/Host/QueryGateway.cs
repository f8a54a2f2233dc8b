using System.Collections.Generic;
using System.Data;
using Net2Service = AcuClient.AcuManager;

namespace Net2Reporter.Host
{
	public class QueryGateway
	{
		private Net2Service _service;

		public QueryGateway(Net2Service service)
		{
			_service = service;
		}

		// Runs a query through the Net2 service and returns the result
		public DataSet RunQuery(string query)
		{
			return _service.QueryDb<Dictionary<string, string>>(query);
		}
	}
}
