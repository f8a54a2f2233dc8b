/*
 * Gives the server cached access to one Net2 connection's users, duplicate users and access
 * levels, and reads its settings directly. The constructor builds a settings reader, a user loader
 * and an access-level loader over the same connection. The user loader receives the
 * advanced-permissions flag as it reads at that moment. Each cached property loads on first read,
 * and loads again whenever its cache is null or empty, so an empty result is fetched again on the
 * next read. DuplicatedUsers, Departments and AdvancedAccessLevels all read Users, so reading any
 * of them can trigger the user load first.
 */
using System.Collections.Generic;
using System.Linq;
using Net2Connection = AcuClient.AcuManager;
using Net2MultiSyncServer.Configuration;
using Net2Sync;
using Net2Base.Net2Proxy;

namespace Net2MultiSyncServer.DAO
{
    public class MainServerDAO
    {
        private CachedSettings m_net2SettingProvider;
        private UserLoader m_net2UserProvider;
        private AccessLevelLoader m_net2AccessLevelProvider;

        private Dictionary<int, string> m_accessLevelsById;
        private List<string> m_accessLevelNamesWithCase;
        private Dictionary<int, Net2UserInfoMultiSync> m_users;
        private Dictionary<int, Net2UserInfoMultiSync> m_dup_users;

        public MainServerDAO(Net2Connection net2, ServerSettings settings)
        {
            // Must be assigned before the user loader is built, because the
            // IsAdvancedPermissionsEnabled argument reads this field; swapping the two statements
            // would throw a NullReferenceException.
            this.m_net2SettingProvider = new CachedSettings(net2);
            this.m_net2UserProvider = new UserLoader(net2,
                                                          settings.GetUserId(),
                                                          settings.GetSyncMarker(),
                                                          this.IsAdvancedPermissionsEnabled,
                                                          settings.GetSyncAccessLevels(),
                                                          settings.GetServiceApiEnabled());
            this.m_net2AccessLevelProvider = new AccessLevelLoader(net2);
            // The access-level caches start empty rather than null, and their getters load on
            // first read either way; the user caches stay null until they are first read.
            this.m_accessLevelsById = new Dictionary<int, string>();
            this.m_accessLevelNamesWithCase = new List<string>();
        }

        public bool IsAdvancedPermissionsEnabled => this.m_net2SettingProvider.IsAdvancedPermissionsEnabled();
        public int PINLength => this.m_net2SettingProvider.GetPinLength();
        public bool AllowDuplicatePins => this.m_net2SettingProvider.AllowsDuplicatePins();
        public bool IsExtendedUserModeEnabled => this.m_net2SettingProvider.IsExtendedUserModeEnabled();
        public bool IsLockDownEnabled => this.m_net2SettingProvider.IsLockDownEnabled();

        public Dictionary<int, Net2UserInfoMultiSync> Users
        {
            get
            {
                // A null or an empty cache both trigger a load, so assigning null or an empty
                // dictionary through the setter forces a reload on the next read.
                if (this.m_users == null || !this.m_users.Any())
                {
                    this.m_users = this.m_net2UserProvider.LoadUsers(true);
                }
                return this.m_users;
            }
            set
            {
                this.m_users = value;
            }
        }

        public Dictionary<int, Net2UserInfoMultiSync> DuplicatedUsers
        {
            get
            {
                if (this.m_dup_users == null || !this.m_dup_users.Any())
                {
                    // Reading Users here loads the users first if that cache is null or empty.
                    this.m_dup_users = this.m_net2UserProvider.DeduplicateUsers(true, Users);
                }
                return this.m_dup_users;
            }
            set
            {
                this.m_dup_users = value;
            }
        }

        /// <summary>
        /// Recomputed from Users on every read; Distinct removes repeated entries under the element
        /// type's own equality.
        /// </summary>
        public A.Department[] Departments
        {
            get
            {
                return this.Users.Select(u => new A.Department(u.Value.DepartmentId, u.Value.DepartmentName)).Distinct().ToArray();
            }
        }

        public Dictionary<int, string> AccessLevels
        {
            get
            {
                if (this.m_accessLevelsById == null || !this.m_accessLevelsById.Any())
                {
                    this.m_accessLevelsById = this.m_net2AccessLevelProvider.GetAccessLevelNamesById();
                }
                return this.m_accessLevelsById;
            }
        }

        public List<string> AccessLevelNamesWithCase
        {
            get
            {
                if (this.m_accessLevelNamesWithCase == null || !this.m_accessLevelNamesWithCase.Any())
                {
                    this.m_accessLevelNamesWithCase = this.m_net2AccessLevelProvider.GetDistinctAccessLevelNames();
                }
                return this.m_accessLevelNamesWithCase;
            }
        }

        /// <summary>
        /// Built afresh on every read, with one loader call per distinct UserId among the cached
        /// users; the ContainsKey check skips repeated ids.
        /// </summary>
        public Dictionary<int, string[]> AdvancedAccessLevels
        {
            get
            {
                var advancedAccessLevels = new Dictionary<int, string[]>();
                foreach (var user in Users.Values)
                {
                    if (!advancedAccessLevels.ContainsKey(user.UserId))
                    {
                        advancedAccessLevels[user.UserId] = this.m_net2AccessLevelProvider.GetAccessLevelNames(user.UserId);
                    }
                }
                return advancedAccessLevels;
            }
        }

        /// <summary>
        /// Not cached: each call queries the loader directly.
        /// </summary>
        public HashSet<Net2UserInfoMultiSync> GetUserById(int userId)
        {
            return this.m_net2UserProvider.QueryUsersById(true, userId);
        }
    }
}
