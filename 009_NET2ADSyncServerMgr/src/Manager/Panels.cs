using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Net2ADSyncServer.DAO;
using Net2ADSyncServerMgr.Resources;

namespace ADSync.Config
{
    // Page of the photos to ignore: AD photos held by more than one user (placeholders), found by a search, checked to be ignored
    public class PhotosToIgnorePanel : PanelBase
    {
        private readonly Button m_btnSearch;
        private readonly CheckedListBox m_lstPhotos;
        private readonly PictureBox m_picPhoto;

        public PhotosToIgnorePanel(ToolTip toolTip) : base(toolTip, ADGeneric_lang.hdrPhotosToIgnore)
        {
            Add(new Label { Height = 36 }, "lblPhotosInfo", 12, 50, 550, ADGeneric_lang.photosToIgnoreInfo);
            m_btnSearch = Add(new Button(), "btnSearch", 12, 90, 130, ADGeneric_lang.search);
            m_lstPhotos = Add(new CheckedListBox { Height = 250, CheckOnClick = true, DisplayMember = "MD5Sum" }, "lstPhotos", 12, 125, 330);
            m_picPhoto = Add(new PictureBox { Height = 200, SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle }, "picPhoto", 355, 125, 200);
            m_lstPhotos.SelectedIndexChanged += (s, e) => ShowPhoto(m_lstPhotos.SelectedItem as PhotoInfo);
        }

        public void AddButton1Click(EventHandler handler) { m_btnSearch.Click += handler; }

        public void EvaluationFinished(List<PhotoInfo> photos)
        {
            m_lstPhotos.Items.Clear();
            foreach (PhotoInfo photo in photos)
                m_lstPhotos.Items.Add(photo, photo.Checked);
        }

        public List<string> SelectedMD5Sums
        {
            get { return m_lstPhotos.CheckedItems.Cast<PhotoInfo>().Select(p => p.MD5Sum).ToList(); }
        }

        private void ShowPhoto(PhotoInfo photo)
        {
            try
            {
                m_picPhoto.Image = photo == null || photo.Photo == null ? null : Image.FromStream(new MemoryStream(photo.Photo));
            }
            catch (ArgumentException)
            {
                m_picPhoto.Image = null;
            }
        }
    }

    // Page of the derived access levels: the base access levels each derived (DR_AL_) access level is made of
    public class DerivedAccessLevelOverviewPanel : PanelBase
    {
        public event EventHandler OnRefreshALs;

        private readonly TreeView m_tree;

        public DerivedAccessLevelOverviewPanel(ToolTip toolTip) : base(toolTip, ADGeneric_lang.hdrDerivedAccessLevels)
        {
            m_tree = Add(new TreeView { Height = 290 }, "tvDerivedAccessLevels", 12, 50, 550);
            Add(new Button(), "btnRefresh", 432, 348, 130, ADGeneric_lang.refresh).Click += (s, e) => OnRefreshALs?.Invoke(this, EventArgs.Empty);
        }

        public void SetBaseAccessLevelsPerDerivedAccessLevel(Dictionary<string, List<string>> levels)
        {
            m_tree.Nodes.Clear();
            foreach (KeyValuePair<string, List<string>> derived in levels ?? new Dictionary<string, List<string>>())
                m_tree.Nodes.Add(new TreeNode(derived.Key, derived.Value.Select(b => new TreeNode(b)).ToArray()));
            m_tree.ExpandAll();
        }
    }

    // One failover server of the AD connection page: its name and a delete button
    public class FailOverServerRow : UserControl
    {
        private readonly TextBox m_txtServer;
        private EventHandler m_deleteHandler;

        public FailOverServerRow(ToolTip toolTip)
        {
            m_txtServer = new TextBox { Name = "txtFailOverServer", Location = new Point(5, 8), Width = 440 };
            PictureBox delete = new PictureBox { Name = "picDelete", Location = new Point(455, 6), Size = new Size(24, 24), Image = Resources2.ResourceBitmap14(), Cursor = Cursors.Hand };
            toolTip.SetToolTip(delete, ADGeneric_lang.adRemoveFailOverServer);
            delete.Click += (s, e) => m_deleteHandler?.Invoke(this, e);
            m_txtServer.TextChanged += (s, e) => m_txtServer.ForeColor = SystemColors.WindowText;
            Controls.Add(m_txtServer);
            Controls.Add(delete);
        }

        public EventHandler Delete_handler { set { m_deleteHandler = value; } }

        public string GetServerName() { return m_txtServer.Text.Trim(); }

        public void SetServerName(string name) { m_txtServer.Text = name; }

        public void SetServerNameRed() { m_txtServer.ForeColor = Color.Red; }
    }

    // The explanation of the card attribute mapping
    public class CardAttributeInfoDialog : Form
    {
        private readonly Label m_info;

        public CardAttributeInfoDialog()
        {
            ClientSize = new Size(420, 220);
            StartPosition = FormStartPosition.CenterParent;
            m_info = new Label { Name = "lblInfo", Location = new Point(12, 12), Size = new Size(396, 160) };
            Button ok = new Button { Name = "btnOk", Text = Net2MgrBase.Resources.Generic_lang.close, DialogResult = DialogResult.OK, Location = new Point(318, 182), Size = new Size(90, 28) };
            Controls.Add(m_info);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public void SetInfoText(string text) { m_info.Text = text; }
    }

    // Links AD users to Net2 users made before the sync: the Net2 user of the same name gets the AD key and the sync marker
    public class AdRelationForm : Form
    {
        private readonly UserRepository m_net2;
        private readonly string m_markerField, m_keyField, m_surnameAttribute, m_markerValue;
        private readonly DataGridView m_grid;
        private readonly List<Tuple<ADUserInfo, AccessLevelUser>> m_pairs = new List<Tuple<ADUserInfo, AccessLevelUser>>();
        private readonly HashSet<int> m_pairedUserIds = new HashSet<int>();

        public AdRelationForm(UserRepository net2, string markerField, string keyField, string surnameAttribute, string markerValue, CardMetaInfo cardInfo, List<string[]> linkedFields)
        {
            m_net2 = net2;
            m_markerField = markerField;
            m_keyField = keyField;
            m_surnameAttribute = surnameAttribute;
            m_markerValue = markerValue;
            Text = ADGeneric_lang.linkUsers;
            ClientSize = new Size(600, 400);
            StartPosition = FormStartPosition.CenterParent;
            m_grid = new DataGridView { Name = "grdLinks", Location = new Point(12, 12), Size = new Size(576, 336), AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = ADGeneric_lang.adUser, ReadOnly = true });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = ADGeneric_lang.net2User, ReadOnly = true });
            m_grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = ADGeneric_lang.link });
            Button link = new Button { Name = "btnLink", Text = ADGeneric_lang.linkUsers, Location = new Point(402, 360), Size = new Size(90, 28) };
            Button close = new Button { Name = "btnClose", Text = Net2MgrBase.Resources.Generic_lang.close, DialogResult = DialogResult.Cancel, Location = new Point(498, 360), Size = new Size(90, 28) };
            link.Click += (s, e) => { LinkCheckedUsers(); Close(); };
            Controls.Add(m_grid);
            Controls.Add(link);
            Controls.Add(close);
        }

        // Pairs each AD user with the best Net2 user of its name not linked to AD yet
        public void SetUserList(List<ADUserInfo> adUsers)
        {
            foreach (ADUserInfo adUser in adUsers ?? new List<ADUserInfo>())
            {
                string surname = adUser.GetADAttributeValue(m_surnameAttribute) as string ?? adUser.LastName;
                if (string.IsNullOrEmpty(surname))
                    continue;
                List<AccessLevelUser> candidates = m_net2.GetUsersById(string.IsNullOrEmpty(adUser.FirstName) ? "%" : adUser.FirstName, surname).Values
                    .Where(u => !m_pairedUserIds.Contains(u.UserId) && string.IsNullOrEmpty(FieldValue(u, m_keyField))).ToList();
                if (candidates.Count == 0)
                    continue;
                candidates.Sort(new UserNameComparer(adUser));
                AccessLevelUser net2User = candidates[candidates.Count - 1];
                m_pairedUserIds.Add(net2User.UserId);
                m_pairs.Add(Tuple.Create(adUser, net2User));
                m_grid.Rows.Add(adUser.FullUserString, net2User.FirstName + " " + net2User.Surname, true);
            }
        }

        private void LinkCheckedUsers()
        {
            for (int i = 0; i < m_pairs.Count; i++)
            {
                if (!(bool)m_grid.Rows[i].Cells[2].Value)
                    continue;
                AccessLevelUser net2User = m_pairs[i].Item2;
                SetFieldValue(net2User, m_keyField, m_pairs[i].Item1.sAMAccountName);
                SetFieldValue(net2User, m_markerField, m_markerValue);
                m_net2.SaveUser(net2User);
            }
        }

        private static string FieldValue(object user, string field)
        {
            PropertyInfo property = user.GetType().GetProperty(field, BindingFlags.Instance | BindingFlags.Public);
            return property == null ? null : property.GetValue(user, null) as string;
        }

        private static void SetFieldValue(object user, string field, string value)
        {
            PropertyInfo property = user.GetType().GetProperty(field, BindingFlags.Instance | BindingFlags.Public);
            if (property != null)
                property.SetValue(user, value, null);
        }
    }
}
