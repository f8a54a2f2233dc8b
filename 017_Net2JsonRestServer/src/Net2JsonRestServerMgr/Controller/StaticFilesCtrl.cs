/*
 * Handles the static-files page, which has one document-root value: Init loads it, WriteSettings
 * stores it and IsChanged compares it. When the panel raises its check event, IsValidDocumentRoot
 * recomputes validity. OnValidityChanged fires only if the cached m_IsValid flag changes. The flag
 * starts as true, so the page counts as valid until the first check.
 */
using Ionic.Zip;
using Net2MgrBase.Controller;
using Net2JsonRestServerMgr.Resources;
using ConfigForms;
using b;
using B;
using System;
using log4net;
using System.Windows.Forms;

namespace Net2JsonRestServerMgr.Controller
{
    public class StaticFilesCtrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("StaticFilesCtrl");

        public event BoolValueChangeHandler OnValidityChanged;

        private StaticFilesPanel m_panel = null;
        private ConfigSettings m_settings = null;

        public bool MustBeConcealed { get; set; }
        private bool m_IsValid = true;

        public StaticFilesCtrl(Form baseForm, ConfigSettings settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new StaticFilesPanel(tooltip);
            m_panel.kC += new EventHandler(HandleCheckDocumentRoot);

            baseForm.Controls.Add(m_panel);
            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;
            m_panel.Visible = false;
        }

        public void WriteSettings()
        {
            m_settings.z();
            m_settings.aA();
            m_settings.r(m_panel.A());
        }

        public void Init()
        {
            m_panel.A(m_settings.ad());
        }

        public void Activate()
        {
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public bool IsValid()
        {
            return m_IsValid;
        }

        public bool IsChanged()
        {
            return m_panel.A() != m_settings.ad();
        }

        protected void HandleValidation(object sender, EventArgs e)
        {
            m_settings.Save();
        }

        private bool IsValidDocumentRoot()
        {
            // The root is checked only when the panel's flag a() is true. Otherwise any value
            // passes, including an empty one.
            if (m_panel.a() == true)
            {
                string documentRoot = m_panel.A();

                // A blank root fails silently. Only a failure to open the archive produces a
                // logged error and a message box.
                if (string.IsNullOrWhiteSpace(documentRoot))
                {
                    return false;
                }

                try
                {
                    // Opening the file with ZipFile.Read and disposing it at once checks only that
                    // it can be read as a zip archive. The empty using block releases the file
                    // again.
                    using (ZipFile.Read(documentRoot))
                    {
                    }
                }
                catch (Exception ex)
                {
                    string msg = string.Format(Lang.invalidZip, documentRoot, ex.Message);
                    m_logger.Error(msg);
                    System.Windows.Forms.MessageBox.Show(msg, Lang.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            return true;
        }

        private void HandleCheckDocumentRoot(object sender, EventArgs eventArgs)
        {
            // A failing zip check shows its message box every time this runs, even when validity
            // was already false and no event is raised.
            bool isValid = IsValidDocumentRoot();

            if(isValid != m_IsValid)
            {
                m_IsValid = isValid;
                if (this.OnValidityChanged != null)
                    this.OnValidityChanged(this, m_IsValid);
            }
        }
    }
}
