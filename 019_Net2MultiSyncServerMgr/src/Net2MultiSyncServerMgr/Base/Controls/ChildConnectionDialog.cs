using System;
using System.Drawing;
using System.Windows.Forms;
using Net2MultiSyncServer.DAO;
using Net2MultiSyncServerMgr.Controller;
using Net2MultiSyncServerMgr.Resources;

namespace SyncSettings {
    // Dialog of one child connection: connect to the host, authenticate the operator, then add it or keep the changes
    public class ChildConnectionDialog : Form {
        private readonly Net2ChildConnection m_connection;
        private readonly int m_port;
        private readonly Net2ConnectionComponentCtrl m_component;
        private readonly TextBox m_host, m_operator, m_password, m_notes;
        private readonly CheckBox m_allowSelfSigned;
        private readonly Button m_authenticate, m_add;
        private ConnectionCallbacks.ConnectionFilter m_onAdd, m_onEdit;

        public ChildConnectionDialog(SyncSettingsHost net2, int port, Net2ChildConnection connection, ToolTip toolTip) {
            m_connection = connection;
            m_port = port;
            m_component = new Net2ConnectionComponentCtrl(net2, port);
            Text = Lang.connectToNet2Form;
            ClientSize = new Size(470, 330);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            GroupBox group = new GroupBox { Name = "gbxConnectionParams", Text = Lang.gbxConnectionParams, Location = new Point(12, 10), Size = new Size(446, 200) };
            m_host = AddRow(group, Lang.lblIPAddressHeader, new TextBox { Name = "tbxNet2Host", Text = connection.Host }, 0);
            m_allowSelfSigned = AddRow(group, "", new CheckBox { Name = "cbAllowSelfSignedCert", Text = Lang.cbAllowSelfSignedCert, AutoSize = true, Checked = connection.AllowSelfSignedCert }, 1);
            Button connect = AddRow(group, "", new Button { Name = "btnConnect", Text = Lang.btnConnect, Width = 120 }, 2);
            m_operator = AddRow(group, Lang.lblOperatorName, new TextBox { Name = "tbxOperatorName", Text = connection.OperatorName }, 3);
            m_password = AddRow(group, Lang.lblPassword, new TextBox { Name = "tbxNet2Password", Text = connection.OperatorPassword, UseSystemPasswordChar = true }, 4);
            m_authenticate = AddRow(group, "", new Button { Name = "btnAuthenticate", Text = Lang.btnAuthenticate, Width = 120, Enabled = false }, 5);
            Controls.Add(group);
            Controls.Add(new Label { Text = Lang.lblNotesHeader, AutoSize = true, Location = new Point(14, 222) });
            m_notes = new TextBox { Name = "tbNotes", Text = connection.Notes, Location = new Point(130, 219), Width = 320 };
            m_add = new Button { Name = "btnAdd", Text = Lang.btnAdd, Location = new Point(250, 290), Width = 100, Enabled = false };
            Button cancel = new Button { Name = "btnCancel", Text = Lang.btnCancel, Location = new Point(360, 290), Width = 100, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { m_notes, m_add, cancel });
            CancelButton = cancel;
            toolTip.SetToolTip(m_host, Lang.tbxIPorHost);
            toolTip.SetToolTip(m_allowSelfSigned, Lang.ttAllowSelfSignedCert);

            connect.Click += (s, e) => m_component.HandleNet2ConnectClicked(m_host.Text.Trim(), m_allowSelfSigned.Checked);
            m_authenticate.Click += (s, e) => m_component.HandleAuthenticateClicked(Result());
            m_add.Click += (s, e) => AddOrEdit();
            m_component.OnConnectionSuccess += (s, e) => m_authenticate.Enabled = true;
            m_component.OnConnectionFailed += (s, e) => { m_authenticate.Enabled = false; m_add.Enabled = false; };
            m_component.OnSignupSuccess += (s, e) => m_add.Enabled = true;
            m_component.OnSignupFailed += (s, e) => m_add.Enabled = false;
            EventHandler changed = (s, e) => { m_authenticate.Enabled = false; m_add.Enabled = false; };
            m_host.TextChanged += changed;
            m_allowSelfSigned.CheckedChanged += changed;
            m_operator.TextChanged += (s, e) => m_add.Enabled = false;
            m_password.TextChanged += (s, e) => m_add.Enabled = false;
        }

        public void SetOnAddClicked(ConnectionCallbacks.ConnectionFilter onAdd) {
            m_onAdd = onAdd;
        }

        public void SetOnEditClicked(ConnectionCallbacks.ConnectionFilter onEdit) {
            m_onEdit = onEdit;
        }

        private static T AddRow<T>(GroupBox group, string caption, T control, int row) where T : Control {
            group.Controls.Add(new Label { Text = caption, AutoSize = true, Location = new Point(10, 27 + row * 28) });
            control.Location = new Point(140, 24 + row * 28);
            if (control is TextBox) control.Width = 290;
            group.Controls.Add(control);
            return control;
        }

        // The connection as entered, on the master's port
        private Net2ChildConnection Result() {
            Net2ChildConnection result = ChildConnectionsPanel.Copy(m_connection);
            result.Host = m_host.Text.Trim();
            result.Port = m_port;
            result.AllowSelfSignedCert = m_allowSelfSigned.Checked;
            result.OperatorName = m_operator.Text;
            result.OperatorPassword = m_password.Text;
            result.Notes = m_notes.Text;
            return result;
        }

        private void AddOrEdit() {
            Net2ChildConnection result = Result();
            ConnectionCallbacks.ConnectionFilter handler = result.IsNew ? m_onAdd : m_onEdit;
            if (handler != null && handler(result)) {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
