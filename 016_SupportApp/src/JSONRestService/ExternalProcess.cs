/*
 * Launches and stops one child process for a script engine and routes its output to the log. The
 * executable comes from the selected engine type: one of two fixed paths from the string table or,
 * for Custom, the static RuntimePath shared by all instances. Start launches only when no live
 * process exists, logging stdout lines at debug level and stderr lines as errors. Stop kills a
 * running process.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace App.ServerHost
{
	public class ExternalProcess
	{
		public enum ScriptEngineType
		{
			None = 0,
			Builtin = 1,
			Alternate = 2,
			Custom = 3
		}

		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(Config.StringTable.Text26());

		private Process m_process;

		private ScriptEngineType m_runtime = ScriptEngineType.None;

		/// <summary>
		/// Static, so setting it once applies to every instance and to ReadRuntimeVersion.
		/// </summary>
		private static string s_runtimePath;

		private string m_workingDirectory;

		public ScriptEngineType Runtime
		{
			get { return m_runtime; }
			set { m_runtime = value; }
		}

		public string WorkingDirectory
		{
			get { return m_workingDirectory; }
			set { m_workingDirectory = value; }
		}

		public static string RuntimePath
		{
			get { return s_runtimePath; }
			set { s_runtimePath = value; }
		}

		public void Start(string arguments)
		{
			// Does nothing if a process is still running or no engine is selected, so calling
			// Start twice runs only one process.
			if ((m_process == null || m_process.HasExited) && m_runtime != ScriptEngineType.None)
			{
				// Built only for the log line; the process receives the path and the arguments
				// separately.
				string commandLine = string.Join(Config.StringTable.Text17(), ExecutablePath, arguments);
				Logger.Debug(Config.StringTable.Text18() + commandLine + Config.StringTable.Text19());
				m_process = new Process();
				m_process.EnableRaisingEvents = true;
				m_process.Exited += OnProcessExited;
				m_process.StartInfo.FileName = ExecutablePath;
				m_process.StartInfo.Arguments = arguments;
				m_process.StartInfo.UseShellExecute = false;
				m_process.StartInfo.RedirectStandardOutput = true;
				m_process.StartInfo.RedirectStandardError = true;
				m_process.StartInfo.CreateNoWindow = true;
				if (!string.IsNullOrWhiteSpace(WorkingDirectory))
				{
					m_process.StartInfo.WorkingDirectory = WorkingDirectory;
				}
				m_process.OutputDataReceived += OnOutputDataReceived;
				m_process.ErrorDataReceived += OnErrorDataReceived;
				try
				{
					m_process.Start();
				}
				catch
				{
					// On a failed launch the field is cleared so a later Start can try again, and
					// the exception is rethrown.
					m_process = null;
					throw;
				}
				// Asynchronous reading can only begin after Start; from then on the handlers
				// receive each line.
				m_process.BeginOutputReadLine();
				m_process.BeginErrorReadLine();
			}
		}

		private void OnProcessExited(object sender, EventArgs e)
		{
			Logger.Debug(Config.StringTable.Text20());
		}

		public void Stop()
		{
			// Only a live process is killed; one that has already exited stays in m_process until
			// the next Start replaces it.
			if (m_process != null && !m_process.HasExited)
			{
				Logger.Debug(Config.StringTable.Text21());
				m_process.Kill();
				m_process = null;
			}
		}

		private static void OnOutputDataReceived(object sender, DataReceivedEventArgs e)
		{
			// Data is null at end of stream; blank lines are skipped as well.
			if (!string.IsNullOrWhiteSpace(e.Data))
			{
				Logger.Debug(e.Data);
			}
		}

		private static void OnErrorDataReceived(object sender, DataReceivedEventArgs e)
		{
			if (!string.IsNullOrWhiteSpace(e.Data))
			{
				Logger.Error(e.Data);
			}
		}

		/// <summary>
		/// Runs the engine's executable with a single argument from the string table and returns
		/// the first line it prints. It returns null if resolving, starting or reading fails, which
		/// includes the None engine.
		/// </summary>
		public static string ReadRuntimeVersion(ScriptEngineType engine)
		{
			Process process = new Process();
			try
			{
				process.StartInfo.FileName = ResolveExecutable(engine);
				process.StartInfo.Arguments = Config.StringTable.Text22();
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.RedirectStandardOutput = true;
				process.StartInfo.CreateNoWindow = true;
				process.Start();
				using (StreamReader standardOutput = process.StandardOutput)
				{
					return standardOutput.ReadLine();
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		public static string ResolveExecutable(ScriptEngineType engine)
		{
			switch (engine)
			{
			case ScriptEngineType.Builtin:
				return Config.StringTable.Text23();
			case ScriptEngineType.Alternate:
				return Config.StringTable.Text24();
			case ScriptEngineType.Custom:
				return s_runtimePath;
			// None and any value not listed above throw.
			default:
				throw new Exception(string.Format(Config.StringTable.Text25(), engine));
			}
		}

		private string ExecutablePath
		{
			get { return ResolveExecutable(m_runtime); }
		}
	}
}
