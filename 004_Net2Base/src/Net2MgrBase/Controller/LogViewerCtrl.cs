namespace Net2MgrBase.Controller {
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using CertificateTools;
    using Net2MgrBase.Resources;
    using Net2MgrBase.UI;

    // Page of the service's log file (<product>.log beside the programs), its latest part.
    public class LogViewerCtrl<TSettings> : I_Controller where TSettings : ConfigSourceBase {
        private const int MaxShown = 100000;

        private readonly TSettings m_settings;
        private readonly PagePanel m_panel;
        private readonly TextBox m_log;

        public LogViewerCtrl(Form baseForm, TSettings settings, ToolTip tooltip) {
            m_settings = settings;
            m_panel = new PagePanel(baseForm, Generic_lang.logTitle);
            m_panel.AddRow(Generic_lang.logFile, new Label { Text = LogPath, Size = new Size(340, 20) });
            Button refresh = m_panel.AddRow(null, new Button { Name = "btnRefresh", Text = Generic_lang.refresh, Width = 120 });
            m_log = m_panel.AddRow(null, new TextBox { Name = "txtLog", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Width = 555, Font = new Font(FontFamily.GenericMonospace, 8F) }, 250);
            refresh.Click += (s, e) => ShowLog();
        }

        public bool MustBeConcealed { get; set; }

        public string LogPath {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_settings.A() + ".log"); }
        }

        public string LogText {
            get { return m_log.Text; }
        }

        public void Init() {
        }

        public void Activate() {
            ShowLog();
            m_panel.Visible = true;
        }

        public void DeActivate() {
            m_panel.Visible = false;
        }

        public bool IsValid() {
            return true;
        }

        public bool IsChanged() {
            return false;
        }

        public void WriteSettings() {
        }

        private void ShowLog() {
            if (!File.Exists(LogPath)) {
                m_log.Text = "";
                return;
            }
            using (FileStream fs = new FileStream(LogPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (StreamReader reader = new StreamReader(fs)) {
                fs.Seek(Math.Max(0, fs.Length - MaxShown), SeekOrigin.Begin);
                m_log.Text = reader.ReadToEnd().Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
                m_log.SelectionStart = m_log.TextLength;
                m_log.ScrollToCaret();
            }
        }
    }
}
