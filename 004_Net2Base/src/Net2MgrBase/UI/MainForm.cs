namespace Net2MgrBase.UI {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Net2MgrBase.Resources;

    // The main window of every manager: the pages sit at (38,68); Back, Next, Save and Close below them.
    public class MainForm : Form {
        public readonly Button BackButton, NextButton, SaveButton, CloseButton;
        private readonly ProgressBar m_progress;

        public MainForm() {
            ClientSize = new Size(650, 540);
            StartPosition = FormStartPosition.CenterScreen;
            BackButton = AddButton(Generic_lang.back, 250);
            NextButton = AddButton(Generic_lang.next, 345);
            SaveButton = AddButton(Generic_lang.save, 440);
            CloseButton = AddButton(Generic_lang.close, 535);
            CloseButton.Click += (s, e) => Close();
            m_progress = new ProgressBar { Location = new Point(38, 503), Size = new Size(190, 20), Anchor = AnchorStyles.Bottom | AnchorStyles.Left, Visible = false };
            Controls.Add(m_progress);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;    // grows with a wider font as the pages (designer controls) do
        }

        private Button AddButton(string text, int x) {
            Button b = new Button { Text = text, Location = new Point(x, 500), Size = new Size(90, 28), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.Add(b);
            return b;
        }

        public void EnableNextButton(bool enable) {
            NextButton.Enabled = enable;
        }

        public void ResetProgressBar() {
            m_progress.Value = 0;
            m_progress.Visible = false;
        }

        public void IncreaseProgressBar() {
            m_progress.Visible = true;
            m_progress.Value = Math.Min(m_progress.Value + 1, m_progress.Maximum);
        }

        public void SetProgressBarMaximum(int max) {
            m_progress.Maximum = max;
        }
    }
}
