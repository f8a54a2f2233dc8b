namespace Net2MgrBase.UI {
    using System.Drawing;
    using System.Windows.Forms;

    // One page of the main form: a title and rows of captioned fields, placed where the pages of every manager sit.
    public class PagePanel : UserControl {
        private int m_nextRow = 64;

        public PagePanel(Form baseForm, string title) {
            Location = new Point(38, 68);
            Size = new Size(574, 388);
            Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Visible = false;
            Controls.Add(new Label { Text = title, AutoSize = true, Font = new Font(FontFamily.GenericSansSerif, 20F), Location = new Point(0, 0) });
            baseForm.Controls.Add(this);
        }

        public T AddRow<T>(string caption, T control, int height = 0) where T : Control {
            if (caption != null)
                Controls.Add(new Label { Text = caption, AutoSize = true, Location = new Point(15, m_nextRow + 3) });
            control.Location = new Point(caption != null ? 200 : 15, m_nextRow);
            if (control is TextBox || control is ComboBox)
                control.Width = 340;
            if (height > 0)
                control.Height = height;
            Controls.Add(control);
            m_nextRow += (height > 0 ? height : 26) + 8;
            return control;
        }
    }
}
