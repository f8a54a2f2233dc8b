/*
 * Serves files from a zip archive. Load records the entry names once, HasEntry checks a name
 * against that list, and ReadEntry reopens the archive to extract one entry's bytes. Load must
 * succeed before HasEntry is used, since the name list is only set there.
 */
using Ionic.Zip;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;

namespace App.ServerHost
{
	public class ZipResourceStore
	{
		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(Config.StringTable.Text138());

		private string m_zipPath;

		private List<string> m_entries;

		public ZipResourceStore(string zipPath)
		{
			m_zipPath = zipPath;
		}

		public bool Load()
		{
			// A missing file or an unreadable archive is logged and reported as false, not thrown.
			if (!File.Exists(m_zipPath))
			{
				Logger.ErrorFormat(Config.StringTable.Text132(), m_zipPath);
				return false;
			}
			try
			{
				m_entries = ListEntries();
			}
			catch (Exception ex)
			{
				Logger.ErrorFormat(Config.StringTable.Text133(), ex.Message);
				return false;
			}
			Logger.InfoFormat(Config.StringTable.Text134(), m_entries.Count);
			return true;
		}

		public bool HasEntry(string path)
		{
			return m_entries.Contains(path);
		}

		public byte[] ReadEntry(string path)
		{
			try
			{
				// The path is split so the selection looks for the file name inside that
				// directory; the first match is returned whole.
				string directoryName = Path.GetDirectoryName(path);
				string fileName = Path.GetFileName(path);
				using (ZipFile zipFile = ZipFile.Read(m_zipPath))
				{
					foreach (ZipEntry entry in zipFile.SelectEntries(fileName, directoryName))
					{
						using (MemoryStream memoryStream = new MemoryStream())
						{
							entry.Extract(memoryStream);
							return memoryStream.ToArray();
						}
					}
				}
				return null;
			}
			catch
			{
				// Any read failure is logged at debug level and gives null.
				Logger.Debug(string.Format(Config.StringTable.Text135(), m_zipPath));
				return null;
			}
		}

		private List<string> ListEntries()
		{
			List<string> list = new List<string>();
			using (ZipFile zipFile = ZipFile.Read(m_zipPath))
			{
				// Only entries matching the string-table selection are listed.
				foreach (ZipEntry entry in zipFile.SelectEntries(Config.StringTable.Text136()))
				{
					Logger.InfoFormat(Config.StringTable.Text137(), entry.FileName);
					list.Add(entry.FileName);
				}
				return list;
			}
		}
	}
}
