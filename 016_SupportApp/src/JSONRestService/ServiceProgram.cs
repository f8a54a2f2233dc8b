/*
 * Entry point: registers this assembly as a service, with one string-table value for both names,
 * installs ServiceLogic and passes the arguments to HandleMain.
 */
using Net2SrvBase;
using System.Reflection;

namespace App.ServerHost
{
	internal class ServiceProgram : BaseProgram<WebServerSettings>
	{
		private static void Main(string[] args)
		{
			m_logger.Debug(Config.StringTable.Text0());

			BaseProgram<WebServerSettings>.SetService(Assembly.GetExecutingAssembly(), Config.StringTable.Text1(), Config.StringTable.Text1());
			SetLogic(new ServiceLogic());
			HandleMain(args);
		}
	}
}
