using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AcuClient;
using AL_MergeHandling.DAOs;
using App.Admin;
using log4net;
using Net2Base.DAO;

namespace B
{
    // The Net2 connection the access targets work on (with Net2's access levels and their areas), and the log source name
    public class LoggingContext
    {
        public static string SourceName;

        public LoggingContext(AcuManager net2)
        {
            Net2 = net2;
        }

        public AcuManager Net2 { get; private set; }

        public AccessLevelList LoadAccessLevels()
        {
            DataSet ds = Net2.QueryDb<Dictionary<string, string>>("SELECT a.AccessLevelID, a.AccessLevelName, d.AreaID, d.TimezoneID FROM AccessLevels a LEFT JOIN AccessLevelDetail d ON d.AccessLevelID = a.AccessLevelID ORDER BY a.AccessLevelID");
            if (!RowValueReader.HasRows(ds, true))
            {
                throw new a.SyncException("Failed to load the Net2 access levels: " + Net2.BuildErrorMessage());
            }
            AccessLevelList list = new AccessLevelList();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                int id = RowValueReader.GetInt(row, 0, 0);
                AccessLevel al = list.AccessLevelById(id);
                if (al == null)
                {
                    list.Add(al = new AccessLevel(id, RowValueReader.GetString(row, 1, "")));
                }
                if (RowValueReader.GetNullableInt(row, 2).HasValue)
                {
                    al.AddNewAccessLevelMember(RowValueReader.GetInt(row, 2, 0), new Net2TimeZone(RowValueReader.GetInt(row, 3, 0), ""));
                }
            }
            return list;
        }

        // The base access levels named like the AD groups
        public static AccessLevelList Find(AccessLevelList accessLevels, List<string> groupNames)
        {
            AccessLevelList found = new AccessLevelList();
            foreach (AccessLevel al in accessLevels.BaseAccessLevels.Where(al => groupNames.Any(g => g.Equals(al.AccessLevelName, StringComparison.OrdinalIgnoreCase))))
            {
                found.Add(al);
            }
            return found;
        }

        // One access level with the areas of all given ones (an area's first timezone wins)
        public static AccessLevel Merge(AccessLevelList bases, int id, string name)
        {
            AccessLevel merged = new AccessLevel(id, name) { ComposingAccessLevelIdsAsList = bases.Select(al => al.AccessLevelId).ToList() };
            foreach (AccessLevelMember member in bases.SelectMany(al => al.AccessLevelMembers))
            {
                if (merged.GetAccessLevelMemberByAreaId(member.AreaId) == null)
                {
                    merged.AddNewAccessLevelMember(member.AreaId, member.Timezone);
                }
            }
            return merged;
        }
    }

    // Where the access of a synced user comes from
    public interface IAccessTarget
    {
        // The access level for a user in these AD groups (null when none is named like them)
        AccessLevel FindAccessLevel(List<string> groupNames);

        // Whether a user's access level may not stay (a derived one)
        bool IsRestricted(string accessLevelName);

        // End of a successful sync run
        void Commit();
    }

    // One Net2 access level per user: the one named like its AD group; with the full licence a user in several groups
    // gets a derived access level (DR_AL_n) with the areas of all of them, made when first needed.
    public class CardSyncTarget : IAccessTarget
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(CardSyncTarget));
        private readonly LoggingContext m_context;
        private AccessLevelList m_accessLevels = new AccessLevelList();
        private bool m_mergeAllowed;

        public CardSyncTarget(LoggingContext context)
        {
            m_context = context;
        }

        public void Prepare(bool mergeAllowed)
        {
            m_mergeAllowed = mergeAllowed;
            m_accessLevels = m_context.LoadAccessLevels();
        }

        public AccessLevel FindAccessLevel(List<string> groupNames)
        {
            AccessLevelList bases = LoggingContext.Find(m_accessLevels, groupNames);
            if (bases.Count <= 1 || !m_mergeAllowed)
            {
                return bases.FirstOrDefault();
            }
            AccessLevel derived = m_accessLevels.GetDerivedAccessLevelBasedOnBaseAccessLevels(bases);
            if (derived != null)
            {
                return derived;
            }
            string name = m_accessLevels.CreateUniqueName();
            AccessLevel merged = LoggingContext.Merge(bases, -1, name);
            IntRange[] details = merged.AccessLevelMembers.Select(m => new IntRange { Start = m.Timezone.TimeZoneId, End = m.AreaId }).ToArray();
            if (!m_context.Net2.AddAccessLevel(name, details))
            {
                throw new a.SyncException("Failed to add access level " + name + ": " + m_context.Net2.BuildErrorMessage());
            }
            merged.AccessLevelId = m_context.Net2.GetAccessLevelId(name);
            m_accessLevels.Add(merged);
            Log.InfoFormat("{0}: access level '{1}' made for {2}", LoggingContext.SourceName, name, bases.AllAccessLevelNamesAsStr);
            return merged;
        }

        public bool IsRestricted(string accessLevelName)
        {
            return false;
        }

        public void Commit()
        {
        }
    }

    // Individual access: a user gets the areas of all its AD groups as its own reader areas (an access level with id -1),
    // or, when it is in one group and the group's access level is reused, that access level.
    public class PersonalAccessManager : IAccessTarget
    {
        private readonly LoggingContext m_context;
        private readonly Dictionary<int, AccessLevel> m_assigned = new Dictionary<int, AccessLevel>();
        private AccessLevelList m_accessLevels = new AccessLevelList();
        private bool m_reuseGroupLevel;

        public PersonalAccessManager(LoggingContext context)
        {
            m_context = context;
        }

        public void Prepare(bool reuseGroupLevel)
        {
            m_reuseGroupLevel = reuseGroupLevel;
            m_accessLevels = m_context.LoadAccessLevels();
            m_assigned.Clear();
        }

        public AccessLevel FindAccessLevel(List<string> groupNames)
        {
            AccessLevelList bases = LoggingContext.Find(m_accessLevels, groupNames);
            if (bases.Count == 0)
            {
                return null;
            }
            return bases.Count == 1 && m_reuseGroupLevel ? bases[0] : LoggingContext.Merge(bases, -1, bases.AllAccessLevelNamesAsStr);
        }

        public bool IsRestricted(string accessLevelName)
        {
            return accessLevelName != null && accessLevelName.StartsWith("DR_AL_");
        }

        // Whether the user has this access already: the same access level, or the same reader areas
        public bool CanApplyAccessLevel(int userId, AccessLevel accessLevel)
        {
            if (accessLevel.AccessLevelId >= 0)
            {
                DataSet ds = m_context.Net2.QueryDb<Dictionary<string, string>>("SELECT AccessLevelID FROM UsersEx WHERE UserID = " + userId);
                return RowValueReader.HasRows(ds, false) && RowValueReader.GetInt(ds.Tables[0].Rows[0], 0, -1) == accessLevel.AccessLevelId;
            }
            HashSet<string> areas = new HashSet<string>(m_context.Net2.GetUserReaderAreas(userId).Select(v => v.AreaId + "/" + v.TimezoneId));
            return areas.SetEquals(accessLevel.AccessLevelMembers.Select(m => m.AreaId + "/" + m.Timezone.TimeZoneId));
        }

        // A new user's reader areas, written when the run commits
        public void AssignAccessLevel(int userId, AccessLevel accessLevel)
        {
            m_assigned[userId] = accessLevel;
        }

        public void ApplyAccessLevels(Dictionary<string, AL_MergeHandling.DAOs.Net2UserInfoEx> users)
        {
            foreach (Net2UserInfoEx user in users.Values.Where(u => m_assigned.ContainsKey(u.UserId) && m_assigned[u.UserId].AccessLevelId < 0))
            {
                m_context.Net2.ResetUserReaderAreas(user.UserId, m_assigned[user.UserId].AccessLevelMembers.Select(m => new ReaderAreaView { AreaId = m.AreaId, TimezoneId = m.Timezone.TimeZoneId }).ToList());
            }
        }

        public void Commit()
        {
            m_assigned.Clear();
        }
    }
}
