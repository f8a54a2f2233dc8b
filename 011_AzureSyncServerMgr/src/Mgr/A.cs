/*
 * Pairs a timezone id with its display name, and offers helpers that pause layout, repaint in one
 * pass and turn on double buffering for any control.
 */
using System.Reflection;
using System.Windows.Forms;

namespace A
{
    // A Net2 timezone as the sync timing page lists it
    public class SyncTimezone
    {
        private readonly int m_id;
        private readonly string m_name;

        public SyncTimezone(int id, string name)
        {
            m_id = id;
            m_name = name;
        }

        public int GetId()
        {
            return m_id;
        }

        /// <summary>
        /// List controls such as ComboBox show an item's ToString, so only the name is displayed
        /// while GetId stays available.
        /// </summary>
        public override string ToString()
        {
            return m_name;
        }
    }

    // Less flicker while many rows are added to a panel
    public static class LayoutHelper
    {
        public static void SuspendControlPainting(Control control)
        {
            control.SuspendLayout();
        }

        public static void ResumeControlPainting(Control control)
        {
            control.ResumeLayout(true);
            // Invalidate(true) repaints the control and all its children once the batch of changes
            // is done.
            control.Invalidate(true);
        }

        public static void EnableDoubleBuffering(Control control)
        {
            // DoubleBuffered is protected on Control, so it is set through reflection with
            // NonPublic binding.
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, true, null);
        }
    }
}
