using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Net2ADSyncServerMgr.Resources;
using FieldChoice = App.Admin.TextItem;

namespace ADSync.Config
{
    // Page of the field links: AD attributes filled into Net2 user fields, and Net2 user fields written to AD attributes
    public class FieldLinkPanel : PanelBase
    {
        public event EventHandler OnChange;

        private readonly ComboBox m_cmbAdSource, m_cmbNet2Target, m_cmbNet2Source, m_cmbAdTarget;
        private readonly ListBox m_lstAdToNet2, m_lstNet2ToAd;
        private readonly List<string[]> m_adToNet2 = new List<string[]>();
        private readonly List<string[]> m_net2ToAd = new List<string[]>();
        private readonly Dictionary<string, string> m_reservedAttributes = new Dictionary<string, string>();
        private List<string> m_attributes = new List<string>();
        private List<FieldChoice> m_net2Fields = new List<FieldChoice>();

        public FieldLinkPanel(ToolTip toolTip) : base(toolTip, ADGeneric_lang.hdrFieldLinks)
        {
            Add(new Label(), "lblAdToNet2", 12, 50, 540, ADGeneric_lang.adToNet2Fields);
            m_cmbAdSource = Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, "cmbAdSource", 12, 72, 200);
            m_cmbNet2Target = Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, "cmbNet2Target", 220, 72, 200);
            Add(new Button(), "btnLinkToNet2", 430, 71, 60, ADGeneric_lang.add).Click += (s, e) => Link(m_adToNet2, m_cmbAdSource.SelectedItem as string, Key(m_cmbNet2Target), 1);
            Add(new Button(), "btnUnlinkToNet2", 495, 71, 60, ADGeneric_lang.remove).Click += (s, e) => Unlink(m_adToNet2, m_lstAdToNet2);
            m_lstAdToNet2 = Add(new ListBox { Height = 100 }, "lstAdToNet2", 12, 100, 543);
            Add(new Label(), "lblNet2ToAd", 12, 212, 540, ADGeneric_lang.net2ToAdFields);
            m_cmbNet2Source = Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, "cmbNet2Source", 12, 234, 200);
            m_cmbAdTarget = Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, "cmbAdTarget", 220, 234, 200);
            Add(new Button(), "btnLinkToAd", 430, 233, 60, ADGeneric_lang.add).Click += (s, e) => Link(m_net2ToAd, Key(m_cmbNet2Source), m_cmbAdTarget.SelectedItem as string, -1);
            Add(new Button(), "btnUnlinkToAd", 495, 233, 60, ADGeneric_lang.remove).Click += (s, e) => Unlink(m_net2ToAd, m_lstNet2ToAd);
            m_lstNet2ToAd = Add(new ListBox { Height = 100 }, "lstNet2ToAd", 12, 262, 543);
        }

        public string Net2ADSyncField { get; set; }

        public string Net2SyncMarkerField { get; set; }

        // The Net2 fields filled from AD: {AD attribute, Net2 field}
        public List<string[]> GetNet2Fields() { return Copy(m_adToNet2); }

        public List<string[]> GetAdToNet2FieldPairs() { return Copy(m_adToNet2); }

        public List<string[]> GetNet2ToAdFieldPairs() { return Copy(m_net2ToAd); }

        public List<string[]> GetAdFieldGroupsToNet2Fields() { return Copy(m_adToNet2); }

        public List<string[]> GetNet2FieldGroupsToAdFields() { return Copy(m_net2ToAd); }

        // Net2 fields not filled from AD
        public List<FieldChoice> GetUnUsedNet2FieldNames()
        {
            return m_net2Fields.Where(f => !m_adToNet2.Exists(l => l[1] == f.Key)).ToList();
        }

        public void setAttributeNamesInMappingTable(List<string> attributes) { m_attributes = attributes; ShowLinks(); }

        public void setNet2FieldNamesInMappingTable(List<FieldChoice> fields) { m_net2Fields = fields; ShowLinks(); }

        public void setCardAttribute(string attribute) { Reserve("card", attribute); }

        public void setPinAttribute(string attribute) { Reserve("pin", attribute); }

        public void setLicensePlateAttribute(string attribute) { Reserve("plate", attribute); }

        public void setDepartmentAttribute(string attribute) { Reserve("department", attribute); }

        public void setAllFieldsToDefault()
        {
            m_adToNet2.Clear();
            m_net2ToAd.Clear();
            ShowLinks();
        }

        public void setupLinkedAdToNet2Fields(List<string[]> links) { m_adToNet2.Clear(); m_adToNet2.AddRange(links); ShowLinks(); }

        public void setupLinkedNet2ToAdFields(List<string[]> links) { m_net2ToAd.Clear(); m_net2ToAd.AddRange(links); ShowLinks(); }

        private static List<string[]> Copy(List<string[]> links) { return links.Select(l => (string[])l.Clone()).ToList(); }

        private static string Key(ComboBox combo) { FieldChoice f = combo.SelectedItem as FieldChoice; return f == null ? null : f.Key; }

        private string Net2Name(string key) { FieldChoice f = m_net2Fields.Find(n => n.Key == key); return f == null ? key : f.Value; }

        private void Reserve(string role, string attribute) { m_reservedAttributes[role] = attribute; ShowLinks(); }

        // Adds a link; a Net2 field is filled from one AD attribute only (uniqueIdx 1), links to AD are only kept once (-1)
        private void Link(List<string[]> links, string first, string second, int uniqueIdx)
        {
            if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second))
                return;
            string[] link = new[] { first, second };
            links.RemoveAll(l => uniqueIdx < 0 ? l[0] == first && l[1] == second : l[uniqueIdx] == link[uniqueIdx]);
            links.Add(link);
            ShowLinks();
        }

        private void Unlink(List<string[]> links, ListBox list)
        {
            if (list.SelectedIndex < 0)
                return;
            links.RemoveAt(list.SelectedIndex);
            ShowLinks();
        }

        private void ShowLinks()
        {
            List<string> free = m_attributes.Where(a => !m_reservedAttributes.ContainsValue(a)).ToList();
            Fill(m_cmbAdSource, free.ToArray());
            Fill(m_cmbAdTarget, free.ToArray());
            Fill(m_cmbNet2Target, m_net2Fields.Where(f => f.Key != Net2ADSyncField && f.Key != Net2SyncMarkerField).ToArray());
            Fill(m_cmbNet2Source, m_net2Fields.ToArray());
            m_lstAdToNet2.Items.Clear();
            m_adToNet2.ForEach(l => m_lstAdToNet2.Items.Add(l[0] + " -> " + Net2Name(l[1])));
            m_lstNet2ToAd.Items.Clear();
            m_net2ToAd.ForEach(l => m_lstNet2ToAd.Items.Add(Net2Name(l[0]) + " -> " + l[1]));
            OnChange?.Invoke(this, EventArgs.Empty);
        }

        private static void Fill(ComboBox combo, object[] items)
        {
            object selected = combo.SelectedItem;
            combo.Items.Clear();
            combo.Items.AddRange(items);
            if (selected != null && combo.Items.Contains(selected))
                combo.SelectedItem = selected;
        }
    }
}
