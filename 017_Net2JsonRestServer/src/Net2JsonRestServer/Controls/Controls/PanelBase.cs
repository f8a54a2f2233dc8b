using System.Drawing;
using System.Windows.Forms;

namespace ConfigForms
{
    // A page of the manager: its headline and rows of captioned fields, sized like the other pages
    public class PanelBase : UserControl
    {
        private int m_nextRow = 64;

        public PanelBase(string headline)
        {
            Size = new Size(574, 388);
            Font = new Font("Microsoft Sans Serif", 12F);
            Controls.Add(new Label { Text = headline, AutoSize = true, Font = new Font("Microsoft Sans Serif", 26.25F), Location = new Point(12, 4) });
        }

        protected T AddRow<T>(string caption, T control, int left = 220, int height = 0) where T : Control
        {
            if (caption != null)
                Controls.Add(new Label { Text = caption, AutoSize = true, Location = new Point(20, m_nextRow + 3) });
            control.Location = new Point(caption != null ? left : 20, m_nextRow);
            if (height > 0)
                control.Height = height;
            Controls.Add(control);
            m_nextRow += (height > 0 ? height : 27) + 8;
            return control;
        }

        // A control beside the last row
        protected T AddBeside<T>(T control, int left) where T : Control
        {
            Control last = Controls[Controls.Count - 1];
            control.Location = new Point(left, last.Top);
            Controls.Add(control);
            return control;
        }
    }
}
