using System.Drawing;
using System.Windows.Forms;

namespace Net2Base.Generic
{
    /// <summary>
    /// A message box whose text can be long: resizable, scrollable text, the standard buttons.
    /// </summary>
    public class FlexibleMessageBox : Form
    {
        public static int INITIAL_WIDTH = -1;
        public static int INITIAL_HEIGHT = -1;

        public readonly TextBox MessageText;

        private FlexibleMessageBox(string text, string caption, MessageBoxButtons buttons)
        {
            Text = caption;
            ClientSize = new Size(460, 200);
            StartPosition = FormStartPosition.CenterParent;
            MessageText = new TextBox { Text = text, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, BorderStyle = BorderStyle.None,
                Location = new Point(12, 12), Size = new Size(436, 140), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(MessageText);
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                default: results = new[] { DialogResult.OK }; break;
            }
            for (int i = 0; i < results.Length; i++)
            {
                Button button = new Button { Name = results[i].ToString(), Text = results[i].ToString(), DialogResult = results[i], Size = new Size(90, 28),
                    Location = new Point(358 - 96 * (results.Length - 1 - i), 162), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
                Controls.Add(button);
                if (i == 0)
                    AcceptButton = button;
            }
            ClientSize = new Size(INITIAL_WIDTH > 0 ? INITIAL_WIDTH : 460, INITIAL_HEIGHT > 0 ? INITIAL_HEIGHT : 200);
        }

        public static DialogResult Show(string text)
        {
            return Show(text, "");
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (FlexibleMessageBox box = new FlexibleMessageBox(text, caption, buttons))
            {
                return box.ShowDialog();
            }
        }
    }
}
