using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using log4net;
using Net2MultiSyncServer.Configuration;
using Net2Sync;
using Net2Connection = AcuClient.AcuManager;

namespace Net2MultiSyncServer.DAO
{
    // Child-side counterpart of MainServerDAO: reads a child server and brings the users it holds for this master
    // (marked in the sync marker field, keyed by the master's user id in the user id field) in line with the master's
    public class ChildServerDAO
    {
        private static readonly ILog m_logger = LogManager.GetLogger("ChildSync");

        private Net2Connection m_net2;
        private ServerSettings m_settings;
        private CachedSettings m_net2SettingProvider;
        private UserLoader m_net2UserProvider;
        private AccessLevelLoader m_net2AccessLevelProvider;
        private UserSynchroniser m_userSynchroniser;
        private CardSynchroniser m_cardSynchroniser;
        private Dictionary<string, int> m_accessLevelIdsByName;
        private A.Department[] m_departments;

        public ChildServerDAO(Net2Connection net2, ServerSettings settings)
        {
            m_net2 = net2;
            m_settings = settings;
            m_net2SettingProvider = new CachedSettings(net2);
            m_net2UserProvider = new UserLoader(net2, settings.GetUserId(), settings.GetSyncMarker(), IsAdvancedPermissionsEnabled, settings.GetSyncAccessLevels());
            m_net2AccessLevelProvider = new AccessLevelLoader(net2);
            m_userSynchroniser = new UserSynchroniser(net2, IsAdvancedPermissionsEnabled);
            m_cardSynchroniser = new CardSynchroniser(net2);
        }

        public string Host => m_net2.ServerAddress;
        public bool IsAdvancedPermissionsEnabled => m_net2SettingProvider.IsAdvancedPermissionsEnabled();
        public int PINLength => m_net2SettingProvider.GetPinLength();
        public bool AllowDuplicatePins => m_net2SettingProvider.AllowsDuplicatePins();
        public bool IsExtendedUserModeEnabled => m_net2SettingProvider.IsExtendedUserModeEnabled();
        public bool IsLockDownEnabled => m_net2SettingProvider.IsLockDownEnabled();

        public string[] MissingDepartments { get; set; } = new string[0];
        public string[] MissingAccessLevels { get; set; } = new string[0];

        public A.Department[] Departments => new AccessLevelRecordReader(m_net2).GetAccessLevelRecords().ToArray();

        // Access level ids by lower-case name
        public Dictionary<string, int> AccessLevels => m_accessLevelIdsByName ?? (m_accessLevelIdsByName = m_net2AccessLevelProvider.GetAccessLevelIdsByName());

        public void Update(Dictionary<int, Net2UserInfoMultiSync> users, CancellationToken token, Dictionary<int, Net2UserInfoMultiSync> duplicatedMasterUsers = null)
        {
            foreach (string department in MissingDepartments.Where(d => !string.IsNullOrWhiteSpace(d)))
            {
                m_logger.InfoFormat("Creating department '{0}' on {1}.", department, Host);
                m_net2.AddDepartment(department);
            }
            foreach (string accessLevel in MissingAccessLevels.Where(a => !string.IsNullOrWhiteSpace(a)))
            {
                m_logger.InfoFormat("Creating access level '{0}' on {1}.", accessLevel, Host);
                m_net2.AddAccessLevel(accessLevel, new App.Admin.IntRange[0]);
            }
            m_accessLevelIdsByName = null;
            m_departments = null;
            if (duplicatedMasterUsers != null && duplicatedMasterUsers.Any())
            {
                m_logger.WarnFormat("{0} users of the master share their name with another user; their events are not synchronised.", duplicatedMasterUsers.Count);
            }

            Dictionary<int, Net2UserInfoMultiSync> childUsers = m_net2UserProvider.LoadUsers(false);
            foreach (KeyValuePair<int, Net2UserInfoMultiSync> user in users)
            {
                token.ThrowIfCancellationRequested();
                Net2UserInfoMultiSync childUser;
                childUsers.TryGetValue(user.Key, out childUser);
                Synchronise(user.Value, childUser);
            }
            foreach (Net2UserInfoMultiSync childUser in childUsers.Where(c => !users.ContainsKey(c.Key)).Select(c => c.Value))
            {
                token.ThrowIfCancellationRequested();
                childUser.SyncAction = Stage.Fourth;
                m_userSynchroniser.Synchronise(childUser);
            }
        }

        // A user of the master (added or changed), or a user of this child to delete
        public void UpdateSingleUser(Net2UserInfoMultiSync user, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            if (user.SyncAction == Stage.Fourth)
            {
                m_userSynchroniser.Synchronise(user);
                return;
            }
            Synchronise(user, m_net2UserProvider.QueryUsersByField(user.UserId).FirstOrDefault(IsMarked));
        }

        // The users of this master on this child with the name the where clause asks for
        public IEnumerable<Net2UserInfoMultiSync> GetUserByUsernameForDelete(string whereQuery)
        {
            DataSet users = UserLoader.QueryUsersFromDatabase(m_net2, whereQuery);
            if (users == null)
            {
                throw new a.DataException("The users of " + Host + " could not be read.");
            }
            return users.Tables[0].AsEnumerable()
                .SelectMany(row => m_net2UserProvider.QueryUsersById(false, row.Field<int>("UserID")))
                .ToList();
        }

        private bool IsMarked(Net2UserInfoMultiSync user)
        {
            return ServerSettings.ServerIdentifier.Equals(user.GetStrValueFromFieldName(m_settings.GetSyncMarker()));
        }

        // Adds the master's user to this child, or updates the child's copy; then its cards. The master's users are
        // shared by the children synchronised in parallel, so each one is locked while it carries this child's ids.
        private void Synchronise(Net2UserInfoMultiSync user, Net2UserInfoMultiSync childUser)
        {
            lock (user)
            {
                int masterUserId = user.UserId;
                try
                {
                    user.DepartmentId = GetDepartmentId(user.DepartmentName);
                    user.AccessLevelId = m_settings.GetSyncAccessLevels() || childUser == null ? GetAccessLevelId(user.AccessLevelName) : GetAccessLevelId(childUser.AccessLevelName);
                    if (childUser == null)
                    {
                        user.SyncAction = Stage.Second;
                        m_userSynchroniser.Synchronise(user);
                    }
                    else
                    {
                        user.UserId = childUser.UserId;
                        if (!user.Equals(childUser))
                        {
                            user.SyncAction = Stage.Third;
                            user.SetDifferences(childUser.GetDifferencesWithUpdatedUser(user));
                            m_userSynchroniser.Synchronise(user);
                        }
                    }
                    SynchroniseCards(user, childUser == null ? new PaxtonCardMultiSync[0] : childUser.Cards);
                }
                finally
                {
                    user.UserId = masterUserId;
                }
            }
        }

        private void SynchroniseCards(Net2UserInfoMultiSync user, PaxtonCardMultiSync[] childCards)
        {
            foreach (PaxtonCardMultiSync card in user.Cards)
            {
                PaxtonCardMultiSync childCard = childCards.FirstOrDefault(c => c.CardNumber == card.CardNumber);
                card.SyncAction = childCard == null ? Stage.Second : childCard.IsLost != card.IsLost ? Stage.Third : Stage.First;
                m_cardSynchroniser.Synchronise(card, user.UserId, user.GetFullName(true));
            }
            foreach (PaxtonCardMultiSync childCard in childCards.Where(c => !user.Cards.Any(card => card.CardNumber == c.CardNumber)))
            {
                childCard.SyncAction = Stage.Fourth;
                m_cardSynchroniser.Synchronise(childCard, user.UserId, user.GetFullName(true));
            }
        }

        private int GetDepartmentId(string name)
        {
            A.Department department = string.IsNullOrWhiteSpace(name) ? null : (m_departments ?? (m_departments = Departments)).FirstOrDefault(d => string.Equals(d.a(), name, StringComparison.OrdinalIgnoreCase));
            return department == null ? 0 : department.A();
        }

        private int GetAccessLevelId(string name)
        {
            int id;
            return name != null && AccessLevels.TryGetValue(name.ToLower(), out id) ? id : 0;
        }
    }
}
