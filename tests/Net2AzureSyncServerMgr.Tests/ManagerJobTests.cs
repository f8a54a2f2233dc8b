using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AccessOptions;
using AccessService;
using AzureADXS.AzureDAOs;
using AzureSyncGui;
using Net2AzureSyncServerMgr.Controller;
using Net2AzureSyncServerMgr.DAOs;
using Net2Base.DAO;
using Net2MgrBase.Controller;
using Xunit;
using AttributeInfo = App.Admin.TextItem;
using Target = AccessOptions.CardAttributeSelectionForm.AttributeTarget;

namespace Net2AzureSyncServerMgr.Tests
{
    // The manager's jobs, page by page, through the controllers as Main joins them; what it saves is read back through the
    // service's own settings class, and the service then syncs with it
    public class ManagerJobTests
    {
        private static AttributeInfo Net2Field(AzureNet2Ctrl page, string key)
        {
            return ManagerUnderTest.Field<List<AttributeInfo>>(page, "m_net2Fields").Single(f => f.Key == key);
        }

        // Maps the seed directory's attributes the way an operator would on the tenant page
        private static void MapContoso(AzureNet2Ctrl page)
        {
            using (CardAttributeSelectionForm card = new CardAttributeSelectionForm())
            {
                List<ZallerenCardType> types = ManagerUnderTest.Field<List<ZallerenCardType>>(page, "m_cardTypes");
                card.SourceCardTypes = types;
                card.CardAttribute = page.Parse("employeeId");
                card.SelectedCardType = types.Single(t => t.CardType == CardType.ProximityCard);
                card.IgnoredCardTypes = types.Where(t => t.CardType == CardType.Keyfob).ToList();
                page.ApplyAccessMeans(Target.Card, card, null);
                card.LicencePlateAttribute = page.Parse("onPremisesExtensionAttributes.extensionAttribute1");
                page.ApplyAccessMeans(Target.LicencePlate, card, null);
                card.PinAttribute = page.Parse("[Net2].Pin");
                page.ApplyAccessMeans(Target.Pin, card, null);
            }
            using (DepartmentSelectionForm department = new DepartmentSelectionForm())
            {
                department.SelectedAttribute = page.Parse("department");
                department.AttributeMode = SyncState.Faulted;
                page.ApplyDepartment(department);
            }
            page.AddRelation("givenName", Net2Field(page, "FirstName"));
            page.AddRelation("surname", Net2Field(page, "Surname"));
            page.AddRelation("mail", Net2Field(page, "Field9_50"));
        }

        [Fact]
        public void WindowOpensWithItsPages_TheUltimatePageStaysHiddenAtTheFreeLevel()
        {
            using (ManagerRig rig = new ManagerRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                Assert.Equal(new[] { "Net2ConnectionCtrl`1", "AzureConnectionCtrl", "SyncTimingCtrl", "SpecialSettingsCtrl", "PhotoSyncSettingsCtrl",
                    "ThirdPartySettingsCtrl", "MailSettingsCtrl`1", "ReportSelectionCtrl", "LicenceHandlerCtrl`1", "AccessLevelTypeSelectionCtrl",
                    "ServiceHandlingCtrl`1", "LogViewerCtrl`1" }, mgr.Pages.Select(p => p.GetType().Name));
                Assert.True(mgr.Form.Visible);
                AccessLevelTypeSelectionCtrl individual = mgr.Page<AccessLevelTypeSelectionCtrl>();
                Assert.True(individual.MustBeConcealed);
                Assert.False(ManagerUnderTest.Field<CheckBox>(individual, "m_individual").Enabled);
                Assert.True(mgr.Page<ReportSelectionCtrl>().MustBeConcealed);
                ManagerUnderTest.Field<CheckBox>(mgr.Page<MailSettingsCtrl<a.AppSettings2>>(), "m_enabled").Checked = true;
                Assert.False(mgr.Page<ReportSelectionCtrl>().MustBeConcealed);
            }
        }

        [Fact]
        public void AddsATenantOnlyWhenItsAppRegistrationSignsIn()
        {
            using (ManagerRig rig = new ManagerRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                mgr.ConnectNet2();
                AzureConnectionCtrl azure = mgr.Page<AzureConnectionCtrl>();
                Assert.False(azure.IsValid());
                TenantConnectionsControl panel = ManagerUnderTest.Field<TenantConnectionsControl>(azure, "m_panel");
                Button add = ManagerUnderTest.Field<Button>(panel, "addButton");    // the page scales up with Mono's wider font; the window with it
                Assert.True(mgr.Form.ClientRectangle.Contains(mgr.Form.RectangleToClient(add.RectangleToScreen(add.ClientRectangle))));
                foreach (string secret in new[] { "wrong", ManagerRig.Secret })
                {
                    ManagerUnderTest.Field<TextBox>(panel, "tenantNameTextBox").Text = ManagerRig.Tenant;
                    ManagerUnderTest.Field<TextBox>(panel, "clientIdTextBox").Text = ManagerRig.ClientId;
                    ManagerUnderTest.Field<RevealTextBox>(panel, "secretTextBox").Text = secret;
                    ManagerUnderTest.Call(panel, "AddButton_Click", null, System.EventArgs.Empty);
                    if (secret == "wrong")
                    {
                        Assert.Empty(azure.AllTenants);
                        Assert.Contains("AADSTS7000215", ManagerUnderTest.Field<Label>(azure, "m_status").Text);
                    }
                }
                Assert.Equal(ManagerRig.Tenant, azure.AllTenants.Single().TenantName);
                Assert.True(azure.IsValid());
                Assert.True(mgr.Form.NextButton.Enabled);
                mgr.Save();
                CatalogEntry saved = rig.Saved.ReadTenantConfig(0);
                Assert.Equal(1, rig.Saved.TenantCount());
                Assert.Equal(new[] { ManagerRig.Tenant, ManagerRig.ClientId, ManagerRig.Secret }, new[] { saved.TenantName, saved.ClientId, saved.ClientSecret });
            }
        }

        [Fact]
        public void TenantPageListsTheGroupsNamedLikeAccessLevelsWithTheirMembers()
        {
            using (ManagerRig rig = new ManagerRig())
            {
                rig.AddTenant();
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                using (AzureGroupsForm groups = mgr.OpenTenantPage().EvaluateGroups())
                {
                    Dictionary<AzureUser, List<string>> users = ManagerUnderTest.Field<Dictionary<AzureUser, List<string>>>(groups, "userMemberships");
                    Assert.Equal(new[] { "dave@contoso.example" }, users.Where(u => u.Value.Contains("All hours, all doors")).Select(u => u.Key.userPrincipalName));
                    Assert.Equal(3, users.Count(u => u.Value.Contains("Working hours")));
                    Assert.DoesNotContain(users, u => u.Key.userPrincipalName == "frank@contoso.example");
                    Assert.Contains("Contractors", groups.GroupFilter);
                }
            }
        }

        [Fact]
        public void MapsAccessMeansDepartmentAndFields_TheServiceReadsThem()
        {
            using (ManagerRig rig = new ManagerRig())
            {
                rig.AddTenant();
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    AzureNet2Ctrl page = mgr.OpenTenantPage();
                    Assert.Equal(new[] { "badge" }, page.ExtensionAttributes("a-sync").Select(x => x.AttributeName));
                    MapContoso(page);
                    mgr.Save();
                }
                SyncSettings saved = rig.Saved;
                Assert.Equal(new[] { "employeeId", "onPremisesExtensionAttributes.extensionAttribute1", "[Net2].Pin" },
                    new[] { saved.ReadTenantCardAttribute(0), saved.ReadTenantLicencePlateAttribute(0), saved.ReadTenantPinAttribute(0) });
                Assert.Equal((int)CardType.ProximityCard, saved.ReadTenantCardType(0));
                Assert.Equal(new List<int> { (int)CardType.Keyfob }, saved.ReadIgnoredCardTypes(0));
                Assert.Equal(SyncState.Faulted, saved.ReadTenantDepartmentSource(0));
                Assert.Equal("department", saved.ReadTenantDepartmentAttribute(0));
                Assert.Equal("givenName=FirstName;surname=Surname;mail=Field9_50", string.Join(";", saved.ReadAttributeMappings(0).Select(m => m[0] + "=" + m[1])));
            }
        }

        [Fact]
        public void AFixedDepartmentMissingFromNet2IsKept_NotSwappedForTheLastDepartment()
        {
            using (ManagerRig rig = new ManagerRig())
            {
                rig.AddTenant();
                rig.Set("Tenant0DepartmentSource", "2", "Tenant0FixedDepartment", "Closed office");
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    AzureNet2Ctrl page = mgr.OpenTenantPage();
                    AttributeRelationsControl panel = ManagerUnderTest.Field<AttributeRelationsControl>(page, "m_panel");
                    using (DepartmentSelectionForm department = new DepartmentSelectionForm())     // the department dialog opened and left with OK
                    {
                        department.FixedDepartmentNames = ManagerUnderTest.Field<AccessDataProvider>(page, "m_net2").GetSortedDepartmentNames();
                        department.FixedDepartmentName = panel.GetCustomOriginText();
                        department.AttributeMode = panel.GetOriginType();
                        page.ApplyDepartment(department);
                    }
                    mgr.Save();
                }
                Assert.Equal("Closed office", rig.Saved.ReadTenantFixedDepartment(0));
            }
        }

        [Fact]
        public void TimingSpecialPhotoAndProgramPagesSaveWhatTheServiceReads()
        {
            using (ManagerRig rig = new ManagerRig())
            {
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    SchedulePanel timing = ManagerUnderTest.Field<SchedulePanel>(mgr.Page<SyncTimingCtrl>(), "m_panel");
                    timing.UseFixedInterval = false;
                    timing.FixedTimes = new List<Time> { new Time(6, 30), new Time(18, 0) };
                    AccessSettingsPanel special = ManagerUnderTest.Field<AccessSettingsPanel>(mgr.Page<SpecialSettingsCtrl>(), "m_panel");
                    special.BarDisabled(true);
                    special.DisabledDepartment("Leavers");
                    special.RemoveDisabledCards(true);
                    special.BarNotPresent(true);
                    special.UseNestedGroups(true);
                    special.AlarmUser(true);
                    PhotoSyncPanel photo = ManagerUnderTest.Field<PhotoSyncPanel>(mgr.Page<PhotoSyncSettingsCtrl>(), "m_panel");
                    photo.SetPhotoSyncEnabled(true);
                    photo.SetInterval(3);
                    TimeSettingsControl program = ManagerUnderTest.Field<TimeSettingsControl>(mgr.Page<ThirdPartySettingsCtrl>(), "m_panel");
                    program.ThirdPartyEnabled = true;
                    program.Executable = "/bin/true";
                    program.Parameters = "--after-sync";
                    program.UseTimes = true;
                    program.Times = new List<Time> { new Time(7, 0) };
                    mgr.Save();
                }
                SyncSettings saved = rig.Saved;
                Assert.True(saved.SyncUseTimes());
                Assert.Equal("06:30,18:00", string.Join(",", saved.SyncTimes().Select(t => t.ToHourMinStr())));
                Assert.Equal(ResultCode.Pending, saved.DisabledUserMode());
                Assert.Equal("Leavers", saved.DisabledUserDepartment());
                Assert.True(saved.DisabledUserRemoveCards());
                Assert.Equal(TransferDirection.Download, saved.RemovedUserMode());
                Assert.True(saved.NestedGroups() && saved.AlarmUserDefault() && !saved.AntiPassbackUserDefault());
                Assert.True(saved.IsPhotoSyncEnabled());
                Assert.Equal(3, saved.PhotoSyncInterval());
                Assert.True(saved.IsProgramStartEnabled() && saved.ProgramStartUsesTimes());
                Assert.Equal(new[] { "/bin/true", "--after-sync", "07:00" }, new[] { saved.ProgramStartName(), saved.ProgramStartParameter(), saved.ProgramStartTimes().Single().ToHourMinStr() });
            }
        }

        [Fact]
        public void ServiceSyncsTheTenantWithWhatTheManagerSaved()
        {
            using (ManagerRig rig = new ManagerRig())
            {
                rig.AddTenant();
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    MapContoso(mgr.OpenTenantPage());
                    mgr.Save();
                }
                Assert.True(rig.Saved.R());
                rig.RunService();
                Dictionary<string, Dictionary<string, string>> users = rig.Rows("SELECT FirstName, Surname, Field9_50, DepartmentName, AccessLevelID, Field11_50 FROM UsersEx WHERE Field11_50 IS NOT NULL")
                    .ToDictionary(u => u["Field11_50"]);
                Assert.Equal(new[] { "Carol", "Clark", "carol@contoso.example", "Sales", "2" },
                    new[] { "FirstName", "Surname", "Field9_50", "DepartmentName", "AccessLevelID" }.Select(c => users["u-carol"][c]));
                Assert.Equal("1", users["u-dave"]["AccessLevelID"]);
                Assert.False(users.ContainsKey("u-frank"));
            }
        }
    }
}
