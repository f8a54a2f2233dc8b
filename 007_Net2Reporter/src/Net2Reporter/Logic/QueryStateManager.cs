//QueryRun state manager
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Net2Reporter.Logic
{
	/// <summary>
	/// Keeps each query's last run time in a JSON file, loaded once at construction and rewritten
	/// whole on every change.
	/// </summary>
	public class QueryStateManager
	{
		private readonly string _statePath;
		private Dictionary<string, DateTime?> _state;

		public QueryStateManager(string statePath)
		{
			_statePath = statePath;
			Load();
		}

		private void Load()
		{
			// A missing file is created empty, along with its folder, so later saves have a place
			// to write.
			if (!File.Exists(_statePath))
			{
				_state = new Dictionary<string, DateTime?>();
				string folder = Path.GetDirectoryName(_statePath);

				if (!string.IsNullOrEmpty(folder))
				{
					Directory.CreateDirectory(folder);
				}
				Save();
				return;
			}

			try
			{
				string json = File.ReadAllText(_statePath);
				// A JSON null deserializes to null, hence the fallback to an empty map.
				_state = JsonConvert.DeserializeObject<Dictionary<string, DateTime?>>(json)
						 ?? new Dictionary<string, DateTime?>();
			} catch
			{
				// Corrupted file → start fresh
				_state = new Dictionary<string, DateTime?>();
				Save();
			}
		}

		public DateTime? GetLastRun(string queryId)
		{
			return _state.TryGetValue(queryId, out DateTime? lastRun) ? lastRun : null;
		}

		public void SetLastRun(string queryId, DateTime runTime)
		{
			_state[queryId] = runTime;
			Save();
		}

		private void Save()
		{
			// Writing to a side file first means a failed write leaves the existing state file as
			// it was.
			string tempPath = _statePath + ".tmp";
			string json = JsonConvert.SerializeObject(_state, Formatting.Indented);

			File.WriteAllText(tempPath, json);
			File.Copy(tempPath, _statePath, true);
			File.Delete(tempPath);
		}
	}
}
