using System;
using System.Drawing;
using System.Windows.Forms;
using Net2JsonRestServerMgr.Resources;

namespace ConfigForms
{
    // One additional user of the REST server: name, password and a button that removes it
    public class UserEntryControl : UserControl
    {
        public event EventHandler ValidityChanged;
        public event EventHandler UserRemoved;

        private readonly TextBox m_name, m_password;

        public UserEntryControl(ToolTip tt)
        {
            Height = 32;
            Controls.Add(new Label { Text = Lang.userName, AutoSize = true, Location = new Point(0, 5) });
            m_name = new TextBox { Name = "txtUserName", Location = new Point(100, 2), Width = 150 };
            Controls.Add(new Label { Text = Lang.password, AutoSize = true, Location = new Point(260, 5) });
            m_password = new TextBox { Name = "txtUserPassword", Location = new Point(350, 2), Width = 120, UseSystemPasswordChar = true };
            Button remove = new Button { Name = "btnRemoveUser", Text = "X", Location = new Point(480, 1), Size = new Size(30, 27) };
            Controls.AddRange(new Control[] { m_name, m_password, remove });
            m_name.TextChanged += (s, e) => ValidityChanged?.Invoke(this, EventArgs.Empty);
            m_password.TextChanged += (s, e) => ValidityChanged?.Invoke(this, EventArgs.Empty);
            remove.Click += (s, e) => UserRemoved?.Invoke(this, EventArgs.Empty);
            tt.SetToolTip(m_name, Lang.ttUser);
            tt.SetToolTip(m_password, Lang.ttPassword);
            tt.SetToolTip(remove, Lang.ttRemoveAdditionalUser);
        }

        public string UserName
        {
            get { return m_name.Text; }
            set { m_name.Text = value; }
        }

        public string Password
        {
            get { return m_password.Text; }
            set { m_password.Text = value; }
        }

        public void DoNameSelect()
        {
            m_name.Focus();
            m_name.SelectAll();
        }
    }
}
