using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CertificateTools;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;
using Net2Reporter.Host;
using Net2ReporterMgr.Controller;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Net2ReporterMgr.Tests
{
    // The manager as Main starts it, shown, with its settings store and query file in a fresh folder.
    internal class ManagerUnderTest : MainNet2ReporterSettingsController
    {
        public bool RefuseOperators;

        public List<I_Controller> Pages { get { return m_controllers; } }

        protected override bool HandleCheckOperator(object sender, object operatorLevel)
        {
            return !RefuseOperators && base.HandleCheckOperator(sender, operatorLevel);
        }
    }

    internal sealed class ManagerRig : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "n2rmgr-" + Guid.NewGuid().ToString("N"));
        public readonly ManagerUnderTest Ctrl;
        public readonly MainForm Form;

        public ManagerRig(int net2Port, string password = "net2", bool refuseOperators = false, string queries = null)
        {
            Directory.CreateDirectory(Folder);
            ConfigSourceBase.DataFolder = Folder;
            ReportSettings settings = new ReportSettings();
            settings.SetQueryConfigPath(QueryFile);
            if (queries != null) File.WriteAllText(QueryFile, queries);
            settings.A(ConfigSourceBase.Net2Host, "127.0.0.1");
            settings.A(ConfigSourceBase.Net2Port, net2Port);
            settings.A(ConfigSourceBase.Net2Operator, "System engineer");
            settings.A(ConfigSourceBase.Net2Password, password);
            Ctrl = new ManagerUnderTest { RefuseOperators = refuseOperators };
            Form = (MainForm)Ctrl.CreateForm();
            Form.Show();
            Application.DoEvents();
        }

        public string QueryFile { get { return Path.Combine(Folder, "queries.json"); } }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().Single(c => c.Visible);
        }

        public T Field<T>(string name) where T : Control
        {
            return Find<T>(Form, name);
        }

        public void Click(Button button)
        {
            button.PerformClick();
            Application.DoEvents();
        }

        public void Connect()
        {
            Click(Field<Button>("btnConnect"));
        }

        // Moves on with Next until the page of the given controller type shows
        public void GoTo<T>()
        {
            for (int i = 0; i < Ctrl.Pages.Count && !(Ctrl.CurrentPage is T); i++)
            {
                Click(Form.NextButton);
            }
            Xunit.Assert.IsType<T>(Ctrl.CurrentPage);
        }

        // Runs open(), which shows a modal dialog, and acts on that dialog once it is up
        public static void WithDialog(Action open, Action<Form> onDialog)
        {
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            Exception error = null;
            bool seen = false;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f) && f.Visible);
                if (dialog == null || seen) return;
                seen = true;
                timer.Stop();
                try { onDialog(dialog); }
                catch (Exception ex) { error = ex; dialog.Close(); }
            };
            timer.Start();
            open();
            timer.Dispose();
            if (error != null) throw error;
            Xunit.Assert.True(seen, "no dialog opened");
        }

        public static void Answer(Form messageBox, string button)
        {
            messageBox.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
        }

        public void Dispose()
        {
            Form.Dispose();
            Application.DoEvents();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
