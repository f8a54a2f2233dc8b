using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AccessOptions;
using AccessService;
using AzureADXS.AzureDAOs;
using CertificateTools;
using Net2AzureSyncServerMgr.Controller;
using Net2AzureSyncServerMgr.DAOs;
using Net2Base.DAO;
using Xunit;
using AttributeInfo = App.Admin.TextItem;

namespace Net2AzureSyncServerMgr.Tests
{
    // The rules the pages rest on: validity, the licence gate, how attributes are read back, which tenant a page belongs to
    public class ManagerRuleTests
    {
        private sealed class GatedManager : ManagerUnderTest
        {
            public void LicenceChangesTo(ChannelStatus level)
            {
                HandleLicenceTypeChanged(this, (int)level);
            }
        }

        [Fact]
        public void IndividualAccessLevelsAreSavedOnlyAtTheUltimateLevel_ASaveWithoutNet2SignInLeavesTheServiceUnconfigured()
        {
            using (ManagerRig rig = new ManagerRig())
            using (GatedManager mgr = new GatedManager())
            {
                AccessLevelTypeSelectionCtrl page = mgr.Page<AccessLevelTypeSelectionCtrl>();
                ManagerUnderTest.Field<CheckBox>(page, "m_individual").Checked = true;
                mgr.Save();
                Assert.False(rig.Saved.ShowAllAccessLevels());
                Assert.False(rig.Saved.R());

                mgr.LicenceChangesTo(ChannelStatus.Stopped);
                Assert.False(page.MustBeConcealed);
                Assert.True(ManagerUnderTest.Field<CheckBox>(page, "m_individual").Enabled);
                mgr.Save();
                Assert.True(rig.Saved.ShowAllAccessLevels());
            }
        }

        [Fact]
        public void TimingAndProgramPagesAreInvalidWithoutTheirTimesOrProgram()
        {
            using (ManagerRig rig = new ManagerRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                SyncTimingCtrl timing = mgr.Page<SyncTimingCtrl>();
                List<bool> changes = new List<bool>();
                timing.OnValidityChanged += (s, valid) => changes.Add(valid);
                SchedulePanel schedule = ManagerUnderTest.Field<SchedulePanel>(timing, "m_panel");
                ManagerUnderTest.Field<RadioButton>(schedule, "useFixedTimesRadio").Checked = true;
                Assert.False(timing.IsValid());
                Assert.Equal(new[] { false }, changes);

                ThirdPartySettingsCtrl program = mgr.Page<ThirdPartySettingsCtrl>();
                TimeSettingsControl panel = ManagerUnderTest.Field<TimeSettingsControl>(program, "m_panel");
                panel.ThirdPartyEnabled = true;
                panel.Executable = "/nonexistent/tool";
                Assert.False(program.IsValid());
                panel.Executable = "/bin/true";
                Assert.True(program.IsValid());
                panel.UseTimes = true;
                Assert.False(program.IsValid());
            }
        }

        [Fact]
        public void TenantPageReadsTheAttributesBackInTheirKinds()
        {
            using (ManagerRig rig = new ManagerRig())
            {
                rig.AddTenant();
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    AzureNet2Ctrl page = mgr.OpenTenantPage();
                    Assert.Equal("Net2", page.Parse("[Net2].Pin").SecurityAttribute.Name);
                    Assert.Equal("contoso_net2", page.Parse("contoso_net2.badge").SchemaExtension.ID);
                    Assert.Equal("badge", page.Parse("extension_111111112222333344445555555555_badge").AppExtAttribute.AttributeName);
                    Assert.Equal("extensionAttribute3", ((AzureUserAttributesWithProperties)page.Parse("onPremisesExtensionAttributes.extensionAttribute3").UserAttribute).SelectedUAPropertyName);
                    Assert.IsType<AzureStringList>(page.Parse("businessPhones").UserAttribute);
                    foreach (string text in new[] { "[Net2].Pin", "contoso_net2.badge", "extension_111111112222333344445555555555_badge", "onPremisesExtensionAttributes.extensionAttribute3", "employeeId" })
                    {
                        Assert.Equal(text, page.Parse(text).FullString);
                    }
                    Assert.Null(page.Parse(""));
                }
            }
        }

        [Fact]
        public void TenantPageKeepsItsTenantsMappingWhenTheTenantsMove_ADeletedRelationIsGone()
        {
            using (ManagerRig rig = new ManagerRig())
            {
                rig.Set("TenantCount", "2", "Tenant0Name", "old.onmicrosoft.com", "Tenant0ClientId", "x", "Tenant0ClientSecret", "y", "Tenant0CardAttribute", "mail",
                    "Tenant1Name", ManagerRig.Tenant, "Tenant1ClientId", ManagerRig.ClientId, "Tenant1ClientSecret", ManagerRig.Secret, "Tenant1CardAttribute", "employeeId",
                    "Tenant1FieldMappings", "givenName=FirstName;mail=Field9_50", "Tenant1DepartmentSource", "2", "Tenant1FixedDepartment", "Office");
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    AzureNet2Ctrl page = mgr.OpenTenantPage();
                    Assert.Single(mgr.Pages.OfType<AzureNet2Ctrl>());
                    AttributeRelationsControl panel = ManagerUnderTest.Field<AttributeRelationsControl>(page, "m_panel");
                    Assert.Equal("employeeId", panel.GetCardAttribute().FullString);
                    Assert.Equal(SyncState.Completed, panel.GetOriginType());
                    object row = ManagerUnderTest.Field<IList>(panel, "_fieldItemRows")[1];
                    Button delete = (Button)row.GetType().GetField("AttrPropExtDeleteButton").GetValue(row);
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(delete, new object[] { EventArgs.Empty });
                    mgr.Save();
                }
                SyncSettings saved = rig.Saved;
                Assert.Equal(1, saved.TenantCount());
                Assert.Equal(ManagerRig.Tenant, saved.ReadTenantConfig(0).TenantName);
                Assert.Equal("employeeId", saved.ReadTenantCardAttribute(0));
                Assert.Equal("givenName=FirstName", string.Join(";", saved.ReadAttributeMappings(0).Select(m => m[0] + "=" + m[1])));
                Assert.Equal("Office", saved.ReadTenantFixedDepartment(0));
            }
        }

        [Fact]
        public void ATenantWhoseAppRegistrationFailsGivesAnErroneousPage()
        {
            using (ManagerRig rig = new ManagerRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                CatalogEntry tenant = new CatalogEntry { TenantName = ManagerRig.Tenant, ClientId = ManagerRig.ClientId, ClientSecret = "revoked" };
                AzureNet2Ctrl page = new AzureNet2Ctrl(mgr.Form, mgr.Settings, new AccessDataProvider(), tenant, 0, new List<AttributeInfo>(), new List<ZallerenCardType>(), new ToolTip());
                Assert.True(page.HasError);
                Assert.StartsWith(ManagerRig.Tenant + ": ", page.LastError);
            }
        }
    }
}
