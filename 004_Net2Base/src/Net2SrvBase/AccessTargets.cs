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
    // The Net2 connection the access targets of a sync service work on, and the name they log under
    // (the Azure sync calls it SyncStore)
    public class LoggingContext
    {
        public static string SourceName;

        public LoggingContext(AcuManager net2)
        {
            Net2 = net2;
        }

        public AcuManager Net2 { get; private set; }

        // Net2's access levels with their areas and timezones
        public AccessLevelList LoadAccessLevels()
        {
            DataSet ds = Net2.QueryDb<Dictionary<string, string>>("SELECT a.AccessLevelID, a.AccessLevelName, d.AreaID, d.TimezoneID FROM AccessLevels a LEFT JOIN AccessLevelDetail d ON d.AccessLevelID = a.AccessLevelID WHERE a.AccessLevelID > 0 ORDER BY a.AccessLevelID");
            if (!RowValueReader.HasRows(ds, true))
            {
                throw new App.Callbacks.SyncException("Could not read the access levels: " + Net2.GetLastError);
            }
            AccessLevelList list = new AccessLevelList();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                int id = RowValueReader.GetInt(row, 0, 0);
                AccessLevel al = list.AccessLevelById(id) ?? list.AddNewAccessLevel(id, RowValueReader.GetString(row, 1, ""));
                int area = RowValueReader.GetInt(row, 2, -1);
                if (area >= 0)
                {
                    al.AddNewAccessLevelMember(area, new Net2TimeZone(RowValueReader.GetInt(row, 3, 0), ""));
                }
            }
            return list;
        }

        // The base access levels named like the groups, each once
        public static AccessLevelList Find(AccessLevelList accessLevels, List<string> groupNames)
        {
            AccessLevelList found = new AccessLevelList();
            foreach (AccessLevel al in accessLevels.BaseAccessLevels.Where(al => groupNames.Any(g => g.Equals(al.AccessLevelName, StringComparison.OrdinalIgnoreCase))))
            {
                found.Add(al);
            }
            return found;
        }

        // One access level holding all areas of the given ones (the first timezone of an area wins)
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

    // Where the access of a synced user comes from (the Azure sync calls it IAccessLevelProvider)
    public interface IAccessTarget
    {
        // The access level for a user in these groups (null when none is named like them)
        AccessLevel FindAccessLevel(List<string> groupNames);

        // Whether a user's access level may not stay (a derived one)
        bool IsRestricted(string accessLevelName);

        // End of a successful sync run
        void Commit();
    }

    // One Net2 access level per user: the one named like its group; with the licence for it, a user in several groups
    // gets a derived access level (DR_AL_n) with the areas of all of them (the Azure sync calls it AccessLevelManager).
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

        // Start of a sync run: reads Net2's access levels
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
            AccessLevel merged = LoggingContext.Merge(bases, -1, "");
            AccessLevel derived = m_accessLevels.AccessLevelByAnonymousHashCode(merged.AnonymousHashCode);
            if (derived != null)
            {
                return derived;
            }
            string name = m_accessLevels.CreateUniqueName();
            IntRange[] details = merged.AccessLevelMembers.Select(m => new IntRange { Start = m.Timezone.TimeZoneId, End = m.AreaId }).ToArray();
            if (!m_context.Net2.AddAccessLevel(name, details))
            {
                throw new A.ControllerLimitException("Could not add the access level " + name + ": " + m_context.Net2.GetLastError, true);
            }
            Log.InfoFormat("{0}: access level '{1}' made for {2}", LoggingContext.SourceName, name, bases.AllAccessLevelNamesAsStr);
            derived = LoggingContext.Merge(bases, m_context.Net2.GetAccessLevelId(name), name);
            m_accessLevels.Add(derived);
            return derived;
        }

        public bool IsRestricted(string accessLevelName)
        {
            return false;
        }

        // End of a sync run: removes the derived access levels no user holds any more
        public void Commit()
        {
            foreach (AccessLevel al in m_accessLevels.DerivedAccessLevels.ToList())
            {
                DataSet ds = m_context.Net2.QueryDb<Dictionary<string, string>>("SELECT COUNT(*) AS Cnt FROM UsersEx WHERE AccessLevelID = " + al.AccessLevelId);
                if (RowValueReader.HasRows(ds, false) && RowValueReader.GetInt(ds.Tables[0].Rows[0], 0, -1) == 0 && m_context.Net2.DeleteAccessLevel(al.AccessLevelId))
                {
                    Log.InfoFormat("{0}: unused access level '{1}' removed", LoggingContext.SourceName, al.AccessLevelName);
                    m_accessLevels.Remove(al);
                }
            }
        }
    }

    // Individual access: a user gets the areas of all its groups as its own reader areas (an access level with id -1),
    // or, when it is in one group and the group's access level is reused, that access level
    // (the Azure sync calls it PersonalAccessLevelManager).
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

        // Start of a sync run: reads Net2's access levels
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

        // A new user's reader areas, written by ApplyAccessLevels when the run commits
        public void AssignAccessLevel(int userId, AccessLevel accessLevel)
        {
            m_assigned[userId] = accessLevel;
        }

        public void ApplyAccessLevels(Dictionary<string, Net2UserInfoEx> users)
        {
            foreach (Net2UserInfoEx user in users.Values.Where(u => m_assigned.ContainsKey(u.UserId) && m_assigned[u.UserId].AccessLevelId < 0))
            {
                WriteAccessLevel(user.UserId, m_assigned[user.UserId]);
            }
        }

        // Gives a user the reader areas of its personal access level at once
        public void WriteAccessLevel(int userId, AccessLevel accessLevel)
        {
            m_context.Net2.ResetUserReaderAreas(userId, accessLevel.AccessLevelMembers.Select(m => new ReaderAreaView { AreaId = m.AreaId, TimezoneId = m.Timezone.TimeZoneId }).ToList());
        }

        public void Commit()
        {
            m_assigned.Clear();
        }
    }
}
