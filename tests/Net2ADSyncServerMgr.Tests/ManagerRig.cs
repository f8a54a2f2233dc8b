using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AcuClient;
using AdSync;
using CertificateTools;
using log4net.Appender;
using log4net.Config;
using ADSync.Config;
using Net2ADSyncServerMgr.Controller;
using Net2Base.Generic;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;
using Net2Suite.Tests;
using Net2ADSyncService.Tests;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Net2ADSyncServerMgr.Tests
{
    // The AD (stubs/ldap) and Net2 (stubs/Net2Server, with seed-adsyncmgr.sql) stand-ins on free ports, and the AD sync
    // settings store in a fresh folder pointing at the Net2 stand-in; "configured" adds the settings of an installation
    // made before (AD server, cards in extensionAttribute1, PIN in extensionAttribute2, plates in carLicense, name links).
    internal sealed class ManagerRig : IDisposable
    {
        public const string AdUser = "cn=admin,dc=example,dc=local", AdPassword = "secret", RootOU = "OU=People,DC=example,DC=local";
        public static readonly MemoryAppender Log = new MemoryAppender();
        public readonly LdapStub Ldap = new LdapStub();
        public readonly int Net2Port = TestRig.FreePort();
        public readonly AcuManager Net2 = new AcuManager();
        private readonly Process m_net2;

        static ManagerRig()
        {
            BasicConfigurator.Configure(Log);
        }

        public ManagerRig(bool configured = false)
        {
            Log.Clear();
            string stub = Path.Combine(TestRig.RepoRoot(), "stubs", "Net2Server", "bin", "Debug", "net10.0", "Net2Server.dll");
            m_net2 = TestRig.Start("dotnet", "\"" + stub + "\" " + Net2Port + " \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed-adsyncmgr.sql") + "\"");
            TestRig.WaitForPort(Net2Port);
            ConfigSourceBase.DataFolder = Path.Combine(Path.GetTempPath(), "Net2ADSyncServerMgr.Tests." + Guid.NewGuid().ToString("N"));
            ConfigSourceBase.Product = AdSyncSettings.ServerProductName;
            Net2.Configure("System engineer", "net2", "127.0.0.1", Net2Port, false);
            Set(ConfigSourceBase.Net2Host, "127.0.0.1");
            Set(ConfigSourceBase.Net2Port, Net2Port.ToString());
            Set(ConfigSourceBase.Net2Operator, "System engineer");
            Set(ConfigSourceBase.Net2Password, "net2");
            if (!configured)
                return;
            Set("ad_server", AdServer);
            Set("ad_user_name", AdUser);
            Set("ad_password", TextCodec.Encode(AdPassword, true));
            Set("ad_users_root_OU", RootOU);
            Set("ad_cardno_attr", "extensionAttribute1");
            Set("ad_pin_attr", "extensionAttribute2");
            Set("ad_license_plate_attr", "carLicense");
            Set("card_expect_mifare", "False");
            Set("card_expect_hex", "False");
            Set("groups_to_departments", "False");
            Set("AD_department_attribute", "department");
            Set("AD_param_0", "givenName");
            Set("net2_userfield_0", "FirstName");
            Set("AD_param_1", "sn");
            Set("net2_userfield_1", "Surname");
            Set("ad_sync_threads", "1");
        }

        public string AdServer { get { return "127.0.0.1:" + Ldap.Port; } }

        public void Set(string key, string value)
        {
            new AdSyncSettings().A(key, value);
        }

        // The settings as the service reads them
        public AdSyncSettings Saved { get { return new AdSyncSettings(); } }

        public Dictionary<string, string> User(string surname)
        {
            System.Data.DataSet ds = Net2.QueryDb<Dictionary<string, string>>("SELECT UserID, FirstName, Surname, Active, DepartmentName, AccessLevelName, Field10_50, Field11_50, Field12_50, Field14_50 FROM UsersEx WHERE Surname = '" + surname + "'");
            System.Data.DataRow row = ds.Tables[0].Rows.Cast<System.Data.DataRow>().SingleOrDefault();
            return row == null ? null : ds.Tables[0].Columns.Cast<System.Data.DataColumn>().ToDictionary(c => c.ColumnName, c => row[c] == DBNull.Value ? null : row[c].ToString());
        }

        // One sync run of the AD sync service as its Main starts it, on the saved settings; returns the log lines of the run
        public List<string> SyncRun()
        {
            Log.Clear();
            AdSyncService service = new AdSyncService();
            try
            {
                service.Start();
                Assert(TestRig.WaitFor(() => Logged("Sync run ended"), 60), "no sync run ended:\n" + LogText());
                return Log.GetEvents().Select(e => e.RenderedMessage).ToList();
            }
            finally
            {
                service.Stop();
            }
        }

        private static void Assert(bool condition, string message)
        {
            if (!condition) throw new TimeoutException(message);
        }

        public int Count(string sql)
        {
            return int.Parse(Net2.QueryDb<Dictionary<string, string>>(sql).Tables[0].Rows[0][0].ToString());
        }

        public static string LogText()
        {
            return string.Join("\n", Log.GetEvents().Select(e => e.Level + " " + e.LoggerName + ": " + e.RenderedMessage + (e.ExceptionObject != null ? " " + e.ExceptionObject : "")));
        }

        public static bool Logged(string text)
        {
            return Log.GetEvents().Any(e => e.RenderedMessage.Contains(text));
        }

        public void Dispose()
        {
            Net2.Dispose();
            TestRig.Stop(m_net2);
            Ldap.Dispose();
            try { Directory.Delete(ConfigSourceBase.DataFolder, true); } catch (IOException) { }
        }
    }

    // The manager as its Main opens it (the launcher's controller), shown under Xvfb and signed in to the Net2 stand-in;
    // message boxes are answered with Answer and their texts kept in Messages.
    internal sealed class ManagerUnderTest : MainADSyncConfigFormCtrl, IDisposable
    {
        public readonly MainForm Form;
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        public string DialogButton;
        private readonly System.Windows.Forms.Timer m_responder = new System.Windows.Forms.Timer { Interval = 50 };

        public ManagerUnderTest()
        {
            Form = (MainForm)CreateForm();
            Form.Show();
            m_responder.Tick += (s, e) => Respond();
            m_responder.Start();
            Click(Field<Button>("btnConnect"));
        }

        public List<I_Controller> Pages { get { return m_controllers; } }

        public T Field<T>(string name) where T : Control
        {
            return Form.Controls.Find(name, true).OfType<T>().Single(c => c.Visible);
        }

        public T Panel<T>() where T : Control
        {
            return Form.Controls.OfType<T>().Single();
        }

        // Moves on with Next to the page of the given controller
        public T GoTo<T>() where T : I_Controller
        {
            for (int i = 0; i < m_controllers.Count && !(CurrentPage is T); i++)
            {
                if (!Pump(() => Form.NextButton.Enabled, 20))
                    throw new InvalidOperationException("Next is disabled on " + CurrentPage.GetType().Name + ": " + string.Join("; ", Messages));
                Click(Form.NextButton);
            }
            return (T)CurrentPage;
        }

        // Signs up to the AD stand-in on the AD page
        public void SignUpToAd(ManagerRig rig, string password = ManagerRig.AdPassword)
        {
            ADConnectionCtrl page = GoTo<ADConnectionCtrl>();
            Pump(() => Panel<AdConnectionPanel>().Enabled);
            AdConnectionPanel panel = Panel<AdConnectionPanel>();
            panel.SetHost(rig.AdServer);
            panel.SetUserName(ManagerRig.AdUser);
            panel.SetPassword(password);
            panel.SetRootOu(ManagerRig.RootOU);
            panel.SetInputsEnabled(true);
            int messages = Messages.Count;
            Click(Field<Button>("signUpButton"));
            Pump(() => Messages.Count > messages && Panel<AdConnectionPanel>().Enabled);
        }

        public static void Click(Button button)
        {
            button.PerformClick();
            Application.DoEvents();
        }

        // Clicks a picture (the pages' icons that act as buttons)
        public static void Click(PictureBox picture)
        {
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(picture, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        // Runs the message loop until the condition holds (background work, message boxes)
        public bool Pump(Func<bool> condition, int seconds = 30)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        // Answers the message boxes and dialogs the pages open (modal: they run their own message loop)
        private void Respond()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Modal).ToList())
            {
                FlexibleMessageBox message = box as FlexibleMessageBox;
                Messages.Add(message != null ? message.MessageText.Text : box.Text);
                List<Button> buttons = box.Controls.OfType<Button>().ToList();
                (buttons.FirstOrDefault(b => b.Name == DialogButton) ?? buttons.FirstOrDefault(b => b.DialogResult == Answer) ?? buttons.First(b => b.DialogResult != DialogResult.None)).PerformClick();
            }
        }

        public void Dispose()
        {
            m_responder.Dispose();
            Form.Dispose();
            Application.DoEvents();
        }
    }
}
