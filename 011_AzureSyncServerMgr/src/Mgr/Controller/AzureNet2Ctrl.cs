using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AccessOptions;
using AzureADXS.AzureDAOs;
using AzureADXS.Logic;
using AzureSyncGui;
using a;
using log4net;
using Net2AzureSyncServerMgr.DAOs;
using Net2AzureSyncServerMgr.Resources;
using Net2Base.Generic;
using Net2MgrBase.Controller;
using AttributeInfo = App.Admin.TextItem;
using AzureTenant = AccessService.CatalogEntry;
using Target = AccessOptions.CardAttributeSelectionForm.AttributeTarget;

namespace Net2AzureSyncServerMgr.Controller
{
    // Page of one tenant: which Azure attributes give card, licence plate, PIN, department and Net2 user fields; the evaluation
    // lists the tenant's groups named like Net2 access levels with their members. Written under the tenant's index.
    public class AzureNet2Ctrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("AzureNet2Ctrl");

        // Graph user properties offered as sources; those with properties of their own, and those holding lists
        private static readonly string[] UserProperties = { "employeeId", "employeeType", "displayName", "givenName", "surname", "mail",
            "userPrincipalName", "mobilePhone", "jobTitle", "department", "companyName", "officeLocation", "city", "postalCode" };
        private static readonly Dictionary<string, string[]> PropertiesOf = new Dictionary<string, string[]>
        {
            { "onPremisesExtensionAttributes", Enumerable.Range(1, 15).Select(i => "extensionAttribute" + i).ToArray() },
            { "employeeOrgData", new[] { "costCenter", "division" } }
        };
        private static readonly string[] ListProperties = { "businessPhones", "otherMails" };

        public event BoolValueChangeHandler OnActivityStartStop;

        private readonly AppSettings2 m_settings;
        private readonly AccessDataProvider m_net2;
        private readonly int m_index, m_source;
        private readonly AzureXS m_azure;
        private readonly AttributeRelationsControl m_panel;
        private readonly List<AttributeInfo> m_net2Fields;
        private readonly List<ZallerenCardType> m_cardTypes;
        private List<AzureApplicationIdAndName> m_applications = new List<AzureApplicationIdAndName>();
        private List<SchemaExtension> m_schemaExtensions = new List<SchemaExtension>();
        private ZallerenCardType m_cardType;
        private List<ZallerenCardType> m_ignoredCardTypes = new List<ZallerenCardType>();
        private bool m_hex, m_mifare, m_swapped;

        public AzureNet2Ctrl(Form baseForm, AppSettings2 settings, AccessDataProvider net2, AzureTenant tenant, int index, List<AttributeInfo> net2Fields,
            List<ZallerenCardType> cardTypes, ToolTip tooltip)
        {
            m_settings = settings;
            m_net2 = net2;
            m_index = index;
            m_source = Enumerable.Range(0, settings.TenantCount()).Where(i => settings.GetTenantValue(i, "Name") == tenant.TenantName).DefaultIfEmpty(-1).First();
            m_net2Fields = net2Fields ?? new List<AttributeInfo>();
            m_cardTypes = cardTypes ?? new List<ZallerenCardType>();
            m_azure = new AzureXS(tenant.TenantName, tenant.ClientId, tenant.ClientSecret);

            m_panel = new AttributeRelationsControl(tooltip);
            m_panel.ShowTitle(tenant.TenantName);
            m_panel.AddCardClearedListener((s, ape) => EditAccessMeans(Target.Card, ape));
            m_panel.AddLpClearedListener((s, ape) => EditAccessMeans(Target.LicencePlate, ape));
            m_panel.AddPinClearedListener((s, ape) => EditAccessMeans(Target.Pin, ape));
            m_panel.AddDepartmentChangedListener((s, ape) => EditDepartment(ape));
            m_panel.AddChangedListener((s, e) => EditRelation(null, null));
            m_panel.AddAttributeEditedListener((s, ape, field) => EditRelation(ape, field));
            m_panel.AddEvaluatedListener((s, e) => ShowGroups());
            baseForm.Controls.Add(m_panel);
            m_panel.Location = new Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_panel.Visible = false;

            try
            {
                m_applications = m_azure.GetAllApplicationNamesAndId();
                m_schemaExtensions = m_azure.GetUserAssignableSchemaExtensions().Select(x => new SchemaExtension(x.description, x.id)).ToList();
            }
            catch (Exception ex)
            {
                HasError = true;
                LastError = tenant.TenantName + ": " + ex.Message;
                m_logger.Error(LastError);
            }
        }

        public bool HasError { get; private set; }

        public string LastError { get; private set; }

        public bool MustBeConcealed { get; set; }

        // Once the tenant pages are built: the page shows the tenant's saved attributes, its evaluation still to be done
        public void ActivateControl()
        {
            Init();
            m_panel.SetEvaluateHighlighted(true);
        }

        public void Init()
        {
            int j = m_source;
            m_panel.SetCardAttribute(Parse(m_settings.ReadTenantCardAttribute(j)));
            m_panel.SetLpAttribute(Parse(m_settings.ReadTenantLicencePlateAttribute(j)));
            m_panel.SetPinAttribute(Parse(m_settings.ReadTenantPinAttribute(j)));
            m_hex = m_settings.ReadTenantCardHex(j);
            m_mifare = m_settings.ReadTenantCardMifare(j);
            m_swapped = m_settings.ReadTenantCardSwapped(j);
            m_cardType = m_cardTypes.FirstOrDefault(t => (int)t.CardType == m_settings.ReadTenantCardType(j));
            List<int> ignored = m_settings.ReadIgnoredCardTypes(j);
            m_ignoredCardTypes = m_cardTypes.Where(t => ignored.Contains((int)t.CardType)).ToList();
            m_panel.SetCustomOriginText(m_settings.ReadTenantFixedDepartment(j));
            m_panel.SetDepartmentAttribute(Parse(m_settings.ReadTenantDepartmentAttribute(j)));
            m_panel.SetOriginType(m_settings.ReadTenantDepartmentSource(j));
            m_panel.SetAttributeFields(m_settings.ReadAttributeMappings(j).Select(m => new AttributeNet2FieldInfo { AttrPropertyExt = Parse(m[0]), FieldItem = Net2Field(m[1]) }).ToList());
        }

        public void Activate()
        {
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public bool IsValid()
        {
            return true;
        }

        public bool IsChanged()
        {
            return Values().Any(v => m_settings.GetTenantValue(m_index, v.Key) != v.Value);
        }

        public void WriteSettings()
        {
            foreach (KeyValuePair<string, string> value in Values())
            {
                m_settings.SetTenantValue(m_index, value.Key, value.Value);
            }
            m_logger.DebugFormat("WriteSettings(): tenant {0}: {1}", m_index, string.Join(", ", Values().Select(v => v.Key + "=" + v.Value)));
        }

        // The tenant's settings as the service reads them
        private Dictionary<string, string> Values()
        {
            return new Dictionary<string, string>
            {
                { "CardAttribute", Full(m_panel.GetCardAttribute()) },
                { "LicencePlateAttribute", Full(m_panel.GetLpAttribute()) },
                { "PinAttribute", Full(m_panel.GetPinAttribute()) },
                { "FieldMappings", string.Join(";", m_panel.GetAttributeFields().Where(f => Full(f.AttrPropertyExt) != "").Select(f => f.AttrPropertyExt.FullString + "=" + f.FieldItem.Key)) },
                { "CardHex", m_hex.ToString() },
                { "CardMifare", m_mifare.ToString() },
                { "CardSwapped", m_swapped.ToString() },
                { "CardType", m_cardType == null ? "1" : ((int)m_cardType.CardType).ToString() },
                { "IgnoredCardTypes", string.Join(",", m_ignoredCardTypes.Select(t => (int)t.CardType)) },
                { "DepartmentSource", ((int)m_panel.GetOriginType()).ToString() },
                { "FixedDepartment", m_panel.GetCustomOriginText() ?? "" },
                { "DepartmentAttribute", Full(m_panel.GetDepartmentAttribute()) }
            };
        }

        private static string Full(AttrPropertyExtension ape)
        {
            return ape == null ? "" : ape.FullString;
        }

        private AttributeInfo Net2Field(string name)
        {
            return m_net2Fields.FirstOrDefault(f => f.Key == name) ?? new AttributeInfo(name, name);
        }

        private static List<AzureUserAttributes> UserAttributes()
        {
            return UserProperties.Select(p => new AzureUserAttributes(p))
                .Concat(PropertiesOf.Select(p => new AzureUserAttributesWithProperties(p.Key, p.Value)))
                .Concat(ListProperties.Select(p => new AzureStringList(p))).OrderBy(p => p.Name).ToList();
        }

        // An attribute as the settings hold it: "attribute", "attribute.property", "extension_<app>_name", "<schema extension>.property", "[set].attribute"
        public AttrPropertyExtension Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            int dot = text.IndexOf('.', text.StartsWith("[") ? Math.Max(0, text.IndexOf(']')) : 0);
            string name = dot < 0 ? text : text.Substring(0, dot), property = dot < 0 ? null : text.Substring(dot + 1);
            SchemaExtension schemaExtension = m_schemaExtensions.FirstOrDefault(x => x.ID == name);
            AttrPropertyExtension ape = new AttrPropertyExtension();
            if (text.StartsWith("["))
            {
                ape.SecurityAttribute = new SecurityAttributeSet(name) { SelectedAttributeName = property };
            }
            else if (text.StartsWith(UiAssets.UiStrings.aN()))
            {
                ape.AppExtAttribute = new ApplicationExtensionAttribute(text, text, new AzureApplicationIdAndName { id = "", displayName = "" });
            }
            else if (schemaExtension != null)
            {
                ape.SchemaExtension = schemaExtension.Clone();
                ape.SchemaExtension.SelectedPropertyName = property;
            }
            else if (PropertiesOf.ContainsKey(name))
            {
                ape.UserAttribute = new AzureUserAttributesWithProperties(name, PropertiesOf[name]) { SelectedUAPropertyName = property };
            }
            else
            {
                ape.UserAttribute = ListProperties.Contains(text) ? new AzureStringList(text) : new AzureUserAttributes(text);
            }
            return ape;
        }

        // Extension attributes of one of the tenant's applications
        public List<ApplicationExtensionAttribute> ExtensionAttributes(string applicationId)
        {
            AzureApplicationIdAndName application = m_applications.FirstOrDefault(x => x.id == applicationId);
            if (application == null)
            {
                return new List<ApplicationExtensionAttribute>();
            }
            return m_azure.GetApplicationExtensionProperties(applicationId).Select(p => new ApplicationExtensionAttribute(p.name, p.id, application)).ToList();
        }

        #region Dialogs
        private void EditAccessMeans(Target target, AttrPropertyExtension current)
        {
            using (CardAttributeSelectionForm form = new CardAttributeSelectionForm())
            {
                form.Applications = m_applications;
                form.UserAttributes = UserAttributes();
                form.SchemaExtensions = m_schemaExtensions;
                form.SecurityAttributeSets = new List<SecurityAttributeSet>();
                form.AllCardTypes = m_cardTypes;
                form.SourceCardTypes = m_cardTypes;
                form.IgnoredCardTypes = m_ignoredCardTypes;
                form.SelectedCardType = m_cardType;
                form.ExpectMifareCardNos = m_mifare;
                form.ExpectBytesSwapped = m_swapped;
                form.ExpectHexNumbers = m_hex;
                form.CardAttribute = target == Target.Card ? current : m_panel.GetCardAttribute();
                form.LicencePlateAttribute = target == Target.LicencePlate ? current : m_panel.GetLpAttribute();
                form.PinAttribute = target == Target.Pin ? current : m_panel.GetPinAttribute();
                form.CurrentTarget = target;
                form.ApplicationSelected += (s, id) => form.ExtensionAttributes = ExtensionAttributes(id);
                bool ok = form.ShowDialog(m_panel) == DialogResult.OK;
                ApplyAccessMeans(target, ok ? form : null, current);
            }
        }

        // The access means the dialog gives (with the card settings, for the card), or the one before if it was cancelled
        public void ApplyAccessMeans(Target target, CardAttributeSelectionForm form, AttrPropertyExtension current)
        {
            if (target == Target.Card)
            {
                m_panel.SetCardAttribute(form == null ? current : form.CardAttribute);
                if (form != null)
                {
                    m_cardType = form.SelectedCardType;
                    m_ignoredCardTypes = form.IgnoredCardTypes;
                    m_mifare = form.ExpectMifareCardNos;
                    m_swapped = form.ExpectBytesSwapped;
                    m_hex = form.ExpectHexNumbers;
                }
            }
            else if (target == Target.LicencePlate)
            {
                m_panel.SetLpAttribute(form == null ? current : form.LicencePlateAttribute);
            }
            else
            {
                m_panel.SetPinAttribute(form == null ? current : form.PinAttribute);
            }
        }

        private void EditDepartment(AttrPropertyExtension current)
        {
            using (DepartmentSelectionForm form = new DepartmentSelectionForm())
            {
                form.Applications = m_applications;
                form.UserAttributes = UserAttributes();
                form.SchemaExtensions = m_schemaExtensions;
                form.FixedDepartmentNames = m_net2.GetSortedDepartmentNames();
                form.FixedDepartmentName = m_panel.GetCustomOriginText();
                form.SelectedAttribute = current;
                form.AttributeMode = m_panel.GetOriginType();
                form.ApplicationSelected += (s, id) => form.ApplicationAttributes = ExtensionAttributes(id);
                if (form.ShowDialog(m_panel) == DialogResult.OK)
                {
                    ApplyDepartment(form);
                }
            }
        }

        // The department source the dialog gives: its value first, then the source type the page shows
        public void ApplyDepartment(DepartmentSelectionForm form)
        {
            m_panel.SetCustomOriginText(form.FixedDepartmentName);
            m_panel.SetDepartmentAttribute(form.SelectedAttribute);
            m_panel.SetOriginType(form.AttributeMode);
        }

        // A new relation, or the one whose edit button was pressed (back unchanged if the dialog is cancelled)
        private void EditRelation(AttrPropertyExtension current, AttributeInfo field)
        {
            using (Form form = new Form { Text = Generic_lang.lblAzureRelations, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(420, 120) })
            {
                ComboBox attributes = new ComboBox { Location = new Point(10, 10), Width = 400, Text = Full(current) };
                attributes.Items.AddRange(UserAttributes().Select(x => (object)x.Name).ToArray());
                ComboBox fields = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(10, 45), Width = 400 };
                fields.Items.AddRange(m_net2Fields.ToArray());
                fields.SelectedItem = field;
                Button ok = new Button { Text = Generic_lang.btnOK, DialogResult = DialogResult.OK, Location = new Point(250, 85) };
                Button cancel = new Button { Text = Generic_lang.btnCancel, DialogResult = DialogResult.Cancel, Location = new Point(335, 85) };
                form.Controls.AddRange(new Control[] { attributes, fields, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog(m_panel) == DialogResult.OK && fields.SelectedItem != null && attributes.Text.Trim() != "")
                {
                    AddRelation(attributes.Text.Trim(), (AttributeInfo)fields.SelectedItem);
                }
                else if (field != null)
                {
                    m_panel.AddAttributeRow(current, field);
                }
            }
        }

        public void AddRelation(string attribute, AttributeInfo field)
        {
            m_panel.AddAttributeRow(Parse(attribute), field);
        }

        private void ShowGroups()
        {
            OnActivityStartStop?.Invoke(this, true);
            try
            {
                using (AzureGroupsForm form = EvaluateGroups())
                {
                    OnActivityStartStop?.Invoke(this, false);
                    form.ShowDialog(m_panel);
                }
            }
            catch (Exception ex)
            {
                OnActivityStartStop?.Invoke(this, false);
                m_panel.SetEvaluateHighlighted(true);
                FlexibleMessageBox.Show(ex.Message, Generic_lang.pageHdr);
            }
        }

        // The tenant's groups named like Net2 access levels with their members (users once each, with their groups);
        // "show all groups found" lists every group of the tenant
        public AzureGroupsForm EvaluateGroups()
        {
            List<string> accessLevels = m_net2.GetAccessLevelNames();
            List<AzureGroup> groups = m_azure.GetAllGroups();
            List<AzureGroup> synced = groups.Where(g => accessLevels.Contains(g.displayName, StringComparer.OrdinalIgnoreCase)).ToList();
            Dictionary<string, List<AzureUser>> members = Task.Run(() => m_azure.GetGroupUserMembersTask(synced.Select(g => g.id).ToList())).Result;
            Dictionary<string, List<AzureUser>> byName = synced.ToDictionary(g => g.displayName, g => members[g.id]);
            Dictionary<AzureUser, List<string>> users = new Dictionary<AzureUser, List<string>>();
            foreach (KeyValuePair<string, List<AzureUser>> group in byName)
            {
                foreach (AzureUser user in group.Value)
                {
                    AzureUser key = users.Keys.FirstOrDefault(u => u.id == user.id) ?? user;
                    if (!users.ContainsKey(key))
                    {
                        users[key] = new List<string>();
                    }
                    users[key].Add(group.Key);
                }
            }
            AzureGroupsForm form = new AzureGroupsForm(string.Join(Environment.NewLine, groups.Select(g => g.displayName)));
            form.LoadGroups(byName);
            form.SetUserMemberships(users);
            return form;
        }
        #endregion
    }
}
