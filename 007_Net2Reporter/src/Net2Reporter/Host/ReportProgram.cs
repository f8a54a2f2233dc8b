using System.Data.SqlClient;
using System.Reflection;
using Net2SrvBase;
using Net2Reporter.Logic;
using System.Linq;

namespace Net2Reporter.Host
{
	class ReportProgram: BaseProgram<ReportSettings>
	{
		//---- GLOBAL ----
		// --- NEEDED FOR LOG ---
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(Resources.StringTable.GetString2());

		/// <summary>
		/// The service name and logic are registered before HandleMain takes the command-line
		/// arguments.
		/// </summary>
		static void Main(string[] args)
		{
			Log.Debug(Resources.StringTable.GetString0());
			// Set version and servicename
			SetService(Assembly.GetExecutingAssembly(), Resources.StringTable.GetString1(), Resources.StringTable.GetString1());
			// Set program logic class (derived from Net2SrvBase.BaseLogic)
			SetLogic(new ReportLogic());
			// Main function to start the program
			HandleMain(args);
		}
	}

}
