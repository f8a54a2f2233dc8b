using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ControlText;
using Net2Base.Net2;
using Net2ExpoServerMgr.Resources;

namespace App.Settings.Controls
{
    /// <summary>
    /// A settings page of the manager: its title and rows of captioned fields; any edit raises ValueChanged.
    /// </summary>
    public class ExpoPanel : UserControl
    {
        public EventHandler ValueChanged;

        protected readonly ToolTip m_toolTip;
        private int m_nextRow = 56;

        public ExpoPanel(string title, ToolTip toolTip)
        {
            m_toolTip = toolTip;
            Size = new Size(574, 388);
            AutoScroll = true;
            Controls.Add(new Label { Name = StringTable.GetString33(), Text = title, AutoSize = true, Font = new Font(StringTable.GetString17(), 20F), Location = new Point(12, 4) });
        }

        // Adds the controls side by side in a new row, after the caption; returns the first one
        protected T Row<T>(string caption, string toolTipText, T control, params Control[] more) where T : Control
        {
            int height = Math.Max(control.Height, 22);
            if (caption != null && control is CheckBox)
            {
                control.Text = caption;
                control.AutoSize = true;
                caption = null;
            }
            if (caption != null)
            {
                Label label = new Label { Text = caption, AutoSize = true, MaximumSize = new Size(230, 0), Location = new Point(15, m_nextRow + 3) };
                Controls.Add(label);
                height = Math.Max(height, label.PreferredHeight);
            }
            int x = caption != null ? 250 : 15;
            foreach (Control c in new Control[] { control }.Concat(more))
            {
                c.Location = new Point(x, m_nextRow);
                if (c is TextBox || c is ComboBox)
                    c.Width = more.Length > 0 ? 140 : 300;
                if (c is NumericUpDown)
                    c.Width = 90;
                x += c.Width + 10;
                if (toolTipText != null && m_toolTip != null)
                    m_toolTip.SetToolTip(c, toolTipText);
                c.TextChanged += Changed;
                if (c is CheckBox)
                    ((CheckBox)c).CheckedChanged += Changed;
                if (c is NumericUpDown)
                    ((NumericUpDown)c).ValueChanged += Changed;
                if (c is ComboBox)
                    ((ComboBox)c).SelectedIndexChanged += Changed;
                Controls.Add(c);
            }
            m_nextRow += height + 6;
            return control;
        }

        protected static NumericUpDown Number(string name, int max)
        {
            return new NumericUpDown { Name = name, Maximum = max };
        }

        // Selects the item of the id; with no items (Net2 not read yet) the id is kept for later
        protected static void SelectId(ComboBox box, int id)
        {
            box.Tag = id;
            box.SelectedItem = box.Items.Cast<NameIdItem>().FirstOrDefault(i => i.Id == id);
        }

        protected static int SelectedId(ComboBox box)
        {
            NameIdItem item = box.SelectedItem as NameIdItem;
            return item != null ? item.Id : (int)(box.Tag ?? 0);
        }

        protected static void SetItems(ComboBox box, List<NameIdItem> items)
        {
            int id = SelectedId(box);
            box.Items.Clear();
            box.Items.AddRange(items.ToArray());
            SelectId(box, id);
        }

        private void Changed(object sender, EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }
    }

    public class BasicSettingsPanel : ExpoPanel
    {
        private readonly TextBox txtDepartment, txtDateFormat, txtSecret;
        private readonly ComboBox cmbAccessLevel, cmbCardType;
        private readonly CheckBox chkOneTimeAccess, chkPin;
        private readonly NumericUpDown numValidity, numRangeBegin, numRangeEnd, numPort, numCheckInterval;

        public BasicSettingsPanel(ToolTip toolTip) : base(Lang.basicSettings, toolTip)
        {
            txtDepartment = Row(Lang.department, Lang.ttDepartment, new TextBox { Name = "txtDepartment" });
            cmbAccessLevel = Row(Lang.accessLevel, Lang.ttAccessLevel, new ComboBox { Name = "cmbAccessLevel", DropDownStyle = ComboBoxStyle.DropDownList });
            cmbCardType = Row(Lang.cardType, null, new ComboBox { Name = "cmbCardType", DropDownStyle = ComboBoxStyle.DropDownList });
            chkOneTimeAccess = Row(Lang.oneTimeAccess, Lang.ttOneTimeAccess, new CheckBox { Name = "chkOneTimeAccess" });
            numValidity = Row(Lang.validityDuration, Lang.ttValidityDuration, Number("numValidity", 1440));
            chkPin = Row(Lang.pin, Lang.ttUsePIN, new CheckBox { Name = "chkPin" });
            numRangeBegin = Row(Lang.range, Lang.ttCodeRangeBegin, Number("numRangeBegin", 99999999), numRangeEnd = Number("numRangeEnd", 99999999));
            m_toolTip.SetToolTip(numRangeEnd, Lang.ttCodeRangeEnd);
            numPort = Row(Lang.port, Lang.ttClientPort, Number("numPort", 65535));
            txtSecret = Row(Lang.secret, Lang.ttClientSecret, new TextBox { Name = "txtSecret" });
            txtDateFormat = Row(Lang.date, Lang.ttDateFormat, new TextBox { Name = "txtDateFormat" });
            numCheckInterval = Row("Limited access check [s]:", null, Number("numCheckInterval", 86400));
        }

        public void SetAccessLevels(List<NameIdItem> levels) { SetItems(cmbAccessLevel, levels); }
        public void SetCardTypes(List<NameIdItem> types) { SetItems(cmbCardType, types); }
        public void SetMaxValidityDuration(int minutes) { numValidity.Maximum = minutes; }

        public string GetDepartment() { return txtDepartment.Text; }
        public void SetDepartment(string value) { txtDepartment.Text = value; }
        public int GetAccessLevelId() { return SelectedId(cmbAccessLevel); }
        public void SetAccessLevelId(int value) { SelectId(cmbAccessLevel, value); }
        public int GetCardType() { return SelectedId(cmbCardType); }
        public void SetCardType(int value) { SelectId(cmbCardType, value); }
        public bool GetOneTimeAccess() { return chkOneTimeAccess.Checked; }
        public void SetOneTimeAccess(bool value) { chkOneTimeAccess.Checked = value; }
        public int GetValidityDuration() { return (int)numValidity.Value; }
        public void SetValidityDuration(int value) { numValidity.Value = Math.Min(value, numValidity.Maximum); }
        public bool GetCodeUsePin() { return chkPin.Checked; }
        public void SetCodeUsePin(bool value) { chkPin.Checked = value; }
        public string GetDateFormat() { return txtDateFormat.Text; }
        public void SetDateFormat(string value) { txtDateFormat.Text = value; }
        public int GetCardRangeStart() { return (int)numRangeBegin.Value; }
        public void SetCardRangeStart(int value) { numRangeBegin.Value = value; }
        public int GetCardRangeEnd() { return (int)numRangeEnd.Value; }
        public void SetCardRangeEnd(int value) { numRangeEnd.Value = value; }
        public int GetPort() { return (int)numPort.Value; }
        public void SetPort(int value) { numPort.Value = value; }
        public string GetClientSecret() { return txtSecret.Text; }
        public void SetClientSecret(string value) { txtSecret.Text = value; }
        public int GetCheckInterval() { return (int)numCheckInterval.Value; }
        public void SetCheckInterval(int value) { numCheckInterval.Value = value; }
    }

    public class EmailingPanel : ExpoPanel
    {
        private readonly CheckBox chkMailEnabled, chkCopyToHost;
        private readonly TextBox txtSubject, txtSender, txtTextTemplate, txtHtmlTemplate;
        private readonly Label lblNoMail;
        private bool m_warnEnableMail;

        public EmailingPanel(ToolTip toolTip) : base(Lang.hdrEmailingSettings, toolTip)
        {
            chkMailEnabled = Row(Lang.allowCodeEmailing, Lang.ttEnableMailFirst, new CheckBox { Name = "chkMailEnabled" });
            txtSender = Row(Lang.sender, Lang.ttNotificationSender, new TextBox { Name = "txtSender" });
            txtSubject = Row("Subject:", Lang.ttNotificationSubject, new TextBox { Name = "txtSubject" });
            txtTextTemplate = Row(Lang.messageTextTemplate, Lang.ttMessageTextTemplate, new TextBox { Name = "txtTextTemplate" });
            txtHtmlTemplate = Row(Lang.messageHtmlTemplate, Lang.ttMessageHtmlTemplate, new TextBox { Name = "txtHtmlTemplate" });
            chkCopyToHost = Row(Lang.subject, null, new CheckBox { Name = "chkCopyToHost" });
            lblNoMail = Row(null, null, new Label { Name = "lblNoMail", Text = Lang.noMail, AutoSize = true, ForeColor = Color.Red, Visible = false });
            chkMailEnabled.CheckedChanged += (s, e) => lblNoMail.Visible = GetWarnEnableMail();
        }

        public bool GetMailEnabled() { return chkMailEnabled.Checked; }
        public void SetMailEnabled(bool value) { chkMailEnabled.Checked = value; }
        public string GetMailFormat() { return txtHtmlTemplate.Text; }
        public void SetMailFormat(string value) { txtHtmlTemplate.Text = value; }
        public string GetMailSubject() { return txtSubject.Text; }
        public void SetMailSubject(string value) { txtSubject.Text = value; }
        public string GetMailSender() { return txtSender.Text; }
        public void SetMailSender(string value) { txtSender.Text = value; }
        public string GetMailTemplate() { return txtTextTemplate.Text; }
        public void SetMailTemplate(string value) { txtTextTemplate.Text = value; }
        public bool GetMailCopyToHost() { return chkCopyToHost.Checked; }
        public void SetMailCopyToHost(bool value) { chkCopyToHost.Checked = value; }

        // true when e-mailing of codes is on while the sending of mail is off
        public bool GetWarnEnableMail() { return m_warnEnableMail && chkMailEnabled.Checked; }
        public void SetWarnEnableMail(bool mailDisabled) { m_warnEnableMail = mailDisabled; lblNoMail.Visible = GetWarnEnableMail(); }
    }

    public class ClipboardSettingsPanel : ExpoPanel
    {
        private readonly CheckBox chkAllowClipboard;
        private readonly NumericUpDown numMaxDaysAhead, numMaxDaysDuration;

        public ClipboardSettingsPanel(ToolTip toolTip) : base(Lang.hdrClipboardSettings, toolTip)
        {
            chkAllowClipboard = Row(Lang.allowCodeClipboard, null, new CheckBox { Name = "chkAllowClipboard" });
            numMaxDaysAhead = Row(Lang.maxDaysAhead, Lang.ttMaxDaysAhead, Number("numMaxDaysAhead", 365));
            numMaxDaysDuration = Row(Lang.maxDaysDuration, Lang.ttMaxDaysDuration, Number("numMaxDaysDuration", 365));
        }

        public bool GetAllowClipboard() { return chkAllowClipboard.Checked; }
        public void SetAllowClipboard(bool value) { chkAllowClipboard.Checked = value; }
        public int GetMaxDaysAhead() { return (int)numMaxDaysAhead.Value; }
        public void SetMaxDaysAhead(int value) { numMaxDaysAhead.Value = value; }
        public int GetMaxDaysDuration() { return (int)numMaxDaysDuration.Value; }
        public void SetMaxDaysDuration(int value) { numMaxDaysDuration.Value = value; }
    }

    /// <summary>
    /// The printing page: without printers only the notice that none is installed, else the printer, page and badge settings.
    /// </summary>
    public class PrintingSettingsPanel : ExpoPanel
    {
        public readonly CheckBox chkAllowed, chkLandscape, chkPeriodSelection;
        public readonly ComboBox cmbPrinter, cmbPaper;
        public readonly NumericUpDown numLeft, numRight, numTop, numBottom, numCodeScale;
        public readonly TextBox txtFont, txtText, txtUser, txtPassword;

        public PrintingSettingsPanel() : base(Lang.hdrPrintingSettings, null)
        {
            Row(null, null, new Label { Name = "lblNoPrinters", Text = Lang.noPrinters, AutoSize = true });
        }

        public PrintingSettingsPanel(ToolTip toolTip) : base(Lang.hdrPrintingSettings, toolTip)
        {
            chkAllowed = Row(Lang.allowCodePrinting, null, new CheckBox { Name = "chkAllowed" });
            cmbPrinter = Row(Lang.printer, Lang.ttPrinterName, new ComboBox { Name = "cmbPrinter" });
            cmbPaper = Row(Lang.paperName, Lang.ttPaperName, new ComboBox { Name = "cmbPaper" });
            numLeft = Row(Lang.leftRightMargin, Lang.ttLeftMargin, Number("numLeft", 255), numRight = Number("numRight", 255));
            numTop = Row(Lang.topBottomMargin, Lang.ttTopMargin, Number("numTop", 255), numBottom = Number("numBottom", 255));
            m_toolTip.SetToolTip(numRight, Lang.ttRightMargin);
            m_toolTip.SetToolTip(numBottom, Lang.ttBottomMargin);
            chkLandscape = Row(Lang.landscapeMode, Lang.ttLandscapeMode, new CheckBox { Name = "chkLandscape" });
            chkPeriodSelection = Row(Lang.periodSelection, Lang.ttPeriodSelection, new CheckBox { Name = "chkPeriodSelection" });
            txtFont = Row(Lang.fontToBeUsed, Lang.ttChangeFont, new TextBox { Name = "txtFont" });
            txtText = Row(Lang.editTextDefinition, Lang.ttEditTextDefinition, new TextBox { Name = "txtText", Multiline = true, Height = 50 });
            numCodeScale = Row(Lang.codeScale, Lang.ttCodeScale, Number("numCodeScale", 500));
            txtUser = Row(Lang.printerUser, Lang.ttUserName, new TextBox { Name = "txtUser" });
            txtPassword = Row(Lang.password, Lang.ttPassword, new TextBox { Name = "txtPassword", UseSystemPasswordChar = true });
            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                cmbPrinter.Items.Add(printer);
            cmbPrinter.TextChanged += (s, e) => {
                cmbPaper.Items.Clear();
                if (cmbPrinter.Items.Contains(cmbPrinter.Text))
                    cmbPaper.Items.AddRange(App.Admin.PrinterPaper.ListPaperNames(cmbPrinter.Text).ToArray());
            };
        }
    }
}
