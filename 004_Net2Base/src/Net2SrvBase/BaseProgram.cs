using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using CertificateTools;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace Net2SrvBase
{
    // Entry of a service program: runs its logic as a Windows service, or in the console when started with "-console"
    public abstract class BaseProgram<TSettings> where TSettings : ConfigSourceBase, new()
    {
        private const string ConsoleArgument = "console";

        protected static readonly ILog m_logger;

        internal static string s_serviceName;
        internal static BaseLogic<TSettings> s_logic;
        private static readonly List<string> s_handledArguments = new List<string>();

        static BaseProgram()
        {
            if (!LogManager.GetRepository().Configured)
            {
                PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
                layout.ActivateOptions();
                RollingFileAppender file = new RollingFileAppender { File = new TSettings().LogFile(), AppendToFile = true, MaximumFileSize = "10MB", MaxSizeRollBackups = 5, Layout = layout };
                file.ActivateOptions();
                ConsoleAppender console = new ConsoleAppender { Layout = layout };
                console.ActivateOptions();
                BasicConfigurator.Configure(file, console);
                LogFiles.ExportDefaultLog();
            }
            m_logger = LogManager.GetLogger(typeof(BaseProgram<>));
        }

        protected static void SetService(Assembly assembly, string serviceName, string displayName, string description = null)
        {
            s_serviceName = serviceName;
            m_logger.InfoFormat("{0} ({1}) version {2}", serviceName, displayName, assembly.GetName().Version);
        }

        protected static void SetLogic(BaseLogic<TSettings> logic)
        {
            s_logic = logic;
        }

        // Value of an argument "-name:value" (or "name=value"), empty when absent
        protected static string GetExtensionArgument(string argName, string[] args)
        {
            foreach (string arg in args)
            {
                string name = arg.TrimStart('-', '/');
                if (name.StartsWith(argName, StringComparison.OrdinalIgnoreCase))
                {
                    s_handledArguments.Add(arg);
                    return name.Substring(argName.Length).TrimStart(':', '=');
                }
            }
            return string.Empty;
        }

        protected static string[] RemoveHandledArguments(string[] args)
        {
            return args.Where(arg => !s_handledArguments.Contains(arg)).ToArray();
        }

        protected static void HandleMain(string[] args)
        {
            if (args.Any(arg => arg.TrimStart('-', '/').Equals(ConsoleArgument, StringComparison.OrdinalIgnoreCase)))
            {
                RunConsole();
            }
            else
            {
                ServiceBase.Run(new ServiceHostBase<TSettings>());
            }
        }

        private static void RunConsole()
        {
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            s_logic.StopRequested += () => stop.Set();
            try
            {
                s_logic.Start();
            }
            catch (Exception ex)
            {
                m_logger.Fatal(s_serviceName + " failed to start", ex);
                Environment.ExitCode = 1;
                return;
            }
            m_logger.Info(s_serviceName + " running, press Ctrl+C to stop");
            WaitForStop(stop);
            s_logic.Stop();
            m_logger.Info(s_serviceName + " stopped");
        }

        internal static void WaitForStop(WaitHandle stop)
        {
            while (!stop.WaitOne(1000) && s_logic.Continue())
            {
            }
        }
    }

    // The Windows service that runs the program's logic when the service manager starts it
    public class ServiceHostBase<TSettings> : ServiceBase where TSettings : ConfigSourceBase, new()
    {
        private readonly ManualResetEvent m_stop = new ManualResetEvent(false);
        private bool m_stopping;

        public ServiceHostBase()
        {
            ServiceName = BaseProgram<TSettings>.s_serviceName;
            BaseProgram<TSettings>.s_logic.StopRequested += () => m_stop.Set();
        }

        protected override void OnStart(string[] args)
        {
            BaseProgram<TSettings>.s_logic.Start();
            new Thread(() => { BaseProgram<TSettings>.WaitForStop(m_stop); if (!m_stopping) Stop(); }) { IsBackground = true }.Start();
        }

        protected override void OnStop()
        {
            m_stopping = true;
            m_stop.Set();
            BaseProgram<TSettings>.s_logic.Stop();
        }
    }
}
