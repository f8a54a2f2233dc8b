using System;
using System.Collections.Generic;

namespace ADSync.Config
{
    // Licence levels of the manager's licence checks
    public enum LicenceLevel
    {
        IP,
        Basic,
        BLUE,
        CABLE,
        Ultimate
    }

    public class DataAccessException : Exception
    {
        public DataAccessException(string message) : base(message) { }
    }

    public class DeadlockException : DataAccessException
    {
        public DeadlockException(string message) : base(message) { }
    }

    // The AD-to-Net2 field links the evaluation works with
    public static class LinkedFieldRegistry
    {
        private static List<string[]> s_linkedFields = new List<string[]>();

        public static void SetLinkedFieldList(List<string[]> fields) { s_linkedFields = fields ?? new List<string[]>(); }

        public static IEnumerable<string[]> GetLinkedFields() { return s_linkedFields; }
    }

    // A photo found in AD: its bytes, MD5 sum and whether it is to be ignored
    public class PhotoInfo
    {
        public byte[] Photo { get; private set; }
        public string MD5Sum { get; private set; }
        public bool Checked { get; set; }

        public PhotoInfo(byte[] photo, string md5, bool isChecked)
        {
            Photo = photo;
            MD5Sum = md5;
            Checked = isChecked;
        }
    }

    // Scope of a grid refill: the wait cursor while the grid is rebuilt
    public sealed class GridRefreshScope : IDisposable
    {
        private readonly System.Windows.Forms.Cursor m_cursor = System.Windows.Forms.Cursor.Current;

        public GridRefreshScope() { System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor; }

        public void Dispose() { System.Windows.Forms.Cursor.Current = m_cursor; }
    }
}
