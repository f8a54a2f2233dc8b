using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AdSync;
using ADSync.Config;
using Net2ADSyncServerMgr.Controller;
using Net2Base.DAO;
using Net2MgrBase.Controller;
using Net2Suite.Tests;
using Xunit;
using FieldChoice = App.Admin.TextItem;

namespace Net2ADSyncServerMgr.Tests
{
    // Each page job of the AD sync manager through its controllers as Main joins them, against the AD and Net2 stand-ins;
    // what a page saves is read back through the service's AdSyncSettings.
    public class ManagerJobTests
    {
        private static void Select(ComboBox combo, Func<object, bool> match)
        {
            combo.SelectedItem = combo.Items.Cast<object>().First(match);
        }

        private static void SelectField(ComboBox combo, string key)
        {
            Select(combo, i => ((FieldChoice)i).Key == key);
        }

        [Fact]
        public void WindowOpensWithItsPages_SignedInToNet2()
        {
            using (ManagerRig rig = new ManagerRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                Assert.True(mgr.Form.Visible);
                Assert.True(mgr.CurrentPage.IsValid());
                Assert.Equal(new[] { "ADConnectionCtrl", "ADSyncSettingsCtrl", "LinkADNet2FieldCtrl", "ADCardSettingsCtrl", "AccessLevelTypeSelectionCtrl",
                    "SpecialSettingsCtrl", "PhotosToIgnoreSelectionCtrl", "SyncTimingCtrl", "EvaluationCtrl", "ReactivateUsersCtrl", "DerivedAccessLevelOverviewCtrl" },
                    mgr.Pages.Select(p => p.GetType()).Where(t => t.Namespace == "Net2ADSyncServerMgr.Controller").Select(t => t.Name));
                Assert.IsType<ADConnectionCtrl>(mgr.GoTo<ADConnectionCtrl>());
            }
        }

        [Fact]
        public void AdConnection_SignsUpToAd_WithFailoverServers_AndSavesWhatTheServiceConnectsWith()
        {
            using (ManagerRig rig = new ManagerRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                mgr.SignUpToAd(rig);
                Assert.Equal("Signed up to AD successfully.", mgr.Messages.Single());
                Assert.True(mgr.CurrentPage.IsValid());

                ManagerUnderTest.Click(mgr.Field<PictureBox>("hostInfoPictureBox"));
                ManagerUnderTest.Click(mgr.Field<PictureBox>("picPlus"));
                mgr.Field<TextBox>("txtFailOverServer").Text = "127.0.0.2:389";
                ManagerUnderTest.Click(mgr.Field<Button>("butClose"));
                ManagerUnderTest.Click(mgr.Form.SaveButton);

                Assert.Equal(rig.AdServer, rig.Saved.ReadAdServer());
                Assert.Equal(ManagerRig.AdUser, rig.Saved.ReadAdUserName());
                Assert.Equal(ManagerRig.AdPassword, rig.Saved.ReadAdPassword());
                Assert.Equal(ManagerRig.RootOU, rig.Saved.ReadUsersRootOu());
                Assert.Equal(new List<string> { "127.0.0.2:389" }, rig.Saved.ReadFailoverServers());
                Assert.True(rig.Saved.ReadAdConfigured());
            }
        }

        [Fact]
        public void SyncSettings_KeyAndMarkerFields_DepartmentFromAnAdAttribute_Photos()
        {
            using (ManagerRig rig = new ManagerRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                mgr.SignUpToAd(rig);
                mgr.GoTo<ADSyncSettingsCtrl>();
                SelectField(mgr.Field<ComboBox>("comboBoxNet2Key"), "Field11_50");
                SelectField(mgr.Field<ComboBox>("comboBoxMarkerField"), "Field10_50");
                mgr.Field<CheckBox>("checkBoxAdGroups").Checked = false;
                mgr.Field<TextBox>("textBoxDepartment").Text = "AD users";
                mgr.Field<ComboBox>("comboBoxAdKey").SelectedItem = "department";
                mgr.Field<CheckBox>("checkBoxSyncPhotos").Checked = true;
                mgr.Field<ComboBox>("comboBoxPhotoAttribute").SelectedItem = "jpegPhoto";
                ManagerUnderTest.Click(mgr.Form.SaveButton);

                AdSyncSettings saved = rig.Saved;
                Assert.Equal("Field11_50", saved.ReadSyncKeyField());
                Assert.Equal("Field10_50", saved.ReadMarkerField());
                Assert.False(saved.ReadGroupsToDepartments());
                Assert.Equal("AD users", saved.ReadUsersDepartment());
                Assert.Equal("department", saved.ReadDepartmentAttribute());
                Assert.True(saved.ReadSyncPhotos());
                Assert.Equal("jpegPhoto", saved.ReadPhotoAttribute());
            }
        }

        [Fact]
        public void FieldLinks_AdAttributesToNet2Fields_AndNet2FieldsToAd()
        {
            using (ManagerRig rig = new ManagerRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                mgr.SignUpToAd(rig);
                LinkADNet2FieldCtrl page = mgr.GoTo<LinkADNet2FieldCtrl>();
                Assert.False(page.IsValid());
                mgr.Field<ComboBox>("cmbAdSource").SelectedItem = "sn";
                SelectField(mgr.Field<ComboBox>("cmbNet2Target"), "Surname");
                ManagerUnderTest.Click(mgr.Field<Button>("btnLinkToNet2"));
                mgr.Field<ComboBox>("cmbAdSource").SelectedItem = "givenName";
                SelectField(mgr.Field<ComboBox>("cmbNet2Target"), "FirstName");
                ManagerUnderTest.Click(mgr.Field<Button>("btnLinkToNet2"));
                SelectField(mgr.Field<ComboBox>("cmbNet2Source"), "Field9_50");
                mgr.Field<ComboBox>("cmbAdTarget").SelectedItem = "mail";
                ManagerUnderTest.Click(mgr.Field<Button>("btnLinkToAd"));
                Assert.True(page.IsValid());
                Assert.True(mgr.Form.NextButton.Enabled);
                ManagerUnderTest.Click(mgr.Form.SaveButton);

                Assert.Equal(new[] { "sn=Surname", "givenName=FirstName" }, rig.Saved.ReadSecondStringPairList().Select(l => l[0] + "=" + l[1]));
                Assert.Equal(new[] { "Field9_50=mail" }, rig.Saved.ReadStringPairList().Select(l => l[0] + "=" + l[1]));
            }
        }

        [Fact]
        public void CardMapping_CardAndPinAttributes_CardTypeAndFormat()
        {
            using (ManagerRig rig = new ManagerRig(true))
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                mgr.SignUpToAd(rig);
                mgr.GoTo<ADCardSettingsCtrl>();
                mgr.Field<ComboBox>("cmbCardAttribute").SelectedItem = "employeeNumber";
                mgr.Field<ComboBox>("cmbPinAttribute").SelectedItem = "pager";
                Select(mgr.Field<ComboBox>("cmbNetCardType"), i => ((CardTypeEntry)i).CardType() == CardType.Keyfob);
                mgr.Field<CheckBox>("cbxMifare").Checked = true;
                mgr.Field<CheckBox>("cbxCardsInHex").Checked = true;
                mgr.Field<CheckBox>("cbxWarnOnMissingCard").Checked = true;
                ManagerUnderTest.Click(mgr.Field<PictureBox>("picCardAttributeInfo"));
                Assert.Equal("Card attribute", mgr.Messages.Last());
                ManagerUnderTest.Click(mgr.Form.SaveButton);

                AdSyncSettings saved = rig.Saved;
                Assert.Equal("employeeNumber", saved.ReadCardNumberAttribute());
                Assert.Equal("pager", saved.ReadPinAttribute());
                Assert.Equal("carLicense", saved.ReadLicensePlateAttribute());
                Assert.Equal((int)CardType.Keyfob, saved.ReadIntSettingTwo());
                Assert.True(saved.ReadCardExpectMifare());
                Assert.True(saved.ReadCardExpectHex());
                Assert.False(saved.ReadCardExpectBytesSwapped());
                Assert.True(saved.ReadMissingCardWarning());
                Assert.False(saved.ReadSyncCardsToAd());
            }
        }

        [Fact]
        public void CardMapping_SavedCardTypeListedAfterThePlateType_IsShownAndKept()
        {
            using (ManagerRig rig = new ManagerRig(true))
            {
                rig.Set("card_type", ((int)CardType.TelephoneNumber).ToString());
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    mgr.SignUpToAd(rig);
                    mgr.GoTo<ADCardSettingsCtrl>();
                    Assert.Equal(CardType.TelephoneNumber, ((CardTypeEntry)mgr.Field<ComboBox>("cmbNetCardType").SelectedItem).CardType());
                    ManagerUnderTest.Click(mgr.Form.SaveButton);
                }
                Assert.Equal((int)CardType.TelephoneNumber, rig.Saved.ReadIntSettingTwo());
            }
        }

        [Fact]
        public void AccessLevelType_CompareModeSaved_IndividualLevelsRefusedWithoutLicence()
        {
            using (ManagerRig rig = new ManagerRig(true))
            {
                rig.Set("use_individual_access_levels", "True");
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    mgr.GoTo<AccessLevelTypeSelectionCtrl>();
                    AccessLevelPanel panel = mgr.Panel<AccessLevelPanel>();
                    Assert.False(mgr.Field<RadioButton>("radioButtonIndividualAccessLevels").Enabled);
                    panel.IndividualAccess = true;
                    Assert.False(panel.IndividualAccess);
                    panel.HashCheck = true;
                    ManagerUnderTest.Click(mgr.Form.SaveButton);
                }
                Assert.False(rig.Saved.ReadUseIndividualAccessLevels());
                Assert.True(rig.Saved.ReadCheckHashCodesOnly());
            }
        }

        [Fact]
        public void SpecialSettings_DisabledAndVanishedUsersBarredIntoDepartments_Threads_PinOnce()
        {
            using (ManagerRig rig = new ManagerRig(true))
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                mgr.GoTo<SpecialSettingsCtrl>();
                mgr.Field<RadioButton>("rbKeepUsers").Checked = true;
                mgr.Field<ComboBox>("cbxReenabledUsersDepartment").SelectedItem = "Warehouse";
                mgr.Field<RadioButton>("rbBarNotPresentUsers").Checked = true;
                mgr.Field<ComboBox>("cbxBarredDepartment").SelectedItem = "Office";
                mgr.Field<NumericUpDown>("nudThreads").Value = 4;
                mgr.Field<CheckBox>("cbxSyncPinOnceOnly").Checked = true;
                ManagerUnderTest.Click(mgr.Form.SaveButton);

                AdSyncSettings saved = rig.Saved;
                Assert.Equal(MergeStatus.Primary, saved.ReadDisabledUserHandling());
                Assert.Equal("Warehouse", saved.ReadBarredDisabledDepartment());
                Assert.Equal(Visibility.Shown, saved.ReadNotPresentUserHandling());
                Assert.Equal("Office", saved.ReadBarredNotPresentDepartment());
                Assert.Equal(4, saved.ReadShortSetting());
                Assert.True(saved.ReadSyncPinOnce());
            }
        }

        [Fact]
        public void SyncTiming_FixedTimesWithinATimezone()
        {
            using (ManagerRig rig = new ManagerRig(true))
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                mgr.GoTo<SyncTimingCtrl>();
                mgr.Field<RadioButton>("rbFixedTimes").Checked = true;
                foreach (string time in new[] { "17:00", "08:30" })
                {
                    mgr.Field<TextBox>("txtTime").Text = time;
                    ManagerUnderTest.Click(mgr.Field<Button>("btnAddTime"));
                }
                Select(mgr.Field<ComboBox>("cmbTimezone"), i => i.ToString() == "Working hours");
                ManagerUnderTest.Click(mgr.Form.SaveButton);

                Assert.True(rig.Saved.ReadUseFixedSyncTimes());
                Assert.Equal(new[] { "08:30", "17:00" }, rig.Saved.ReadTimeList().Select(t => t.ToHourMinStr()));
                Assert.Equal(2, rig.Saved.ReadSyncTimezone());
            }
        }

        [Fact]
        public void PhotosToIgnore_IgnoredPhotosListed_UncheckedOneDropped_SearchQueriesAd()
        {
            using (ManagerRig rig = new ManagerRig(true))
            {
                rig.Set("sync_ad_photos", "True");
                rig.Set("ignore_image_md5sum_0", "placeholder1");
                rig.Set("ignore_image_md5sum_1", "placeholder2");
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    mgr.GoTo<PhotosToIgnoreSelectionCtrl>();
                    CheckedListBox photos = mgr.Field<CheckedListBox>("lstPhotos");
                    Assert.Equal(new[] { "placeholder1", "placeholder2" }, photos.CheckedItems.Cast<PhotoInfo>().Select(p => p.MD5Sum));
                    photos.SetItemChecked(1, false);
                    ManagerUnderTest.Click(mgr.Form.SaveButton);
                    Assert.Equal(new List<string> { "placeholder1" }, rig.Saved.ReadStringList());

                    // Mono gives binary AD attributes as text: no photo gets an MD5 sum, so none is found more than once
                    ManagerUnderTest.Click(mgr.Field<Button>("btnSearch"));
                    Assert.True(mgr.Pump(() => photos.Items.Count == 0));
                    Assert.True(ManagerRig.Logged("AD query threads: 1"));
                }
            }
        }

        [Fact]
        public void Evaluation_ShowsWhatASyncWouldDoForTheSeededUsers()
        {
            using (ManagerRig rig = new ManagerRig(true))
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                EvaluationCtrl page = mgr.GoTo<EvaluationCtrl>();
                ManagerUnderTest.Click(mgr.Field<Button>("btnEvaluate"));
                Assert.True(mgr.Pump(() => mgr.Field<Label>("lblNumADUsers").Text != "-" && mgr.Panel<EvaluationPanel>().Enabled));
                Func<string, string> count = name => mgr.Field<Label>("lbl" + name).Text;
                Assert.Equal("4", count("NumADUsers"));             // the users under the root OU in groups named like Net2 access levels
                Assert.Equal("2", count("NumMatchingADGroups"));
                Assert.Equal("2", count("NumADGroupCombinations"));
                Assert.Equal("1", count("NumSyncedNet2Users"));     // Ivy, marked AD_SYNCED with an AD key
                Assert.Equal("6", count("NumValidAccessMeans"));    // Alice's card, PIN and plate, Bob's and Carol's cards, Carol's PIN
                Assert.Equal("1", count("NumInvalidAccessMeans"));  // Dan's card "12AB"
                Assert.Equal(rig.Count("SELECT COUNT(*) AS Cnt FROM AccessLevels WHERE AccessLevelName NOT LIKE 'DR_AL_%'").ToString(), count("NumNet2AccessLevels"));
                Assert.True(page.IsValid(), string.Join("\n", mgr.Messages));
                ManagerUnderTest.Click(mgr.Field<Button>("btnShowGroups"));
                DataGridView groups = mgr.Field<DataGridView>("grdResult");
                Assert.Equal(new[] { "All hours, all doors", "Working hours" }, groups.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).OrderBy(g => g));
                ManagerUnderTest.Click(mgr.Field<Button>("btnClose"));
                ManagerUnderTest.Click(mgr.Form.SaveButton);
                Assert.True(rig.Saved.AreSettingsValid());
            }
        }

        [Fact]
        public void ReactivateUsers_TickedInactiveUserIsActiveAgain_InTheChosenDepartment()
        {
            using (ManagerRig rig = new ManagerRig(true))
            {
                rig.Set("Configured", "True");
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    mgr.GoTo<ReactivateUsersCtrl>();
                    DataGridView grid = mgr.Field<DataGridView>("_grdInactiveUsers");
                    Assert.Equal(new[] { "Inactive" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value));
                    grid.Rows[0].Cells[4].Value = true;
                    Select(mgr.Field<ComboBox>("_cbxMoveToDepartment"), i => i.ToString() == "Office");
                    ManagerUnderTest.Click(mgr.Field<Button>("_btnReactivate"));
                    Assert.Equal(0, grid.Rows.Count);
                }
                Assert.Equal("Office", rig.User("Inactive")["DepartmentName"]);
            }
        }

        [Fact]
        public void DerivedAccessLevelOverview_ShowsTheBaseLevelsOfEachDerivedLevel()
        {
            using (ManagerRig rig = new ManagerRig(true))
            {
                rig.Set("Configured", "True");
                rig.Net2.SetJsonSetting("Net2ADSyncServer", "DerivedAccessLevels", new Dictionary<int, List<int>> { { 3, new List<int> { 1, 2 } } });
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    mgr.GoTo<DerivedAccessLevelOverviewCtrl>();
                    TreeView tree = mgr.Field<TreeView>("tvDerivedAccessLevels");
                    Assert.Equal("DR_AL_1", tree.Nodes.Cast<TreeNode>().Single().Text);
                    Assert.Equal(new[] { "All hours, all doors", "Working hours" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                    rig.Net2.SetJsonSetting("Net2ADSyncServer", "DerivedAccessLevels", new Dictionary<int, List<int>> { { 3, new List<int> { 2 } } });
                    ManagerUnderTest.Click(mgr.Field<Button>("btnRefresh"));
                    Assert.Equal(new[] { "Working hours" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                }
            }
        }

        [Fact]
        public void Saved_TheServiceSyncsWithWhatWasSaved()
        {
            using (ManagerRig rig = new ManagerRig(true))
            {
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    mgr.SignUpToAd(rig);
                    mgr.GoTo<ADSyncSettingsCtrl>();
                    SelectField(mgr.Field<ComboBox>("comboBoxNet2Key"), "Field11_50");
                    SelectField(mgr.Field<ComboBox>("comboBoxMarkerField"), "Field10_50");
                    mgr.GoTo<EvaluationCtrl>();
                    ManagerUnderTest.Click(mgr.Field<Button>("btnEvaluate"));
                    Assert.True(mgr.Pump(() => mgr.CurrentPage.IsValid()), string.Join("\n", mgr.Messages) + ManagerRig.LogText());
                    ManagerUnderTest.Click(mgr.Form.SaveButton);
                }
                Assert.True(rig.Saved.AreSettingsValid());
                Assert.Contains("Sync run ended", rig.SyncRun());
                Dictionary<string, string> alice = rig.User("Smith");
                Assert.Equal("asmith", alice["Field11_50"]);
                Assert.Equal("AD_SYNCED", alice["Field10_50"]);
                Assert.Equal("Sales", alice["DepartmentName"]);
            }
        }

        [Fact]
        public void LogPage_ShowsTheLogOfTheServiceStartedBesideIt()
        {
            using (ManagerRig rig = new ManagerRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                LogViewerCtrl<SyncSettings> page = mgr.Pages.OfType<LogViewerCtrl<SyncSettings>>().Single();
                File.Delete(page.LogPath);
                Process service = TestRig.Start("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Net2ADSyncService.exe") + "\" -console");
                try
                {
                    Assert.True(mgr.Pump(() => { page.Activate(); return page.LogText.Contains("Net2ADSyncService"); }));
                }
                finally
                {
                    TestRig.Stop(service);
                }
            }
        }
    }
}
