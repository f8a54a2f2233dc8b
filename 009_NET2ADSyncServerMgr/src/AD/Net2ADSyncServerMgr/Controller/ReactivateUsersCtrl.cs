/*
 * Lists inactive Net2 users and reactivates the ones the operator flags. The host fills
 * InactiveUsers and Departments. The panel's confirm action calls OnReactivateUsersClicked, which
 * sends each flagged user through UpdateUser to UserRepository.UpdateUserRecord. The page keeps no
 * settings, so IsChanged, IsValid and WriteSettings return fixed values or do nothing. Users are
 * written one at a time, so a failure stops the run and users updated earlier stay reactivated;
 * the error is logged and shown in a message box.
 */
using A;
using log4net;
using ADSync.Config;
using Net2Base.DAO;
using Net2Base.Generic;
using Net2ADSyncServerMgr.Resources;
using Net2MgrBase.Controller;
using System;
using System.Linq;
using System.Windows.Forms;
using a;

namespace Net2ADSyncServerMgr.Controller
{
    public class ReactivateUsersCtrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("ReactivateUsersCtrl");

        private UserRepository m_net2Client;
        private SyncSettings m_settings;

        private ReactivateUsersControl m_panel;

        public System.Collections.Generic.List<FlaggedUserInfo> InactiveUsers
        {
            get { return m_panel.GetUsers(); }
            set { m_panel.SetUsers(value); }
        }

        public System.Collections.Generic.List<ComboItem> Departments
        {
            set { m_panel.LoadDepartments(value); }
        }

        public bool MustBeConcealed { get; set; }

        public ReactivateUsersCtrl(Form baseForm, SyncSettings settings, UserRepository net2, ToolTip tooltip)
        {
            m_net2Client = net2;
            m_settings = settings;

            m_panel = new ReactivateUsersControl(tooltip);
            m_panel.AddConfirmedHandler(OnReactivateUsersClicked);

            baseForm.Controls.Add(m_panel);

            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            m_panel.Visible = false;
        }

        public void Activate()
        {
            m_panel.Visible = true;
            m_logger.Debug("Activated.");
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public void Init()
        {

        }

        public bool IsChanged()
        {
            return false;
        }

        public bool IsValid()
        {
            return true;
        }

        public void WriteSettings()
        {
        }

        private void OnReactivateUsersClicked(object sender, EventArgs e)
        {
            try
            {
                // ToList takes the flagged users once, before any update is made.
                var lstSelected = InactiveUsers.Where(x => x.GetIsFlagged()).ToList();
                foreach (FlaggedUserInfo reactUser in lstSelected)
                {
                    UpdateUser(reactUser);
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex.Message);
                FlexibleMessageBox.Show(ex.Message, ADGeneric_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void UpdateUser(Net2UserInfo net2User)
        {
            String[] custFields = GetCustomFields(net2User);
            net2User.Active = true;
            // When the selected department gives "-1", the user keeps their current department.
            // Any other value is parsed as the new department id. int.Parse throws on non-numeric
            // text, and the click handler catches that.
            if (m_panel.GetSelectedDepartment().B() != "-1")
                net2User.DepartmentId = int.Parse(m_panel.GetSelectedDepartment().B());

            // A missing activation date is replaced by UserRepository.GetSecondDate.
            if(!m_net2Client.UpdateUserRecord(net2User.UserId, net2User.AccessLevelId, net2User.DepartmentId, net2User.AntiPassbackUser,
                                    net2User.AlarmUser, net2User.FirstName, net2User.MiddleName, net2User.Surname,
                                    net2User.Telephone, net2User.Extension, net2User.PinCode, net2User.ActivationDate ?? UserRepository.GetSecondDate,
                                    net2User.Active, net2User.Fax, net2User.ExpiryDate.Value, custFields))
            {
                // A last error containing "deadlocked" becomes a DeadlockException, and anything
                // else a DataAccessException. Both carry the user and the repository's message.
                if(m_net2Client.GetLastError.Contains("deadlocked"))
                    throw new DeadlockException("Failed to modify [User: " + net2User.ToString() + "]. ErrorMessage: '" + m_net2Client.GetLastError + "'");

                throw new DataAccessException("Failed to modify [User: " + net2User.ToString() + "]. ErrorMessage: '" + m_net2Client.GetLastError + "'");
            }
        }

        private String[] GetCustomFields(Net2UserInfo net2user)
        {
            // Fifteen entries: slot 0 is null and slots 1 to 14 hold Field1 to Field14 in order.
            return new String[] { null, net2user.Field1_100, net2user.Field2_100, net2user.Field3_50, net2user.Field4_50, 
                net2user.Field5_50, net2user.Field6_50, net2user.Field7_50, net2user.Field8_50, net2user.Field9_50, 
                net2user.Field10_50, net2user.Field11_50, net2user.Field12_50, net2user.Field13_Memo, net2user.Field14_50 };
        }
    }
}
