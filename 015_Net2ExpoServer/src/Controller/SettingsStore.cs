using System.Collections.Generic;
using System.Linq;
using CertificateTools;
using Net2Base.Net2;
using Caching;

namespace App.Settings.Controls
{
    /// <summary>
    /// The manager's view of the Net2ExpoServer settings: each value is stored under the key the service reads
    /// (Caching.StringTable of the service, see VisitorSettings). Pages named after other values map thus:
    /// check interval = limited access check interval [s], card range = code range,
    /// mail enabled = emailing allowed, mail template / format = text / HTML template,
    /// mail sender = the sender of all mail. MailCopyToHost has no counterpart in the service.
    /// </summary>
    public class SettingsStore : ConfigSourceBase
    {
        private const string MailCopyToHost = "MailCopyToHost";
        private bool m_printersChanged;

        public override string A() { return StringTable.Text001(); }

        public string GetDepartment() { return Get(StringTable.Text181(), StringTable.Text182()); }
        public void SetDepartment(string value) { A(StringTable.Text181(), value); }
        public int GetAccessLevelId() { return GetInt(StringTable.Text183(), 0); }
        public void SetAccessLevelId(int value) { A(StringTable.Text183(), value); }
        public List<int> GetAccessLevelIds() { return Get(StringTable.Text184(), "").Split(StringTable.Text185()[0]).Where(s => s.Length > 0).Select(int.Parse).ToList(); }
        public void SetAccessLevelIds(List<int> value) { A(StringTable.Text184(), string.Join(StringTable.Text185(), value.OrderBy(i => i))); }
        public int GetCardType() { return GetInt(StringTable.Text186(), 0); }
        public void SetCardType(int value) { A(StringTable.Text186(), value); }
        public bool GetOneTimeAccess() { return Bool(StringTable.Text226()); }
        public void SetOneTimeAccess(bool value) { A(StringTable.Text226(), value); }
        public int GetValidityDuration() { return GetInt(StringTable.Text227(), 0); }
        public void SetValidityDuration(int value) { A(StringTable.Text227(), value); }
        public bool GetCodeUsePin() { return Bool(StringTable.Text187()); }
        public void SetCodeUsePin(bool value) { A(StringTable.Text187(), value); }
        public string GetDateFormat() { return Get(StringTable.Text231(), StringTable.Text019()); }
        public void SetDateFormat(string value) { A(StringTable.Text231(), value); }
        public int GetCardRangeStart() { return GetInt(StringTable.Text189(), 0); }
        public void SetCardRangeStart(int value) { A(StringTable.Text189(), value); }
        public int GetCardRangeEnd() { return GetInt(StringTable.Text190(), 0); }
        public void SetCardRangeEnd(int value) { A(StringTable.Text190(), value); }
        public int GetPort() { return GetInt(StringTable.Text191(), 0); }
        public void SetPort(int value) { A(StringTable.Text191(), value); }
        public string GetClientSecret() { return Get(StringTable.Text192(), StringTable.Text193()); }
        public void SetClientSecret(string value) { A(StringTable.Text192(), value); }
        public int GetCheckInterval() { return GetInt(StringTable.Text230(), 60); }
        public void SetCheckInterval(int value) { A(StringTable.Text230(), value); }

        public bool GetMailEnabled() { return Bool(StringTable.Text214()); }
        public void SetMailEnabled(bool value) { A(StringTable.Text214(), value); }
        public string GetMailFormat() { return Get(StringTable.Text221(), StringTable.Text222()); }
        public void SetMailFormat(string value) { A(StringTable.Text221(), value); }
        public string GetMailSubject() { return Get(StringTable.Text217(), StringTable.Text218()); }
        public void SetMailSubject(string value) { A(StringTable.Text217(), value); }
        public string GetMailSender() { return J(); }
        public void SetMailSender(string value) { A(MailSender, value); }
        public string GetMailTemplate() { return Get(StringTable.Text219(), StringTable.Text220()); }
        public void SetMailTemplate(string value) { A(StringTable.Text219(), value); }
        public bool GetMailCopyToHost() { return Bool(MailCopyToHost); }
        public void SetMailCopyToHost(bool value) { A(MailCopyToHost, value); }

        public bool GetClipboardAllowed() { return Bool(StringTable.Text223()); }
        public void SetClipboardAllowed(bool value) { A(StringTable.Text223(), value); }
        public int GetClipboardMaxDaysAhead() { return GetInt(StringTable.Text224(), 0); }
        public void SetClipboardMaxDaysAhead(int value) { A(StringTable.Text224(), value); }
        public int GetClipboardMaxDaysDuration() { return GetInt(StringTable.Text225(), 0); }
        public void SetClipboardMaxDaysDuration(int value) { A(StringTable.Text225(), value); }

        // validity durations as the service reads them; an empty name ends the list
        public List<NameIdItem> GetValidityDurations()
        {
            List<NameIdItem> result = new List<NameIdItem>();
            for (int i = 0; Get(DurationKey(StringTable.Text228(), i), "").Length > 0; i++)
            {
                result.Add(new NameIdItem { Name = Get(DurationKey(StringTable.Text228(), i), ""), Id = GetInt(DurationKey(StringTable.Text229(), i), 0) });
            }
            return result;
        }

        public void SetValidityDurations(List<NameIdItem> value)
        {
            for (int i = 0; i < value.Count; i++)
            {
                A(DurationKey(StringTable.Text228(), i), value[i].Name);
                A(DurationKey(StringTable.Text229(), i), value[i].Id);
            }
            A(DurationKey(StringTable.Text228(), value.Count), "");
        }

        // printing page: the service's keys are used as they are
        public string GetValue(string key, string defaultValue) { return Get(key, defaultValue); }
        public bool GetPrintersChanged() { return m_printersChanged; }
        public void SetPrintersChanged(bool value) { m_printersChanged = value; }

        public void Invalidate() { SetValid(false); }
        public void SetValid(bool value) { A(Configured, value); }

        private bool Bool(string key) { return AcuClient.BG.B(Get(key, "false")); }

        private static string DurationKey(string key, int index) { return string.Format(StringTable.Text232(), key, index); }
    }
}
