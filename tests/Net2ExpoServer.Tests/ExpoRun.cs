using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AcuClient;
using App.Settings.Controls;
using App.Visitors;
using CertificateTools;
using Net2ExpoServerMgr.Controller;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;

namespace Net2ExpoServer.Tests
{
    internal class ManagerUnderTest : MainExpoConfigFormCtrl
    {
        public List<I_Controller> Pages { get { return m_controllers; } }
    }

    // The manager as its Main starts it, shown under Xvfb; its pages are filled in as a user does.
    internal sealed class ManagerRig : IDisposable
    {
        public readonly ManagerUnderTest Ctrl = new ManagerUnderTest();
        public readonly MainForm Form;
        public readonly List<string> Dialogs = new List<string>();

        public ManagerRig()
        {
            Form = (MainForm)Ctrl.CreateForm();
            Form.Show();
            Application.DoEvents();
        }

        public T Field<T>(Control page, string name) where T : Control
        {
            return page.Controls.Find(name, true).OfType<T>().First();
        }

        public TPage GoTo<TPage>() where TPage : Control
        {
            for (int i = 0; i < Ctrl.Pages.Count && !Form.Controls.OfType<TPage>().Any(p => p.Visible); i++)
            {
                Form.NextButton.PerformClick();
                Application.DoEvents();
            }
            return Form.Controls.OfType<TPage>().Single(p => p.Visible);
        }

        public void Connect()
        {
            Form.Controls.Find("btnConnect", true).OfType<Button>().Single().PerformClick();
            Application.DoEvents();
        }

        public static void Select(ComboBox box, string text)
        {
            box.SelectedItem = box.Items.Cast<object>().First(i => i.ToString() == text);
        }

        // Saves as the Save button does, closing (and noting) each message box the save shows
        public void Save()
        {
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f) && f.Visible);
                if (dialog != null)
                {
                    Dialogs.Add(string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text)));
                    dialog.Close();
                }
            };
            timer.Start();
            Form.SaveButton.PerformClick();
            timer.Dispose();
            Application.DoEvents();
        }

        public void Dispose()
        {
            Form.Dispose();
            Application.DoEvents();
        }
    }

    // The jobs of the Expo server: the manager sets it up and saves, then the service starts as its Main starts it
    // (AccessCodeService on the service base) and serves the Expo clients; visitors seeded in Net2 wait for the cleanup.
    public sealed class ExpoRun : IDisposable
    {
        public const string Secret = "11111111-2222-3333-4444-555555555555";
        public readonly Stand Stand = new Stand();
        public readonly AcuManager Net2 = new AcuManager();
        public readonly List<string> SaveDialogs;
        public readonly int AgedOutId, ExpiredId;
        internal readonly AccessCodeService Logic;

        public ExpoRun()
        {
            Stand.StartNet2();
            Stand.StartSmtp();
            Stand.StartCups();
            SettingsStore store = new SettingsStore();
            ConfigSourceBase.Product = store.A();
            foreach (KeyValuePair<string, string> kv in new Dictionary<string, string> {
                { ConfigSourceBase.Net2Host, "127.0.0.1" }, { ConfigSourceBase.Net2Port, Stand.Net2Port.ToString() }, { ConfigSourceBase.Net2Operator, "System engineer" },
                { ConfigSourceBase.Net2Password, "net2" }, { ConfigSourceBase.MailEnabled, "true" }, { ConfigSourceBase.MailServer, "127.0.0.1" },
                { ConfigSourceBase.MailPort, "25" } })
            {
                store.A(kv.Key, kv.Value);
            }
            using (ManagerRig rig = new ManagerRig())
            {
                Configure(rig);
                rig.Save();
                SaveDialogs = rig.Dialogs;
            }
            Net2.TryConnect();
            DateTime now = DateTime.Now;
            AgedOutId = Net2.AddNewUser(1, 0, false, false, "Visitor", "Net2ExpoServer", now.AddHours(-2).ToString("[yyyy-MM-dd HH:mm]"), "", "", "", DateTime.Today.AddDays(-1), true, "0", DateTime.Today.AddDays(1));
            ExpiredId = Net2.AddNewUser(1, 0, false, false, "Visitor", "Net2ExpoServer", now.AddDays(-3).ToString("[yyyy-MM-dd HH:mm]"), "", "", "", DateTime.Today.AddDays(-3), true, "0", DateTime.Today.AddDays(-1));
            Logic = new AccessCodeService();
            Logic.Start();
        }

        private void Configure(ManagerRig rig)
        {
            rig.Connect();
            BasicSettingsPanel basic = rig.GoTo<BasicSettingsPanel>();
            rig.Field<TextBox>(basic, "txtDepartment").Text = "Expo visitors";
            ManagerRig.Select(rig.Field<ComboBox>(basic, "cmbAccessLevel"), "All hours, all doors");
            ManagerRig.Select(rig.Field<ComboBox>(basic, "cmbCardType"), "Proximity card");
            rig.Field<CheckBox>(basic, "chkOneTimeAccess").Checked = true;
            rig.Field<NumericUpDown>(basic, "numValidity").Value = 60;
            rig.Field<CheckBox>(basic, "chkPin").Checked = false;
            rig.Field<NumericUpDown>(basic, "numRangeBegin").Value = 30000000;
            rig.Field<NumericUpDown>(basic, "numRangeEnd").Value = 30001000;
            rig.Field<NumericUpDown>(basic, "numPort").Value = Stand.ClientPort;
            rig.Field<TextBox>(basic, "txtSecret").Text = Secret;
            rig.Field<NumericUpDown>(basic, "numCheckInterval").Value = 2;
            AccessLevelSettings levels = rig.GoTo<AccessLevelSettings>();
            CheckedListBox list = rig.Field<CheckedListBox>(levels, "checkedListBox");
            list.SetItemChecked(list.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == "Working hours"), true);
            ValidityDurationSettings durations = rig.GoTo<ValidityDurationSettings>();
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rig.Field<PictureBox>(durations, "AddNewVDButton"), new object[] { EventArgs.Empty });
            rig.Field<TextBox>(durations, "tbName").Text = "Short visit";
            PrintingSettingsPanel printing = rig.GoTo<PrintingSettingsPanel>();
            printing.chkAllowed.Checked = true;
            printing.cmbPrinter.Text = "PDF";
            printing.cmbPaper.Text = "A4";
            EmailingPanel emailing = rig.GoTo<EmailingPanel>();
            rig.Field<CheckBox>(emailing, "chkMailEnabled").Checked = true;
            rig.Field<TextBox>(emailing, "txtSender").Text = "expo@example.org";
            rig.Field<TextBox>(emailing, "txtSubject").Text = "Your visitor code";
            ClipboardSettingsPanel clipboard = rig.GoTo<ClipboardSettingsPanel>();
            rig.Field<CheckBox>(clipboard, "chkAllowClipboard").Checked = true;
            rig.Field<NumericUpDown>(clipboard, "numMaxDaysAhead").Value = 7;
            rig.Field<NumericUpDown>(clipboard, "numMaxDaysDuration").Value = 7;
        }

        public string Call(string path, string body, out int status, string secret = "11111111222233334444555555555555")
        {
            return Stand.Call("POST", path, secret, body, out status);
        }

        public DataRow User(int id)
        {
            DataSet ds = Net2.QueryDb<Dictionary<string, string>>("select UserID, AccessLevelID, Surname, Fax, Field9_50 from UsersEx where UserID = " + id);
            return ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0] : null;
        }

        // a visitor as the service adds one: issued now, valid from today until tomorrow, with the basic level
        public int AddVisitor()
        {
            return Net2.AddNewUser(1, 0, false, false, "Visitor", "Net2ExpoServer", DateTime.Now.ToString("[yyyy-MM-dd HH:mm]"), "", "", "", DateTime.Today, true, "0", DateTime.Today.AddDays(1));
        }

        public DataRow NewestVisitor()
        {
            DataSet ds = Net2.QueryDb<Dictionary<string, string>>("select max(UserID) as UserID from UsersEx where MiddleName = 'Net2ExpoServer'");
            return User(int.Parse(ds.Tables[0].Rows[0][0].ToString()));
        }

        public void Dispose()
        {
            Logic.Stop();
            Net2.Dispose();
            Stand.Dispose();
        }
    }
}
