/*
 * Manages the list of child Net2 server connections shown in a panel. On construction it loads the
 * connections from settings, gives each one a temporary key from the UniqueKeyProvider instance,
 * keeps them in a dictionary by that key and fills the panel. Adding and editing go through a
 * modal ChildConnectionDialog, whose callbacks reject a host that another entry already uses or
 * that OnCheckSameAsParentHost reports as the parent, and only then update the dictionary and the
 * panel. WriteSettings stores the dictionary values back into settings, and any panel change
 * raises OnValidityChanged.
 */
using SyncSettings;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;
using Net2MultiSyncServer.DAO;
using Net2MultiSyncServerMgr.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Net2MultiSyncServerMgr.Controller
{
    public class Net2ChildsConnectionCtrl : I_Controller
    {
        public event BoolValueChangeHandler OnValidityChanged;

        private ChildConnectionsPanel m_panel;

        private SyncSettingsHost m_net2;
        private SyncSettings2 m_settings;
        
        private int m_net2Port;
        
        /// <summary>
        /// Maps each connection's UniqueTemporaryKey to the connection; the panel's remove and edit
        /// callbacks identify entries by this key.
        /// </summary>
        private Dictionary<int, Net2ChildConnection> m_childConnections;
        private UniqueKeyProvider m_keyProvider;

        private ToolTip m_toolTip;

        public bool MustBeConcealed { get; set; }
        /// <summary>
        /// Optional callback; when it is null, no host is treated as the parent host.
        /// </summary>
        public OnCheckSameAsParentHostType OnCheckSameAsParentHost;

        public Net2ChildsConnectionCtrl(Form baseForm, SyncSettingsHost net2, SyncSettings2 settings, ToolTip toolTip)
        {
            m_net2 = net2;
            m_settings = settings;
            // The port is read once here and passed to every dialog opened later.
            m_net2Port = settings.GetNet2ServerPort();
            m_keyProvider = UniqueKeyProvider.getInstance();
            m_toolTip = toolTip;

            m_panel = new ChildConnectionsPanel(toolTip);
            m_panel.OnEditOrNewClicked += HandleOnEditOrNewClicked;
            m_panel.OnEditClicked += HandleOnEditClicked;
            m_panel.OnRemoveClicked += HandleConnectionRemoved;

            m_panel.OnChange += HandleChange;

            // The dictionary has to be filled before AddChildConnectionsToPanel reads it.
            SetChildConnectionsFromSettings();
            AddChildConnectionsToPanel();

            baseForm.Controls.Add(m_panel);
            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_panel.Visible = false;
        }

        public void Activate()
        {
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public void Init()
        {
        }

        /// <summary>
        /// Reports a change when the counts differ or when any pair at the same position is not
        /// Equals.
        /// </summary>
        public bool IsChanged()
        {
            List<Net2ChildConnection> panelConnections = m_childConnections.Values.ToList();
            List<Net2ChildConnection> settingConnections = m_settings.GetNet2ChildConnections();

            if (panelConnections.Count != settingConnections.Count)
            {
                return true;
            }

            for (int i = 0; i < panelConnections.Count; i++)
            {
                if (!panelConnections[i].Equals(settingConnections[i]))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// True when at least one connection is not disabled; an empty list or a list of only
        /// disabled connections is invalid.
        /// </summary>
        public bool IsValid()
        {
            List<Net2ChildConnection> childConnections = m_childConnections.Values.ToList();

            bool hasValidConnection = false;

            foreach (Net2ChildConnection cc in childConnections)
            {
                if (!cc.IsDisabled)
                {
                    hasValidConnection = true;
                    break;
                }
            }

            return hasValidConnection;
        }

        public void WriteSettings()
        {
            m_settings.SetNet2ChildConnections(m_childConnections.Values.ToList());
        }

        /// <summary>
        /// An unknown key is ignored. The panel's Setup is called only when the last connection is
        /// gone, passing false.
        /// </summary>
        private void HandleConnectionRemoved(int uniqueTemporaryKey)
        {
            if (m_childConnections.ContainsKey(uniqueTemporaryKey))
            {
                m_childConnections.Remove(uniqueTemporaryKey);
            }

            bool hasConnections = m_childConnections.Any();

            if (!hasConnections)
            {
                m_panel.Setup(hostsAvailable: hasConnections);
            }
        }

        /// <summary>
        /// With no stored connections the panel is left as it is and Setup is never called.
        /// </summary>
        private void AddChildConnectionsToPanel()
        {
            bool hasConnections = m_childConnections.Any();

            if (!hasConnections)
            {
                return;
            }

            m_panel.Setup(hasConnections);

            foreach (Net2ChildConnection cc in m_childConnections.Values)
            {
                m_panel.AddConnection(cc);
            }
        }
        /// <summary>
        /// Every loaded connection gets a new key, replacing any UniqueTemporaryKey it already had.
        /// </summary>
        private void SetChildConnectionsFromSettings()
        {
            m_childConnections = new Dictionary<int, Net2ChildConnection>();

            foreach (Net2ChildConnection cc in m_settings.GetNet2ChildConnections())
            {
                cc.UniqueTemporaryKey = GetUniqueTemporaryKey();
                m_childConnections.Add(cc.UniqueTemporaryKey, cc);
            }
        }

        /// <summary>
        /// The dialog receives the port and both callbacks, and each callback's bool result goes
        /// back to it.
        /// </summary>
        private void HandleOnEditOrNewClicked(Net2ChildConnection connection)
        {
            ChildConnectionDialog connectionPanel = new ChildConnectionDialog(m_net2, m_net2Port, connection, m_toolTip);
            connectionPanel.SetOnAddClicked(HandleOnAddClicked);
            connectionPanel.SetOnEditClicked(HandleOnEditClicked);
            connectionPanel.ShowDialog();
        }

        /// <summary>
        /// The key is assigned only after validation, so a rejected connection stays new and can be
        /// offered again.
        /// </summary>
        private bool HandleOnAddClicked(Net2ChildConnection connection)
        {
            bool isValidAdd = ValidateAdd(connection);

            if (isValidAdd)
            {
                connection.UniqueTemporaryKey = GetUniqueTemporaryKey();
                m_childConnections.Add(connection.UniqueTemporaryKey, connection);
                m_panel.AddConnection(connection);
                m_panel.Setup(isValidAdd);
            }

            return isValidAdd;
        }

        private int GetUniqueTemporaryKey()
        {
            return m_keyProvider.GetKey();
        }

        /// <summary>
        /// A connection that is not new is treated as a programming error and throws. Both checks
        /// always run, so a host can produce two error messages in a row.
        /// </summary>
        private bool ValidateAdd(Net2ChildConnection connection)
        {
            bool isValid = true;

            if (!connection.IsNew)
            {
                throw new Exception("Can not add a connection that already has a unique temporary key.");
            }

            if (IsHostKnown(connection))
            {
                ShowError(Lang.msgHostAlreadyAdded);
                isValid = false;
            }

            if (IsParentHost(connection))
            {
                ShowError(Lang.msgHostSameAsParent);
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// The old host is read before the entry is replaced so that the panel can find the row it
        /// showed.
        /// </summary>
        private bool HandleOnEditClicked(Net2ChildConnection connection)
        {
            bool isValidEdit = ValidateEdit(connection);

            if (isValidEdit)
            {
                string oldHost = m_childConnections[connection.UniqueTemporaryKey].Host;
                m_panel.ReplaceConnection(connection, oldHost);
                m_childConnections[connection.UniqueTemporaryKey] = connection;
            }

            return isValidEdit;
        }

        /// <summary>
        /// The edited connection must carry a key already in the dictionary; a new connection or an
        /// unknown key throws.
        /// </summary>
        private bool ValidateEdit(Net2ChildConnection connection)
        {
            bool isValid = true;

            if (connection.IsNew || !m_childConnections.ContainsKey(connection.UniqueTemporaryKey))
            {
                throw new Exception("Can not edit a connection that has not been added.");
            }

            if (IsHostKnown(connection))
            {
                ShowError(Lang.msgHostAlreadyAdded);
                isValid = false;
            }

            if (IsParentHost(connection))
            {
                ShowError(Lang.msgHostSameAsParent);
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// For an edit the connection's own entry is excluded. For example, with k1 "alpha" and k2
        /// "beta", editing k2 to "alpha" is rejected while keeping "beta" is allowed. Matching is
        /// exact, so "Alpha" would not match "alpha".
        /// </summary>
        private bool IsHostKnown(Net2ChildConnection connection)
        {
            string[] hosts;
            if (connection.IsNew)
            {
                hosts = m_childConnections
                    .Select(c => c.Value.Host)
                    .ToArray();
            }
            else
            {
                hosts = m_childConnections
                    .Where(c => c.Key != connection.UniqueTemporaryKey)
                    .Select(c => c.Value.Host)
                    .ToArray();
            }

            return hosts.Contains(connection.Host);
        }

        private bool IsParentHost(Net2ChildConnection connection)
        {
            return OnCheckSameAsParentHost != null && OnCheckSameAsParentHost(connection.Host);
        }

        private void ShowError(string msg)
        {
            MessageBox.Show(msg, Lang.capError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Validity is recomputed and raised on every panel change, even when it has not changed.
        /// </summary>
        private void HandleChange(object sender, EventArgs e)
        {
            OnValidityChanged?.Invoke(this, this.IsValid());
        }

    }
}
