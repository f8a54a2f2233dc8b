using System.Drawing;
using System.Windows.Forms;

namespace Net2Base.Generic
{
    // A message box whose text may be long: shown scrollable in a resizable window (of the given initial size, if any)
    public static class FlexibleMessageBox
    {
        public static int INITIAL_WIDTH = -1;
        public static int INITIAL_HEIGHT = -1;

        public static DialogResult Show(string text)
        {
            return Show(text, "");
        }

        public static DialogResult Show(string text, string caption)
        {
            using (Form form = new Form { Text = caption, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                form.ClientSize = new Size(INITIAL_WIDTH > 0 ? INITIAL_WIDTH : 500, INITIAL_HEIGHT > 0 ? INITIAL_HEIGHT : 200);
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(new TextBox { Text = text, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill });
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                return form.ShowDialog();
            }
        }
    }
}
