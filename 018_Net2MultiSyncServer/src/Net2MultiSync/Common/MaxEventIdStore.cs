/*
 * Keeps one integer event ID in a text file under the given base path and app name. Load returns
 * the stored value, and writes and returns 0 when the file is missing, not an integer or
 * unreadable. Save writes through a temporary file and then moves or swaps it into place, under a
 * lock.
 */
using System;
using System.IO;

namespace Net2MultiSyncServer.DAO
{

    public class MaxEventIdStore
    {
        private readonly string _filePath;
        private readonly object _lock = new object();

        public MaxEventIdStore(string basePath, string appName)
        {
            // The backslash makes Saved and MaxEventID nested folders on Windows.
            string dir = Path.Combine(basePath, appName, @"Saved\MaxEventID");
            Directory.CreateDirectory(dir);
            _filePath = Path.Combine(dir, "MaxEventId.txt");
        }

        public int Load()
        {
            try
            {
                if (!File.Exists(_filePath))
                {
                    File.WriteAllText(_filePath, "0");
                    return 0;
                }

                // Trimming lets a value with surrounding spaces or a trailing newline, such as "
                // 42\n", load as 42.
                string raw = File.ReadAllText(_filePath).Trim();

                if (int.TryParse(raw, out int value))
                    return value;

                // Corrupt file — reset
                File.WriteAllText(_filePath, "0");
                return 0;
            }
            catch
            {
                // Any exception = treat as missing, but do NOT delete the file
                try { File.WriteAllText(_filePath, "0"); } catch { }
                return 0;
            }
        }

        public void Save(int maxEventId)
        {
            lock (_lock)
            {
                string tempPath = _filePath + ".tmp";
                // The whole value goes to the .tmp file first, so the real file only changes once
                // that write is done.
                File.WriteAllText(tempPath, maxEventId.ToString());

                if (!File.Exists(_filePath))
                {
                    // First-time write — no file to replace yet
                    File.Move(tempPath, _filePath);
                }
                else
                {
                    // File.Replace needs an existing destination, hence the check above; null
                    // means no backup copy is kept.
                    File.Replace(tempPath, _filePath, null);
                }
            }
        }
    }
}
