/*
 * Starts the AdSync host: two extension values taken from the arguments are appended to the
 * service's own and opposite mutex names, AdSyncService is set as the logic, and the reduced
 * argument list goes to HandleMain.
 */
using B;
using Net2SrvBase;
using System.Reflection;

namespace AdSync
{
	public class HostProgram : BaseProgram<AdSyncSettings>
	{
		private static readonly log4net.ILog _Log = log4net.LogManager.GetLogger(Constants._programName);

		static void Main(string[] args)
		{
			Start(args);
		}

		public static void Start(string[] args)
		{
			string mutexExt     = GetExtensionArgument(Constants._mutexArgument, args);
			string mutexOppExt  = GetExtensionArgument(Constants._mutexOpponentArgument, args);
			// HandleMain receives this reassigned array, not the original args.
			args			    = RemoveHandledArguments(args);

			BaseSettingsStore.MutexExt = mutexExt;

			SetService(Assembly.GetExecutingAssembly(), Constants._mutex + mutexExt, Constants._oppositeMutex + mutexOppExt);
			SetLogic(new AdSyncService());
			HandleMain(args);
		}
	}

	public class DefaultHandler : ServiceHostBase<AdSyncSettings>
	{
	}
}
