using System.Drawing;
using System.Windows.Forms;

namespace ADSync.Config
{
    // A page of the manager built in code: the size of the pages, a title, controls placed by position
    public class PanelBase : UserControl
    {
        protected readonly ToolTip m_toolTip;

        public PanelBase(ToolTip toolTip, string title)
        {
            m_toolTip = toolTip;
            Size = new Size(574, 388);
            Font = new Font(StringTables.StringPool.GetString7(), 9F);
            Controls.Add(new Label { Name = "lblTitle", Text = title, AutoSize = true, Font = new Font(StringTables.StringPool.GetString7(), 20F), Location = new Point(12, 4) });
        }

        protected T Add<T>(T control, string name, int x, int y, int width, string text = null, string tip = null) where T : Control
        {
            control.Name = name;
            control.Location = new Point(x, y);
            control.Width = width;
            if (text != null)
                control.Text = text;
            if (tip != null && m_toolTip != null)
                m_toolTip.SetToolTip(control, tip);
            Controls.Add(control);
            return control;
        }
    }
}
