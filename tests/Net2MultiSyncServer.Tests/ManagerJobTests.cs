using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CertificateTools;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;
using Net2MultiSyncServer.Configuration;
using Net2MultiSyncServer.DAO;
using Net2MultiSyncServerMgr.Controller;
using SyncSettings;
using Xunit;

namespace Net2MultiSyncServer.Tests
{
    public class ManagerUnderTest : MainMultiSyncConfigFormCtrl
    {
        public List<I_Controller> Pages { get { return m_controllers; } }
    }

    // The manager as its Main starts it, shown, against the master and child stand-ins; message boxes are answered with
    // their first button and their captions kept
    public sealed class ManagerRun : IDisposable
    {
        public readonly MultiSyncRig Rig = new MultiSyncRig();
        public readonly ManagerUnderTest Ctrl;
        public readonly MainForm Form;
        public readonly List<string> MessageBoxes = new List<string>();
        private readonly System.Windows.Forms.Timer m_answerer = new System.Windows.Forms.Timer { Interval = 50 };

        public ManagerRun()
        {
            Rig.Set(ConfigSourceBase.Configured, "False");
            Rig.Set(ServerSettings.ChildConnections, "[]");
            Rig.Set(ServerSettings.SyncInterval, "0");
            Rig.Set(ServerSettings.UserIdField, "");
            Rig.Set(ServerSettings.SyncMarkerField, "");
            Rig.StartNet2(MultiSyncRig.Master);
            Rig.StartNet2(MultiSyncRig.Child);
            Ctrl = new ManagerUnderTest();
            Form = (MainForm)Ctrl.CreateForm();
            Form.Show();
            m_answerer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox") && f.Visible).ToList())
                {
                    MessageBoxes.Add(box.Text);
                    box.Controls.OfType<Button>().First().PerformClick();
                }
            };
            m_answerer.Start();
            Application.DoEvents();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().First();
        }

        public static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
            Application.DoEvents();
        }

        public static void Pump(Func<bool> until)
        {
            for (int i = 0; i < 200 && !until(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        // Moves with Next or Back to the page of the given controller type
        public void GoTo<T>()
        {
            int target = Ctrl.Pages.FindIndex(p => p is T);
            for (int i = 0; i < Ctrl.Pages.Count && !(Ctrl.CurrentPage is T); i++)
            {
                (Ctrl.Pages.IndexOf(Ctrl.CurrentPage) < target ? Form.NextButton : Form.BackButton).PerformClick();
                Application.DoEvents();
            }
            Assert.IsType<T>(Ctrl.CurrentPage);
        }

        // Opens the child dialog with the given button, connects to the host and signs in, then presses Add/OK (and
        // Cancel when the dialog stays open)
        public void ChildDialog(Control openButton, string host, string operatorName, string notes)
        {
            System.Windows.Forms.Timer robot = new System.Windows.Forms.Timer { Interval = 100 };
            robot.Tick += (s, e) =>
            {
                ChildConnectionDialog dialog = Application.OpenForms.OfType<ChildConnectionDialog>().FirstOrDefault(d => d.Visible);
                if (dialog == null) return;
                robot.Stop();
                Find<TextBox>(dialog, "tbxNet2Host").Text = host;
                Click(dialog, "btnConnect");
                Pump(() => Find<Button>(dialog, "btnAuthenticate").Enabled);
                Find<TextBox>(dialog, "tbxOperatorName").Text = operatorName;
                Find<TextBox>(dialog, "tbxNet2Password").Text = "net2";
                Find<TextBox>(dialog, "tbNotes").Text = notes;
                Click(dialog, "btnAuthenticate");
                Pump(() => Find<Button>(dialog, "btnAdd").Enabled);
                Click(dialog, "btnAdd");
                if (dialog.Visible)
                {
                    Click(dialog, "btnCancel");
                }
            };
            robot.Start();
            ((Button)openButton).PerformClick();
            robot.Dispose();
            Application.DoEvents();
        }

        public Control Row(string host)
        {
            return Form.Controls.Find("lblIPAddress", true).First(l => l.Text.Contains(host)).Parent;
        }

        public void Dispose()
        {
            m_answerer.Dispose();
            Form.Dispose();
            Application.DoEvents();
            Rig.Dispose();
        }
    }

    public class ManagerJobTests : IClassFixture<ManagerRun>
    {
        private readonly ManagerRun m_run;

        public ManagerJobTests(ManagerRun run)
        {
            m_run = run;
        }

        [Fact]
        public void ChildConnectionsTimingAndWhatToSyncAreSavedForTheService()
        {
            ManagerRun m = m_run;
            ManagerRun.Click(m.Form, "btnConnect");
            m.GoTo<Net2ChildsConnectionCtrl>();
            Assert.False(m.Ctrl.CurrentPage.IsValid());

            // add, connect and test a child, then edit it (connected and tested again)
            m.ChildDialog(ManagerRun.Find<Button>(m.Form, "btnNew"), MultiSyncRig.Child, "Sync operator", "first");
            m.ChildDialog(ManagerRun.Find<Button>(m.Row(MultiSyncRig.Child), "pbEdit"), MultiSyncRig.Child, "Sync operator", "edited");
            Assert.True(m.Ctrl.CurrentPage.IsValid());

            // disabled, the only child leaves the page invalid; enabled again it is valid
            ManagerRun.Click(m.Row(MultiSyncRig.Child), "pbDisable");
            Assert.Contains("(disabled)", ManagerRun.Find<Label>(m.Row(MultiSyncRig.Child), "lblIPAddress").Text);
            Assert.False(m.Form.NextButton.Enabled);
            ManagerRun.Click(m.Row(MultiSyncRig.Child), "pbDisable");
            Assert.True(m.Form.NextButton.Enabled);

            m.GoTo<SyncTimingCtrl>();
            ManagerRun.Find<NumericUpDown>(m.Form, "nudSyncInterval").Value = 30;
            m.GoTo<SyncSettingsCtrl>();
            ManagerRun.Find<CheckBox>(m.Form, "cbxSyncAccessLevels").Checked = true;
            ManagerRun.Find<CheckBox>(m.Form, "cbxCreateMissingAccessLevels").Checked = true;
            m.Form.SaveButton.PerformClick();

            ServerSettings saved = new ServerSettings();
            Net2ChildConnection child = saved.GetChildConnections().Single();
            Assert.Equal(new object[] { MultiSyncRig.Child, m.Rig.Port, "Sync operator", "net2", "edited", false },
                new object[] { child.Host, child.Port, child.OperatorName, child.OperatorPassword, child.Notes, child.IsDisabled });
            Assert.Equal(30, saved.GetSyncIntervalSeconds());
            Assert.True(saved.GetSyncAccessLevels() && saved.GetCreateMissingAccessLevels());
            Assert.Equal(new[] { "Field1_100", "Field14_50" }, new[] { saved.GetUserId(), saved.GetSyncMarker() });
            Assert.True(saved.R());

            // removed, no child is left and the service is no longer configured
            m.GoTo<Net2ChildsConnectionCtrl>();
            ManagerRun.Click(m.Row(MultiSyncRig.Child), "pbRemove");
            Assert.False(m.Ctrl.CurrentPage.IsValid());
            m.Form.SaveButton.PerformClick();
            Assert.Empty(new ServerSettings().GetChildConnections());
            Assert.False(new ServerSettings().R());
        }
    
    }

    public class ManagerRuleTests : IClassFixture<ManagerRun>
    {
        private readonly ManagerRun m_run;

        public ManagerRuleTests(ManagerRun run)
        {
            m_run = run;
        }

        [Fact]
        public void ChildOnAKnownHostOrOnTheMastersHostIsRefused()
        {
            ManagerRun m = m_run;
            m.Rig.Execute(MultiSyncRig.Master, "INSERT INTO Users (UserID, FirstName, Surname) VALUES (20, '', 'Sync operator'); INSERT INTO Operators VALUES (20, 3, 'net2', '')");
            ManagerRun.Click(m.Form, "btnConnect");
            m.GoTo<Net2ChildsConnectionCtrl>();
            Button add = ManagerRun.Find<Button>(m.Form, "btnNew");
            m.ChildDialog(add, MultiSyncRig.Child, "Sync operator", "");
            m.ChildDialog(add, MultiSyncRig.Child, "Sync operator", "again");
            m.ChildDialog(add, MultiSyncRig.Master, "Sync operator", "master");
            Assert.Equal(new[] { "Success", "Success", "Error", "Success", "Error" }, m.MessageBoxes);
            Assert.Single(m.Form.Controls.Find("lblIPAddress", true));
        }
    }
}
