using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AdSync;
using ADSync.Config;
using Net2ADSyncServerMgr.Controller;
using Xunit;
using FieldChoice = App.Admin.TextItem;

namespace Net2ADSyncServerMgr.Tests
{
    // The rules the pages rest on: validity, refusals at the licence level without a licence file, failures
    public class ManagerRuleTests
    {
        [Fact]
        public void FieldLinks_InvalidWithoutASurnameLink_ValidWhenTheAdKeyIsTheSurname()
        {
            using (ManagerRig rig = new ManagerRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                mgr.GoTo<LinkADNet2FieldCtrl>();
                Assert.False(mgr.CurrentPage.IsValid());
                Assert.False(mgr.Form.NextButton.Enabled);
                ManagerUnderTest.Click(mgr.Form.BackButton);
                ComboBox key = mgr.Field<ComboBox>("comboBoxNet2Key");
                key.SelectedItem = key.Items.Cast<FieldChoice>().Single(f => f.Key == "Surname");
                Assert.True(mgr.GoTo<LinkADNet2FieldCtrl>().IsValid());
            }
        }

        [Fact]
        public void SyncTiming_FixedTimesNeedATime()
        {
            using (ManagerRig rig = new ManagerRig(true))
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                SyncTimingCtrl page = mgr.GoTo<SyncTimingCtrl>();
                mgr.Field<RadioButton>("rbFixedTimes").Checked = true;
                Assert.False(page.IsValid());
                Assert.False(mgr.Form.NextButton.Enabled);
                mgr.Field<TextBox>("txtTime").Text = "6:15";
                ManagerUnderTest.Click(mgr.Field<Button>("btnAddTime"));
                Assert.True(page.IsValid());
                Assert.True(mgr.Form.NextButton.Enabled);
            }
        }

        [Fact]
        public void AdSignUp_WrongPassword_Fails_ThePageStaysInvalid_AndTheServiceIsNotConfigured()
        {
            using (ManagerRig rig = new ManagerRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                mgr.SignUpToAd(rig, "wrong");
                Assert.StartsWith("Signing up to AD failed: ", mgr.Messages.Single());
                Assert.False(mgr.CurrentPage.IsValid());
                Assert.False(mgr.Form.NextButton.Enabled);
                ManagerUnderTest.Click(mgr.Form.SaveButton);
                Assert.False(rig.Saved.ReadAdConfigured());
                Assert.False(rig.Saved.AreSettingsValid());
            }
        }

        [Fact]
        public void FailoverServer_SameAsThePrimary_IsMarked_AndClosingIsRefused()
        {
            using (ManagerRig rig = new ManagerRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                mgr.SignUpToAd(rig);
                ManagerUnderTest.Click(mgr.Field<PictureBox>("hostInfoPictureBox"));
                ManagerUnderTest.Click(mgr.Field<PictureBox>("picPlus"));
                TextBox server = mgr.Field<TextBox>("txtFailOverServer");
                server.Text = rig.AdServer;
                ManagerUnderTest.Click(mgr.Field<Button>("butClose"));
                Assert.Equal(Color.Red, server.ForeColor);
                Assert.True(mgr.Field<Button>("butClose").Visible);
            }
        }

        [Fact]
        public void Evaluation_MoreThan100AdUsers_RefusedAtTheLicenceLevelWithoutALicence()
        {
            using (ManagerRig rig = new ManagerRig(true))
            {
                StringBuilder users = new StringBuilder(), members = new StringBuilder("dn: CN=Working hours,OU=Groups,DC=example,DC=local\nchangetype: modify\nadd: member\n");
                for (int i = 0; i < 97; i++)
                {
                    users.AppendFormat("dn: CN=User {0},OU=People,DC=example,DC=local\nobjectClass: user\ncn: User {0}\nsn: User{0}\nsAMAccountName: user{0}\nuserAccountControl: 512\n\n", i);
                    members.AppendFormat("member: CN=User {0},OU=People,DC=example,DC=local\n", i);
                }
                rig.Ldap.Ldap("ldapadd", users.ToString());
                rig.Ldap.Ldap("ldapmodify", members.ToString());
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    EvaluationCtrl page = mgr.GoTo<EvaluationCtrl>();
                    ManagerUnderTest.Click(mgr.Field<Button>("btnEvaluate"));
                    Assert.True(mgr.Pump(() => mgr.Messages.Count > 0 && mgr.Panel<EvaluationPanel>().Enabled));
                    Assert.Contains("101 AD users were found: the licence allows 100.", mgr.Messages);
                    Assert.False(page.IsValid());
                    Assert.Contains("Too many or no AD users", mgr.Field<ListBox>("lstFlowLabels").Items.Cast<string>());
                    ManagerUnderTest.Click(mgr.Form.SaveButton);
                }
                Assert.False(rig.Saved.AreSettingsValid());
            }
        }

        [Fact]
        public void Evaluation_AUserInSeveralAccessLevelGroups_RefusedWithoutTheFullLicence()
        {
            using (ManagerRig rig = new ManagerRig(true))
            {
                rig.Ldap.Ldap("ldapmodify", "dn: CN=All hours\\, all doors,OU=Groups,DC=example,DC=local\nchangetype: modify\nadd: member\nmember: CN=Alice Smith,OU=People,DC=example,DC=local\n");
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    EvaluationCtrl page = mgr.GoTo<EvaluationCtrl>();
                    ManagerUnderTest.Click(mgr.Field<Button>("btnEvaluate"));
                    Assert.True(mgr.Pump(() => mgr.Messages.Count > 0 && mgr.Panel<EvaluationPanel>().Enabled));
                    Assert.Contains("Users are in more than one AD group with a Net2 access level: the licence allows one.", mgr.Messages);
                    Assert.False(page.IsValid());
                }
            }
        }

        [Fact]
        public void Evaluation_ManyNet2UsersNotFromAd_LinksTheOneOfAnAdUsersName()
        {
            using (ManagerRig rig = new ManagerRig(true))
            {
                foreach (string[] name in new[] { new[] { "Carol", "White" }, new[] { "Gus", "Grey" }, new[] { "Hal", "Hunt" }, new[] { "Jo", "Jay" }, new[] { "Kim", "Kent" }, new[] { "Lee", "Lowe" } })
                    Assert.True(rig.Net2.AddUserRecord(0, 0, false, false, name[0], "", name[1], "", "", "", System.DateTime.Today, true, "", System.DateTime.Today.AddYears(5), rig.Net2.EmptyCustomFields()));
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    mgr.GoTo<EvaluationCtrl>();
                    mgr.Answer = DialogResult.Yes;
                    mgr.DialogButton = "btnLink";
                    ManagerUnderTest.Click(mgr.Field<Button>("btnEvaluate"));
                    Assert.True(mgr.Pump(() => mgr.CurrentPage.IsValid()), string.Join("\n", mgr.Messages) + ManagerRig.LogText());
                    Assert.Contains(mgr.Messages, m => m.EndsWith("Net2 users are not synced from AD and would be left as they are. Link them to their AD users?"));
                    ManagerUnderTest.Click(mgr.Field<Button>("btnLinkUsers"));
                }
                Assert.Equal("cwhite", rig.User("White")["Field12_50"]);
                Assert.Equal("AD_SYNCED", rig.User("White")["Field14_50"]);
            }
        }

        [Fact]
        public void DisabledUsersMarkedNotActive_NoneOfTheServicesActions_ReenablingKeptApart()
        {
            using (ManagerRig rig = new ManagerRig(true))
            {
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    mgr.GoTo<SpecialSettingsCtrl>();
                    mgr.Field<RadioButton>("rbNotActiveUsers").Checked = true;
                    mgr.Field<RadioButton>("rbReenableUser").Checked = true;
                    ManagerUnderTest.Click(mgr.Form.SaveButton);
                }
                AdSyncSettings saved = rig.Saved;
                Assert.False(saved.ReadPurgeUser() || saved.ReadBarDisabledUser() || saved.ReadIgnoreDisabledUsers());
                Assert.True(new SyncSettings().ReactivateDisabledUsers);
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    mgr.GoTo<SpecialSettingsCtrl>();
                    Assert.True(mgr.Field<RadioButton>("rbNotActiveUsers").Checked);
                    Assert.True(mgr.Field<RadioButton>("rbReenableUser").Checked);
                }
            }
        }
    }
}
