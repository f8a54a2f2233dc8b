/*
 * Shows an AccessLevelPanel on the host form that chooses between individual and global access
 * levels and toggles hash-code-only checking, and keeps those two choices in step with
 * SyncSettings. Init allows individual levels only for an Ultimate licence. Each panel change
 * notification is passed on to OnUseGlobalAccessLevelChanged listeners with this controller as
 * sender.
 */
using log4net;
using Net2MgrBase.Controller;
using System.Drawing;
using System.Windows.Forms;
using ADSync.Config;

namespace Net2ADSyncServerMgr.Controller
{
    public class AccessLevelTypeSelectionCtrl : I_Controller
    {
        public event BoolValueChangeHandler OnUseGlobalAccessLevelChanged;

        private bool m_isUltimate = false;
        private SyncSettings m_settings;
        private AccessLevelPanel m_panel;

        /// <summary>
        /// Write-only property that pushes the licence state to the panel only when it differs from
        /// the cached value.
        /// </summary>
        public bool IsUltimate
        {
            set
            {
                if (this.m_isUltimate != value)
                {
                    this.m_panel.IndividualAllowed = value;
                    this.m_isUltimate = value;
                }
            }
        }

        public bool UseIndividualAccessLevels
        {
            get
            {
                return (this.m_panel.IndividualAccess);
            }
        }

        public bool MustBeConcealed
        {
            get;
            set;
        } = false;

        public AccessLevelTypeSelectionCtrl(Form baseForm, SyncSettings settings, ToolTip tooltip)
        {
            this.m_settings = settings;
            this.m_panel = new AccessLevelPanel(tooltip);
            baseForm.Controls.Add(
                m_panel
            );

            this.m_panel.Location = new Point(38, 68);
            this.m_panel.Anchor = ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                         | AnchorStyles.Left )
                        | AnchorStyles.Right );

            this.m_panel.Visible = false;
            // Subscribed once here, so HandleUseGlobalALsChanged relays every later panel change.
            this.m_panel.ChangeHandler += HandleUseGlobalALsChanged;
        }

        public void Activate()
        {
            this.m_panel.Visible = true;
        }

        public void DeActivate()
        {
            this.m_panel.Visible = false;
        }

        public void Init()
        {
            // Assigns the field directly and then updates the panel, because the IsUltimate setter
            // would skip the panel whenever the new value equals the cached one, as it does for a
            // non-Ultimate licence on the first call.
            this.m_isUltimate = m_settings.LicType == LicenceLevel.Ultimate;
            this.m_panel.IndividualAllowed = this.m_isUltimate;
            this.m_panel.IndividualAccess = this.m_settings.GetUseIndividualAccessLevels();
            this.m_panel.HashCheck = this.m_settings.GetCheckHashCodesOnly();
        }

        /// <summary>
        /// Compares only the two panel values with their stored counterparts; MustBeConcealed is
        /// not considered.
        /// </summary>
        public bool IsChanged()
        {
            return ( (this.m_settings.GetUseIndividualAccessLevels() != this.m_panel.IndividualAccess) 
                     || 
                     ( this.m_settings.GetCheckHashCodesOnly() != this.m_panel.HashCheck ) 
                   );
        }

        public bool IsValid()
        {
            return true;
        }

        public void WriteSettings()
        {
            // When MustBeConcealed is set, individual access levels are stored as off whatever the
            // panel shows.
            this.m_settings.SetUseIndividualAccessLevels(!this.MustBeConcealed && this.m_panel.IndividualAccess);
            this.m_settings.SetCheckHashCodesOnly(this.m_panel.HashCheck);
            // The individual-levels flag is read back from settings, so the log shows the value
            // actually stored rather than the checkbox.
            m_logger.InfoFormat("Writing use Individual access levels: {0}, check hashcodes only: {1}",
                (this.m_settings.GetUseIndividualAccessLevels() ? "YES" : "NO"),
                (this.m_panel.HashCheck ? "YES" : "NO")
            );
        }

        private static readonly ILog m_logger = LogManager.GetLogger("ALTypeSelCtrl");

        private void HandleUseGlobalALsChanged(object sender, bool useGlobalALs)
        {
            OnUseGlobalAccessLevelChanged?.Invoke(this, useGlobalALs);
        }
    }
}
