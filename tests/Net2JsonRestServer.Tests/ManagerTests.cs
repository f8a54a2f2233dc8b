using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.ServerHost;
using B;
using ConfigForms;
using Net2JsonRestServerMgr.Controller;
using Net2MgrBase.Controller;
using Xunit;

namespace Net2JsonRestServer.Tests
{
    // The manager's main form as its Main builds it (under Xvfb), its pages filled in and saved into the settings the service reads
    [Collection("service")]
    public class ManagerTests
    {
        private readonly Rig m_rig;

        public ManagerTests(ServiceRun run)
        {
            m_rig = run.Rig;
        }

        private static T Field<T>(object owner, string name)
        {
            for (System.Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        private static T Page<T>(MainJsonRestConfigFormCtrl ctrl)
        {
            return Field<List<I_Controller>>(ctrl, "m_controllers").OfType<T>().Single();
        }

        [Fact]
        public void ManagerSavesThePagesIntoTheServiceSettings()
        {
            string zip = Path.Combine(m_rig.Folder, "other.zip");
            File.Copy(Path.Combine(m_rig.Folder, "site.zip"), zip, true);
            MainJsonRestConfigFormCtrl ctrl = new MainJsonRestConfigFormCtrl();
            using (Form form = ctrl.CreateForm())
            {
                Page<Net2ConnectionCtrl<CertificateTools.ConfigSourceBase>>(ctrl).Connect();
                MonitoredAcuPicker acus = Field<MonitoredAcuPicker>(Page<ACUMonitorCtrl>(ctrl), "m_panel");
                CheckedListBox list = Field<CheckedListBox>(acus, "clbMonACUs");
                Assert.Equal(new[] { "Front door", "Warehouse door" }, list.Items.Cast<object>().Select(o => o.ToString()));
                acus.SetCheckedIds(new List<int> { 1002 });

                RestServerPanel rest = Field<RestServerPanel>(Page<RestServerCtrl>(ctrl), "m_panel");
                rest.A(BindMode.External);
                rest.A(8282);
                rest.A("operator");
                rest.a("pw");
                Field<UserListPanel>(Page<RestServerCtrl>(ctrl), "m_usersPanel").SetUsers(new List<AllowedUser> { new AllowedUser { UserName = "carol", Password = "pw3" } });
                Field<BlockedCallsPanel>(Page<BlockedCallsCtrl>(ctrl), "m_panel").A(new List<string> { "deleteUser", "queryDb" });
                Field<StaticFilesPanel>(Page<StaticFilesCtrl>(ctrl), "m_panel").A(zip);
                ctrl.Save();
            }

            WebServerSettings saved = new WebServerSettings();
            Assert.True(saved.R());
            Assert.Equal(ConnectionState.Disconnected, saved.WebInterface);
            Assert.Equal(8282, saved.Port);
            Assert.Equal("http", saved.WebProtocol);
            Assert.Equal(new[] { "operator", "pw" }, new[] { saved.WebUser2, saved.WebPassword2 });
            Assert.Equal("carol:pw3", string.Join(",", saved.WebUsers.Select(u => u.GetKey() + ":" + u.GetValue())));
            Assert.Equal(new[] { "deleteUser", "queryDb" }, saved.BlockedCalls);
            Assert.Equal(zip, saved.StaticFilesZip);
            Assert.Equal(new[] { 1002 }, saved.MonitoredACUs);
            m_rig.Configure();
        }

        [Fact]
        public void ConfigurationIsNotValidWithoutANet2SignInOrAMainUser()
        {
            MainJsonRestConfigFormCtrl ctrl = new MainJsonRestConfigFormCtrl();
            using (Form form = ctrl.CreateForm())
            {
                ctrl.Save();
                Assert.False(new WebServerSettings().R());

                Page<Net2ConnectionCtrl<CertificateTools.ConfigSourceBase>>(ctrl).Connect();
                RestServerCtrl restCtrl = Page<RestServerCtrl>(ctrl);
                Field<RestServerPanel>(restCtrl, "m_panel").A("");
                Assert.False(restCtrl.IsValid());
                Field<RestServerPanel>(restCtrl, "m_panel").A("admin");
                Field<UserListPanel>(restCtrl, "m_usersPanel").SetUsers(new List<AllowedUser> { new AllowedUser { UserName = "admin", Password = "x" } });
                Assert.False(restCtrl.IsValid());
            }
            m_rig.Configure();
        }

        [Fact]
        public void ScriptingPageNeedsTheEngineAndAnExistingScript()
        {
            MainJsonRestConfigFormCtrl ctrl = new MainJsonRestConfigFormCtrl();
            using (Form form = ctrl.CreateForm())
            {
                ServerScriptingCtrl scripting = Page<ServerScriptingCtrl>(ctrl);
                ServerScriptingPanel panel = Field<ServerScriptingPanel>(scripting, "m_panel");
                panel.SetEngine(ExternalProcess.ScriptEngineType.None);
                Assert.True(scripting.IsValid());
                panel.SetEngine(ExternalProcess.ScriptEngineType.Custom);
                panel.SetCustomEngine("/bin/sh");
                panel.SetScriptFile(Path.Combine(m_rig.Folder, "missing.sh"));
                Assert.False(scripting.IsValid());
                panel.SetScriptFile(m_rig.Script);
                Assert.True(scripting.IsValid());
            }
        }
    }
}
