using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Net2MultiSyncServer.DAO;
using Net2MultiSyncServerMgr.Resources;

namespace SyncSettings {
    // Page of the child connections: one row per child (host, notes; edit, disable/enable, remove) and a New button
    public class ChildConnectionsPanel : UserControl {
        public event ConnectionCallbacks.ConnectionAction OnEditOrNewClicked;
        public event ConnectionCallbacks.ConnectionFilter OnEditClicked;
        public event ConnectionCallbacks.ConnectionIndexHandler OnRemoveClicked;
        public event EventHandler OnChange;

        private readonly ToolTip m_toolTip;
        private readonly Label m_noConnections;
        private readonly FlowLayoutPanel m_rows;

        public ChildConnectionsPanel(ToolTip toolTip) {
            m_toolTip = toolTip;
            Size = new Size(574, 388);
            Controls.Add(new Label { Text = Lang.titleNet2ChildConnectionPanel, AutoSize = true, Font = new Font(FontFamily.GenericSansSerif, 20F), Location = new Point(0, 0) });
            GroupBox group = new GroupBox { Name = "gbChildConnections", Text = Lang.gbChildConnections, Location = new Point(0, 50), Size = new Size(560, 330), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            Button btnNew = new Button { Name = "btnNew", Text = Lang.btnNew, Location = new Point(10, 22), Width = 90 };
            btnNew.Click += (s, e) => OnEditOrNewClicked?.Invoke(new Net2ChildConnection());
            m_noConnections = new Label { Name = "lblNoConnections", Text = Lang.lblNoConnections, AutoSize = true, Location = new Point(10, 60) };
            m_rows = new FlowLayoutPanel { Name = "pnlScroll", Location = new Point(10, 55), Size = new Size(540, 265), AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Visible = false };
            group.Controls.AddRange(new Control[] { btnNew, m_noConnections, m_rows });
            Controls.Add(group);
        }

        public void Setup(bool hostsAvailable) {
            m_noConnections.Visible = !hostsAvailable;
            m_rows.Visible = hostsAvailable;
        }

        public void AddConnection(Net2ChildConnection connection) {
            Panel row = new Panel { Size = new Size(515, 48), BorderStyle = BorderStyle.FixedSingle };
            row.Controls.Add(new Label { Name = "lblIPAddress", AutoSize = true, Location = new Point(4, 4) });
            row.Controls.Add(new Label { Name = "lblNotes", AutoSize = true, Location = new Point(4, 24) });
            AddButton(row, "pbEdit", App.Resources.StringTable.GetString31(), Lang.pbEdit, 320, () => OnEditOrNewClicked?.Invoke(Copy(Connection(row))));
            AddButton(row, "pbDisable", App.Resources.StringTable.GetString30(), Lang.pbDisable, 383, () => ToggleDisabled(row));
            AddButton(row, "pbRemove", App.Resources.StringTable.GetString33(), Lang.pbRemove, 446, () => Remove(row));
            Show(row, connection);
            m_rows.Controls.Add(row);
            OnChange?.Invoke(this, EventArgs.Empty);
        }

        public void ReplaceConnection(Net2ChildConnection connection, string oldHost) {
            Panel row = m_rows.Controls.Cast<Panel>().First(r => Connection(r).Host == oldHost);
            Show(row, connection);
            OnChange?.Invoke(this, EventArgs.Empty);
        }

        private void AddButton(Panel row, string name, string text, string toolTip, int x, Action onClick) {
            Button button = new Button { Name = name, Text = text, Location = new Point(x, 10), Size = new Size(58, 24), FlatStyle = FlatStyle.Flat };
            button.Click += (s, e) => onClick();
            m_toolTip.SetToolTip(button, toolTip);
            row.Controls.Add(button);
        }

        private static Net2ChildConnection Connection(Panel row) {
            return (Net2ChildConnection)row.Tag;
        }

        private static void Show(Panel row, Net2ChildConnection connection) {
            row.Tag = connection;
            row.Controls["lblIPAddress"].Text = Lang.lblIPAddressHeader + " " + connection.Host + (connection.IsDisabled ? " " + Lang.disabledInBrackets : "");
            row.Controls["lblIPAddress"].ForeColor = connection.IsDisabled ? SystemColors.GrayText : SystemColors.ControlText;
            row.Controls["lblNotes"].Text = Lang.lblNotesHeader + " " + connection.Notes;
        }

        private void ToggleDisabled(Panel row) {
            Net2ChildConnection changed = Copy(Connection(row));
            changed.IsDisabled = !changed.IsDisabled;
            if (OnEditClicked != null && OnEditClicked(changed)) {
                OnChange?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Remove(Panel row) {
            m_rows.Controls.Remove(row);
            OnRemoveClicked?.Invoke(Connection(row).UniqueTemporaryKey);
            OnChange?.Invoke(this, EventArgs.Empty);
        }

        internal static Net2ChildConnection Copy(Net2ChildConnection c) {
            return new Net2ChildConnection { Host = c.Host, Port = c.Port, AllowSelfSignedCert = c.AllowSelfSignedCert, OperatorName = c.OperatorName, OperatorPassword = c.OperatorPassword, Notes = c.Notes, IsDisabled = c.IsDisabled, UniqueTemporaryKey = c.UniqueTemporaryKey };
        }
    }
}
