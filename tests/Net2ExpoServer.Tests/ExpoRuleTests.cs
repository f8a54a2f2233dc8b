using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Settings.Controls;
using App.Visitors;
using CertificateTools;
using Net2ExpoServerMgr.Controller;
using Xunit;

namespace Net2ExpoServer.Tests
{
    // Rules of the manager's pages: what makes a configuration invalid, and that the service then refuses to start
    public class ExpoManagerRuleTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "n2expo-" + Guid.NewGuid().ToString("N"));

        public ExpoManagerRuleTests()
        {
            ConfigSourceBase.DataFolder = m_folder;
        }

        [Fact]
        public void InvalidPagesLeaveServiceUnconfiguredAndItRefusesToStart()
        {
            using (ManagerRig rig = new ManagerRig())
            {
                // not connected to Net2: the pages stay on the first one, their fields are filled in all the same
                BasicSettingsPanel basic = rig.Form.Controls.OfType<BasicSettingsPanel>().Single();
                BasicSettingsCtrl basicCtrl = rig.Ctrl.Pages.OfType<BasicSettingsCtrl>().Single();
                rig.Field<NumericUpDown>(basic, "numRangeBegin").Value = 1000;
                rig.Field<NumericUpDown>(basic, "numRangeEnd").Value = 1248; // 249 codes: too few
                Assert.False(basicCtrl.IsValid());
                rig.Field<NumericUpDown>(basic, "numRangeEnd").Value = 1249;
                Assert.Equal(0, basicCtrl.AccessLevelId); // Net2 not read: no access level chosen
                Assert.False(basicCtrl.IsValid());
                EmailingPanel emailing = rig.Form.Controls.OfType<EmailingPanel>().Single();
                rig.Field<TextBox>(emailing, "txtSender").Text = "expo@example.org";
                rig.Field<CheckBox>(emailing, "chkMailEnabled").Checked = true;
                rig.Save();
                Assert.False(rig.Ctrl.Pages.OfType<EmailingSettingsCtrl>().Single().IsValid()); // e-mailing on, mail sending off
                rig.Field<CheckBox>(emailing, "chkMailEnabled").Checked = false;
                Assert.True(rig.Ctrl.Pages.OfType<EmailingSettingsCtrl>().Single().IsValid());
            }
            Assert.False(new VisitorSettings().R());
            AccessCodeService logic = new AccessCodeService();
            Exception e = Assert.ThrowsAny<Exception>(() => logic.Start());
            Assert.Equal("Application is not yet configured!", e.Message);
        }

        public void Dispose()
        {
            try { Directory.Delete(m_folder, true); } catch { }
        }
    }
}
