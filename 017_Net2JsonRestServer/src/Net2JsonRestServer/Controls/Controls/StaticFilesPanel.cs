using System;
using System.Drawing;
using System.Windows.Forms;
using Net2JsonRestServerMgr.Resources;

namespace ConfigForms
{
    // Page of the static files: whether the service serves files, and the ZIP they come from; asks to check the ZIP (kC)
    public class StaticFilesPanel : PanelBase
    {
        public event EventHandler kC;

        private readonly CheckBox m_serve;
        private readonly TextBox m_zip;

        public StaticFilesPanel(ToolTip tt) : base(Lang.staticFilesSettings)
        {
            m_serve = AddRow(null, new CheckBox { Name = "chkServeStatic", Text = Lang.serveStaticFiles, AutoSize = true });
            m_zip = AddRow(Lang.docRootZipFile, new TextBox { Name = "txtDocRoot", Width = 290 });
            Button browse = AddBeside(new Button { Name = "btnDocRoot", Text = "...", Width = 28, Height = 27 }, 512);
            AddRow(null, new Label { Text = Lang.docRootInfo, Size = new Size(530, 120) }, 220, 120);
            m_serve.CheckedChanged += (s, e) => { m_zip.Enabled = browse.Enabled = m_serve.Checked; kC?.Invoke(this, EventArgs.Empty); };
            m_zip.Leave += (s, e) => kC?.Invoke(this, EventArgs.Empty);
            browse.Click += (s, e) =>
            {
                using (OpenFileDialog dlg = new OpenFileDialog { Filter = "ZIP (*.zip)|*.zip", FileName = m_zip.Text })
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        m_zip.Text = dlg.FileName;
                        kC?.Invoke(this, EventArgs.Empty);
                    }
            };
        }

        // The ZIP of the static files, empty when no files are served
        public string A() { return m_serve.Checked ? m_zip.Text : ""; }
        public bool a() { return m_serve.Checked; }

        public void A(string zip)
        {
            m_zip.Text = zip;
            m_serve.Checked = !string.IsNullOrEmpty(zip);
            m_zip.Enabled = m_serve.Checked;
        }
    }
}
