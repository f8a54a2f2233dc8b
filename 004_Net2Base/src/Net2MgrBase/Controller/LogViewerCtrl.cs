namespace Net2MgrBase.Controller {
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using CertificateTools;
    using Net2MgrBase.Resources;

    // Page of the service's log file (<product>.log beside the programs), its latest part.
    public class LogViewerCtrl<TSettings> : PageCtrl<TSettings> where TSettings : ConfigSourceBase {
        private const int MaxShown = 100000;

        private readonly TextBox m_log;

        public LogViewerCtrl(Form baseForm, TSettings settings, ToolTip tooltip) : base(baseForm, settings, Generic_lang.logTitle) {
            m_panel.AddRow(Generic_lang.logFile, new Label { Text = LogPath, Size = new Size(340, 20) });
            Button refresh = m_panel.AddRow(null, new Button { Name = "btnRefresh", Text = Generic_lang.refresh, Width = 120 });
            m_log = m_panel.AddRow(null, new TextBox { Name = "txtLog", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Width = 555, Font = new Font(FontFamily.GenericMonospace, 8F) }, 250);
            refresh.Click += (s, e) => ShowLog();
        }

        public string LogPath {
            get { return m_settings.LogFile(); }
        }

        public string LogText {
            get { return m_log.Text; }
        }

        public override void Init() {
        }

        protected override void Refresh() {
            ShowLog();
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
