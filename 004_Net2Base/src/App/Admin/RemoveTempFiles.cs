using log4net;

using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows.Forms;
using App.Strings;

namespace App.Admin
{
	/// <summary>
	/// Clase que se encarga de borrar los ficheros temporales
	/// antiguos. Se activa periódicamente mediante un timer y
	/// busca en la carpeta TEMP del usuario los ficheros cuyo
	/// nombre coincide con el patrón "tmp{Hex}+.tmp".
	/// Esta clase solo elimina ficheros con
	/// una antiguedad superior a 5 minutos.
	/// </summary>
	public class TempFileCleaner
	{
		private static readonly ILog Log = LogManager.GetLogger(StringTable.GetString143());

		/// <summary>
		/// Patrón de los nombres de ficheros que se eliminan.
		/// </summary>
		private const string FileNamePattern = "^tmp([A-Fa-f0-9])+[.]tmp$";

		/// <summary>
		/// Tiempo de antiguedad en segundos a partir del cual borramos un fichero,
		/// es decir mayor que 300 segundos.
		/// </summary>
		private const int MinAgeSeconds = 5 * 60;

		/// <summary>
		/// Objeto único de esta clase.
		/// </summary>
		private static TempFileCleaner instance = null;

		/// <summary>
		/// Ruta de la carpeta de los ficheros a borrar.
		/// </summary>
		private String tempPath;

		/// <summary>
		/// Timer que activa el proceso de eliminación.
		/// </summary>
		private System.Timers.Timer timer;

		/// <summary>
		/// Indica si se está ejecutando el proceso.
		/// </summary>
		private volatile bool running;

		#region Private constructor for singleton
		/// <summary>
		/// Constructor privado por ser esta clase un Singleton.
		/// </summary>
		private TempFileCleaner() 
		{

			// Inicializamos parámetros
			tempPath = Path.GetTempPath();
			// Fires every 300000 ms, the same 5 minutes as MinAgeSeconds; Elapsed runs on a pool
			// thread, so it can overlap a direct CleanUp call.
			timer = new System.Timers.Timer(5 * 60 * 1000);
			timer.Elapsed += 
				new ElapsedEventHandler(OnTimerElapsed);

			Log.InfoFormat(StringTable.GetString140(), tempPath);
			Log.InfoFormat(StringTable.GetString141(), MinAgeSeconds);
		}
		#endregion

		#region Singleton

		/// <summary>
		/// Devuelve el objeto único asociado a la clase TempFileCleaner.
		/// </summary>
		public static TempFileCleaner GetInstance
		{
			get
			{
				// Creamos el objeto
				if (TempFileCleaner.instance == null) 
				{
					TempFileCleaner.instance = new TempFileCleaner();
				}
				return TempFileCleaner.instance;
			}
		}

		#endregion Singleton

		/// <summary>
		/// Inicia la eliminación de archivos temporales.
		/// </summary>
		public void Start() 
		{
			// After Stop the timer is null, so this instance can only log an error and never
			// restarts.
			if (this.timer != null) {
				Log.Info(StringTable.GetString134());
				this.timer.Enabled = true;
			} 
			else 
			{
				Log.Error(StringTable.GetString135());
			}
		}

		/// <summary>
		/// Detiene la eliminación de archivos temporales.
		/// </summary>
		public void Stop()
		{
			if (this.timer != null) 
			{
				Log.Info(StringTable.GetString136());
				this.timer.Enabled = false;
				this.timer.Dispose();
				this.timer = null;
			}
		}

		/// <summary>
		/// Lanza la llamada a <code>CleanUp()</code>
		/// a modo de manejador del evento del Timer.
		/// </summary>
		private void OnTimerElapsed(Object sender, ElapsedEventArgs args) 
		{
			// An overlapping run is only logged; CleanUp still starts.
			if (this.running) {
				Log.Warn(StringTable.GetString137());
			}
			CleanUp(null);
		}
		/// <summary>
		/// Elimina aquellos ficheros temporales cuya antiguedad
		/// supera los 5 minutos.
		/// </summary>
		public void CleanUp(ProgressHandler handler = null)
		{
			running = true;
			try 
			{
				List<String> files = GetFilesToRemove();
				Int32 processed = 0;
				Int32 total = files.Count;
				Int32 lastProgress = 0;

				foreach (String fileName in files) 
				{
					String fullPath = Path.Combine(this.tempPath, fileName);
					// Per-file errors, such as a locked or already deleted file, are swallowed so
					// the remaining files are still checked; such files do not count toward
					// progress.
					try 
					{
						DateTime lastWrite = File.GetLastWriteTime(fullPath);
						Double ageSeconds = (DateTime.Now - lastWrite).TotalSeconds;
						// Strictly greater: a file exactly 300 seconds old is kept until the next
						// run.
						if (ageSeconds > MinAgeSeconds) 
						{
							File.Delete(fullPath);
							Log.DebugFormat(StringTable.GetString138(), ageSeconds, fullPath);
						}
						processed++;

						if (handler != null)
						{
							// Handler exceptions are swallowed so a failing callback never stops
							// deletion.
							try 
							{
								// Checked files over matching files, truncated: with 3 files, the
								// first gives 33. The handler only hears changes, and the loop
								// never runs when total is 0, so there is no division by zero.
								Int32 progress = (Int32)Math.Truncate(100.0 * processed / total);
								if (progress != lastProgress)
								{
									lastProgress = progress;
									handler.Invoke(lastProgress);
								}
							} 
							catch (Exception) {}
						}
					} 
					catch (Exception) {}
				}
			} 
			catch (Exception ex) 
			{
				Log.ErrorFormat(StringTable.GetString139(), ex.StackTrace);
			}

			// Reached even when listing fails, because the outer catch takes every exception.
			running = false;
		}

		/// <summary>
		/// Devuelve los nombres de los ficheros temporales que 
		/// se van a eliminar.
		/// </summary>
		private List<String> GetFilesToRemove() 
		{
			// Top-level files only; names are kept and rejoined to tempPath before deletion.
			String[] paths = Directory.GetFiles(this.tempPath);
			List<String> result = new List<String>();

			foreach (String filePath in paths) 
			{
				String fileName = Path.GetFileName(filePath);
				if (Regex.Match(fileName, StringTable.GetString142()).Success) 
				{
					result.Add(fileName);
				}
			}

			return result;
		}
	}
}
