using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace App.Admin
{
	/// <summary>
	/// Reads and writes values of the sub keys of one registry key (e.g. the services key).
	/// </summary>
	public class RegistryStringStore
	{
		private readonly RegistryKey root;
		private readonly string path;

		public RegistryStringStore(RegistryKey root, string path)
		{
			this.root = root;
			this.path = path;
		}

		public List<string> GetList(string subKey, string valueName)
		{
			using (RegistryKey key = root.OpenSubKey(path + "\\" + subKey))
			{
				string[] values = key?.GetValue(valueName) as string[];
				return values == null ? new List<string>() : values.ToList();
			}
		}

		public int GetValue(string subKey, string valueName, int defaultValue)
		{
			using (RegistryKey key = root.OpenSubKey(path + "\\" + subKey))
			{
				object value = key?.GetValue(valueName);
				return value is int ? (int)value : defaultValue;
			}
		}

		public void SetList(string subKey, string valueName, List<string> values)
		{
			using (RegistryKey key = root.CreateSubKey(path + "\\" + subKey))
			{
				key.SetValue(valueName, values.ToArray(), RegistryValueKind.MultiString);
			}
		}

		public void SetValue(string subKey, string valueName, int value)
		{
			using (RegistryKey key = root.CreateSubKey(path + "\\" + subKey))
			{
				key.SetValue(valueName, value, RegistryValueKind.DWord);
			}
		}
	}
}
