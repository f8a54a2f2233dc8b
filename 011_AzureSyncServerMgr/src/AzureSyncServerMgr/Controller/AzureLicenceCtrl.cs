/*
 * Builds a hidden LicencePanel on the given form and keeps the licence type shown in it in step
 * with AppSettings2, reporting licence status through I_LicenceControl. The constructor wires the
 * panel's events, Init loads the type, key and info from settings and runs a silent status check,
 * and Activate/DeActivate only toggle visibility. A type change in the panel reloads the key
 * stored for that type, writes the type back to settings, re-checks silently and raises
 * OnLicenceTypeChanged with the type as an int. Loading a new licence file writes settings and
 * checks loudly, so a success box appears when licensed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Net2Base.Generic;
using log4net;
using Net2MgrBase.Controller;
using Net2AzureSyncServerMgr.Resources;
using AzureSyncGui;
using AccessOptions;

namespace Net2AzureSyncServerMgr.Controller
{
    public class AzureLicenceCtrl<T> : I_LicenceController<T> where T : LicenceSettings
    {
        protected static readonly ILog m_logger = LogManager.GetLogger("LicenceHandlerCtrl");

        protected AppSettings2 m_settings;
        protected LicencePanel m_panel;
        protected I_LicenceControl m_licenceController;
        public LicenceKind m_orgLicenceType;
        /// <summary>
        /// Loaded by the field initializer, which runs before the constructor body, so the image is
        /// ready to hand to the panel there.
        /// </summary>
        private Image m_exportLicenceImg = ImageResources.LoadBitmapFive();

        public event IntValueChangeHandler OnLicenceTypeChanged;
        public LicenceKind LicenceType
        {
            get
            {
                // Read from the panel rather than from settings, so it reflects a selection the
                // user has made but that WriteSettings has not yet stored.
                return m_panel.LicenceType;
            }
        }

        public bool MustBeConcealed { get; set; }

        public Image ExportLicenceImageHigh
        {
            get
            {
                return m_exportLicenceImg;
            }
            set
            {
                // Keeps the image so later reads return it, and pushes it onto the panel whenever
                // the panel exists.
                m_exportLicenceImg = value;
                if (m_panel != null)
                {
                    m_panel.ExportLicenceImage = value;
                }
            }
        }

        public AzureLicenceCtrl(Form baseForm, AppSettings2 settings, I_LicenceControl licenceController, ToolTip tooltip)
        {
            m_settings = settings;
            m_licenceController = licenceController;            
            m_panel = new LicencePanel(tooltip);
            
            // Baseline for IsChanged; it is reset on each IsChanged call, not on WriteSettings.
            m_orgLicenceType = m_settings.LicenceType;
            m_panel.LicenceType = m_orgLicenceType;
            m_panel.OnLicenceTypeChanged += HandleLicenceTypeChange;
            m_panel.OnWriteLicenceFile += HandleWriteLicenceFile;
            m_panel.OnNewLicenceFile += HandleLicenceFileValidation;
            m_panel.ExportLicenceImage = m_exportLicenceImg;

            baseForm.Controls.Add(m_panel);
            m_panel.Location = new Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Stays hidden until Activate is called.
            m_panel.Visible = false;
        }

        public void WriteSettings()
        {
            m_settings.LicenceType = m_panel.LicenceType;
            m_logger.DebugFormat("WriteSettings() -> licenceType: {0}.", m_panel.LicenceType);
        }

        public void Init()
        {
            m_panel.LicenceType = m_settings.LicenceType;
            m_panel.LicenceKey = m_settings.GetLicenceKey(m_settings.LicenceType);
            m_panel.LicenceInfo = m_settings.GetLicenceInfo();
            m_panel.IsLicenceKeyModifiable = true;
            m_panel.OnValidation = true;

            // Silent, so opening the panel never pops up the "licensed" message box.
            CheckValidation(true);
        }

        public void Activate()
        {
            m_panel.Visible = true;
            m_logger.Debug("Activated");
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public bool IsValid()
        {
            return true;
        }

        public bool IsChanged()
        {
            // Reports a change only since construction or the previous call, then rebases; two
            // calls in a row with no edit in between return true, then false.
            bool retVal = m_orgLicenceType != m_panel.LicenceType;
            m_orgLicenceType = m_panel.LicenceType;
            m_logger.DebugFormat("IsChanged() -> {0}.", retVal);
            return retVal;
        }

        private void HandleValidation(object sender, System.EventArgs e)
        {
            WriteSettings();
            CheckValidation(false);
        }
        
        private void HandleLicenceTypeChange(object sender, System.EventArgs e)
        {
            // The key is swapped for the one stored under the newly chosen type before that type
            // is written back, so panel key and type stay paired.
            m_panel.LicenceKey = m_settings.GetLicenceKey(m_panel.LicenceType);
            WriteSettings();
            CheckValidation(true);
            OnLicenceTypeChanged?.Invoke(this, (int)LicenceType);
        }

        private void HandleLicenceFileValidation(object sender, System.EventArgs e)
        {
            WriteSettings();
            CheckValidation(false);
        }

        private void CheckValidation(bool silent)
        {
            LicenceKind licenceType = LicenceType;
            m_logger.DebugFormat("Licence: {0}.", licenceType);
            string info = "";
            // Checks the type currently selected in the panel; the panel's status text is set on
            // every path.
            if (m_licenceController.IsLicensed(licenceType))
            {
                string tip = m_licenceController.GetLicenceTypeAsString();
                DateTime? expDate = m_licenceController.GetLicenceExpirationDate();
                // When licensed but no expiration date is returned, info stays empty, so the
                // status line is blank rather than "not licensed".
                if (expDate != null)
                    info = string.Format("{0} - {1} {2} {3:yyyy-MM-dd}", tip.ToString(),  Generic_lang.licenced, Generic_lang.ExpirationDate, expDate.Value);

                // Only the non-silent path, reached from a new licence file, shows the success
                // box; a failed check never shows a box.
                if (! silent)
                {
                    FlexibleMessageBox.Show(Generic_lang.appIsLicenced, Generic_lang.mbSuccess, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                m_logger.Debug("Licence is valid.");
            }
            else
            {
                info = Generic_lang.notLicenced;
                m_logger.Debug("Licence is invalid.");
            }
            m_panel.LicenceStatus = info;
        }

        private void HandleWriteLicenceFile(string path)
        {
            try
            {
                // Any exception from writing the file is logged and shown to the user and not
                // rethrown.
                LicenceFileWriter<AppSettings2>.WriteLicenceFile(m_settings, m_panel.LicenceType, path);
                FlexibleMessageBox.Show(Generic_lang.licenceFileWritten + ": "+ path, Generic_lang.mbSuccess, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (System.Exception e)
            {
                m_logger.Error("Problem creating licence file: "+ e.Message);
                FlexibleMessageBox.Show(e.Message, Generic_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
