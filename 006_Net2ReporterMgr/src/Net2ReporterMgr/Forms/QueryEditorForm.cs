namespace Net2ReporterMgr.Dialogs {
    using Net2Reporter.DAOs;
    using Net2ReporterMgr.Resources;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    // Editor of one query: text, data period, schedule, output folder and mail; Save writes into the given definition.
    public class QueryEditorForm : Form {

        public delegate void QueryRunCallback(string query);
        public event QueryRunCallback RunHandler;

        private QueryDefinition m_query;
        private List<QueryDefinition> m_all;
        private int m_nextRow = 12;

        private TextBox txtId, txtQuery, txtOutput, txtContacts;
        private CheckBox chkEnabled, chkMail;
        private ComboBox cmbPeriod, cmbType, cmbDayOfWeek, cmbDayOfMonth;
        private DateTimePicker dtpTime;
        private Label lblResult;
        private Button btnSave;

        public QueryEditorForm(ToolTip tooltip, QueryDefinition query, List<QueryDefinition> all, bool mailEnabled) {
            m_query = query;
            m_all = all;
            Text = Lang.QueryValue;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 560);

            txtId = AddRow(Lang.QueryId, new TextBox { Name = "txtId", Text = query.Id }, tooltip, Lang.QueryIdTooltip);
            chkEnabled = AddRow(Lang.Enabled, new CheckBox { Name = "chkEnabled", Checked = query.Enabled }, tooltip, null);
            txtQuery = AddRow(Lang.QueryValue, new TextBox { Name = "txtQuery", Text = query.QueryText, Multiline = true, ScrollBars = ScrollBars.Vertical, Height = 100 }, tooltip, Lang.QueryValueTooltip);
            Button btnValidate = AddRow(null, new Button { Name = "btnValidate", Text = Lang.Validate, Width = 100 }, tooltip, Lang.ValidateTooltip);
            lblResult = new Label { Name = "lblResult", Location = new Point(250, btnValidate.Top + 4), Size = new Size(300, 40) };
            Controls.Add(lblResult);
            m_nextRow += 16;
            cmbPeriod = AddRow(Lang.DataPeriod, NewCombo("cmbPeriod", new object[] { "" }.Concat(Enum.GetNames(typeof(Period)))), tooltip, Lang.DataPeriodTooltip);
            cmbType = AddRow(Lang.ScheduleType, NewCombo("cmbType", Enum.GetNames(typeof(ScheduleType))), tooltip, Lang.ScheduleTypeTooltip);
            dtpTime = AddRow(Lang.ScheduleTime, new DateTimePicker { Name = "dtpTime", Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true, Width = 100 }, tooltip, null);
            cmbDayOfWeek = AddRow(Lang.DayOfWeek, NewCombo("cmbDayOfWeek", new object[] { "" }.Concat(Enum.GetNames(typeof(DayOfWeek)))), tooltip, null);
            cmbDayOfMonth = AddRow(Lang.DayOfMonth, NewCombo("cmbDayOfMonth", new object[] { "" }.Concat(Enumerable.Range(1, 31).Select(d => d.ToString()))), tooltip, null);
            txtOutput = AddRow(Lang.OutputPath, new TextBox { Name = "txtOutput", Text = query.Output?.Path, Width = 240 }, tooltip, null);
            Button btnBrowse = new Button { Text = Lang.Browse, Location = new Point(txtOutput.Right + 8, txtOutput.Top - 2), Width = 92 };
            Controls.Add(btnBrowse);
            chkMail = AddRow(Lang.SendMail, new CheckBox { Name = "chkMail", Checked = query.MailResult, Enabled = mailEnabled }, tooltip, mailEnabled ? null : Lang.ConfigureMailTooltip);
            txtContacts = AddRow(Lang.ContactList, new TextBox { Name = "txtContacts", Text = query.Contacts }, tooltip, Lang.SendToTooltip);

            btnSave = new Button { Name = "btnSave", Text = Lang.Save, Location = new Point(360, 520), Width = 90 };
            Button btnCancel = new Button { Text = Lang.Cancel, Location = new Point(460, 520), Width = 90, DialogResult = DialogResult.Cancel };
            Controls.Add(btnSave);
            Controls.Add(btnCancel);
            AcceptButton = btnSave;
            CancelButton = btnCancel;

            Schedule sc = query.Schedule ?? new Schedule();
            cmbPeriod.SelectedIndex = query.Period.HasValue ? (int)query.Period.Value + 1 : 0;
            cmbType.SelectedIndex = (int)sc.Type;
            dtpTime.Value = DateTime.Today + sc.Time;
            cmbDayOfWeek.SelectedIndex = sc.DayOfWeek.HasValue ? (int)sc.DayOfWeek.Value + 1 : 0;
            cmbDayOfMonth.SelectedIndex = sc.DayOfMonth ?? 0;

            btnValidate.Click += OnValidateClicked;
            btnBrowse.Click += OnBrowseClicked;
            btnSave.Click += OnSaveClicked;
            cmbType.SelectedIndexChanged += (s, e) => UpdateState();
            chkMail.CheckedChanged += (s, e) => UpdateState();
            txtId.TextChanged += (s, e) => UpdateState();
            UpdateState();
        }

        private T AddRow<T>(string caption, T control, ToolTip tooltip, string tip) where T : Control {
            if (caption != null)
                Controls.Add(new Label { Text = caption, AutoSize = true, Location = new Point(12, m_nextRow + 3) });
            control.Location = new Point(140, m_nextRow);
            if (control is TextBox && control.Width < 200)
                control.Width = 410;
            Controls.Add(control);
            if (tip != null)
                tooltip.SetToolTip(control, tip);
            m_nextRow += control.Height + 8;
            return control;
        }

        private static ComboBox NewCombo(string name, IEnumerable<object> items) {
            ComboBox cmb = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            cmb.Items.AddRange(items.ToArray());
            return cmb;
        }

        // Day fields follow the schedule type; Save needs an id that no other query has
        private void UpdateState() {
            cmbDayOfWeek.Enabled = cmbType.SelectedIndex == (int)ScheduleType.Weekly;
            cmbDayOfMonth.Enabled = cmbType.SelectedIndex == (int)ScheduleType.Monthly;
            txtContacts.Enabled = chkMail.Checked;
            string id = txtId.Text.Trim();
            btnSave.Enabled = id.Length > 0 && !m_all.Any(q => q != m_query && q.Id == id);
        }

        private void OnValidateClicked(object sender, EventArgs e) {
            try {
                RunHandler?.Invoke(txtQuery.Text);
                lblResult.ForeColor = Color.DarkGreen;
                lblResult.Text = "OK";
            } catch (Exception ex) {
                lblResult.ForeColor = Color.DarkRed;
                lblResult.Text = ex.Message;
            }
        }

        private void OnBrowseClicked(object sender, EventArgs e) {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog { SelectedPath = txtOutput.Text }) {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtOutput.Text = dlg.SelectedPath;
            }
        }

        private void OnSaveClicked(object sender, EventArgs e) {
            m_query.Id = txtId.Text.Trim();
            m_query.Enabled = chkEnabled.Checked;
            m_query.QueryText = txtQuery.Text;
            m_query.Period = cmbPeriod.SelectedIndex > 0 ? (Period?)(cmbPeriod.SelectedIndex - 1) : null;
            m_query.Schedule = m_query.Schedule ?? new Schedule();
            m_query.Schedule.Type = (ScheduleType)cmbType.SelectedIndex;
            m_query.Schedule.Time = new TimeSpan(dtpTime.Value.Hour, dtpTime.Value.Minute, 0);
            m_query.Schedule.DayOfWeek = cmbDayOfWeek.Enabled && cmbDayOfWeek.SelectedIndex > 0 ? (DayOfWeek?)(cmbDayOfWeek.SelectedIndex - 1) : null;
            m_query.Schedule.DayOfMonth = cmbDayOfMonth.Enabled && cmbDayOfMonth.SelectedIndex > 0 ? (int?)cmbDayOfMonth.SelectedIndex : null;
            m_query.Output = m_query.Output ?? new OutputDefinition();
            m_query.Output.Path = txtOutput.Text.Trim();
            m_query.MailResult = chkMail.Checked;
            m_query.Contacts = txtContacts.Text.Trim();
            Tag = m_query;
            DialogResult = DialogResult.OK;
        }
    }
}
