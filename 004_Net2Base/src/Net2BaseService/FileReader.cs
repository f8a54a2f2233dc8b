/*
 * Reads a whole file into memory and builds one string from table text, a value resolved from the
 * file's extension and the file bytes passed through Base64Codec.A. ToDataUri leaves the reading
 * to TryReadFile, which logs each outcome and reports failure through its return value instead of
 * throwing, so ToDataUri returns null whenever reading fails.
 */
namespace AcuClient
{
    using log4net;
    using System;
    using System.IO;
    using App.Strings;

    public static class FileReader
    {
        private static readonly ILog Log = LogManager.GetLogger(StringTable.GetString596());

        public static string ToDataUri(string path)
        {
            byte[] data;

            // A null or empty path returns null before TryReadFile runs, so that case is neither
            // logged nor read.
            if (!string.IsNullOrEmpty(path) && TryReadFile(path, out data))
            {
                FileInfo file = new FileInfo(path);
                string mimeType = NameResolver.ResolveName(file.Extension);
                return StringTable.GetString242() + mimeType + StringTable.GetString592() + Base64Codec.A(data);
            }
            return null;
        }

        public static bool TryReadFile(string path, out byte[] data)
        {
            data = null;

            // File.Exists is false for a missing file and also for a null or malformed path, so
            // those cases log a warning instead of throwing.
            if (!File.Exists(path))
            {
                Log.WarnFormat(StringTable.GetString593(), path);
                return false;
            }

            try
            {
                data = File.ReadAllBytes(path);
                Log.DebugFormat(StringTable.GetString594(), path);
            }
            catch (Exception ex)
            {
                // A read error, such as a locked file or one removed after the existence check, is
                // logged with its message and gives false, with data left null.
                Log.ErrorFormat(StringTable.GetString595(), path, ex.Message);
                return false;
            }
            return true;
        }
    }
}
