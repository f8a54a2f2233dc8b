using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Net2AzureSyncServerMgr.Resources;
using Net2Base.DAO;

namespace AzureSyncGui
{
    // Edits a list of times of day; OK raises TimesAccepted, whose handler takes the list from GetTimes()
    public class TimeEditorDialog : Form
    {
        public event EventHandler TimesAccepted;

        private readonly ListBox m_list = new ListBox { Location = new Point(12, 12), Size = new Size(120, 150) };
        private readonly DateTimePicker m_time = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true, Location = new Point(145, 12), Width = 80 };

        public TimeEditorDialog(List<Time> times)
        {
            Text = Generic_lang.addTime;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(250, 215);
            m_time.Value = DateTime.Today;
            foreach (Time time in times)
                m_list.Items.Add(time.ToHourMinStr());
            Button add = new Button { Text = Generic_lang.btnAddTime, Location = new Point(145, 45), Width = 90 };
            Button remove = new Button { Text = Generic_lang.remove, Location = new Point(145, 80), Width = 90 };
            Button ok = new Button { Text = Generic_lang.btnOK, Location = new Point(60, 178), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = Generic_lang.btnCancel, Location = new Point(145, 178), DialogResult = DialogResult.Cancel };
            add.Click += (s, e) => AddTime(new Time(m_time.Value.Hour, m_time.Value.Minute));
            remove.Click += (s, e) => { if (m_list.SelectedIndex >= 0) m_list.Items.RemoveAt(m_list.SelectedIndex); };
            ok.Click += (s, e) => TimesAccepted?.Invoke(this, EventArgs.Empty);
            Controls.AddRange(new Control[] { m_list, m_time, add, remove, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        // Adds a time once, keeping the list in order
        public void AddTime(Time time)
        {
            string text = time.ToHourMinStr();
            if (!m_list.Items.Contains(text))
                m_list.Items.Add(text);
            List<string> sorted = m_list.Items.Cast<string>().OrderBy(t => t).ToList();
            m_list.Items.Clear();
            m_list.Items.AddRange(sorted.ToArray());
        }

        public List<Time> GetTimes()
        {
            return m_list.Items.Cast<string>().Select(Time.StrToTime).ToList();
        }
    }
}
