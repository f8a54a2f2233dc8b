using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AcuClient;
using AL_MergeHandling.DAOs;
using log4net;
using Net2AzureSyncServer.DAOs;
using Net2Base.DAO;

namespace AccessService
{
    // The Net2 connection the access-level managers work on, and the name under which they log
    internal class SyncStore
    {
        public static string iy;

        private const string AccessLevelsSql = "SELECT a.AccessLevelID, a.AccessLevelName, d.AreaID, d.TimezoneID FROM AccessLevels a LEFT JOIN AccessLevelDetail d ON d.AccessLevelID = a.AccessLevelID WHERE a.AccessLevelID > 0 ORDER BY a.AccessLevelID";

        public SyncStore(AcuManager net2)
        {
            Net2 = net2;
        }

        public AcuManager Net2 { get; }

        // Net2's access levels with their areas and timezones
        public AccessLevelList LoadAccessLevels()
        {
            DataSet ds = Net2.QueryDb<QueryGetAccessLevelDetails>(AccessLevelsSql);
            if (!RowValueReader.HasRows(ds, true))
            {
                throw new a.aa("Could not read the access levels: " + Net2.GetLastError);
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
        public static AccessLevelList Find(AccessLevelList accessLevels, List<string> names)
        {
            AccessLevelList found = new AccessLevelList();
            foreach (AccessLevel al in accessLevels.BaseAccessLevels.Where(al => names.Any(n => n.Equals(al.AccessLevelName, StringComparison.OrdinalIgnoreCase))))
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

    public class QueryGetAccessLevelDetails
    {
        public int? AccessLevelID { get; set; }
        public string AccessLevelName { get; set; }
        public int? AreaID { get; set; }
        public int? TimezoneID { get; set; }
    }

    internal interface IAccessLevelProvider
    {
        // The Net2 access level for a user in the Azure groups named like these access levels
        AccessLevel A(List<string> groupNames);

        // Ends a sync run
        void A();
    }

    // One Net2 access level per user: the one named like its group; with the licence for it, a user in several
    // groups gets a generated access level (DR_AL_n) with the areas of all of them.
    internal class AccessLevelManager : IAccessLevelProvider
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(AccessLevelManager));
        private readonly SyncStore m_store;
        private AccessLevelList m_accessLevels = new AccessLevelList();
        private bool m_mergeAllowed;

        public AccessLevelManager(SyncStore store)
        {
            m_store = store;
        }

        // Start of a sync run: reads Net2's access levels
        public void A(bool mergeAllowed)
        {
            m_mergeAllowed = mergeAllowed;
            m_accessLevels = m_store.LoadAccessLevels();
        }

        AccessLevel IAccessLevelProvider.A(List<string> groupNames)
        {
            AccessLevelList bases = SyncStore.Find(m_accessLevels, groupNames);
            if (bases.Count == 0)
            {
                throw new a.aa("No access level named " + string.Join(", ", groupNames));
            }
            if (bases.Count == 1 || !m_mergeAllowed)
            {
                return bases[0];
            }
            AccessLevel merged = SyncStore.Merge(bases, -1, "");
            AccessLevel derived = m_accessLevels.AccessLevelByAnonymousHashCode(merged.AnonymousHashCode);
            if (derived != null)
            {
                return derived;
            }
            string name = m_accessLevels.CreateUniqueName();
            App.Admin.IntRange[] details = merged.AccessLevelMembers.Select(m => new App.Admin.IntRange { Start = m.Timezone.TimeZoneId, End = m.AreaId }).ToArray();
            if (!m_store.Net2.AddAccessLevel(name, details))
            {
                throw new a.ab("Could not add the access level " + name + ": " + m_store.Net2.GetLastError, true);
            }
            Log.InfoFormat("{0}: access level '{1}' made for {2}", SyncStore.iy, name, bases.AllAccessLevelNamesAsStr);
            derived = SyncStore.Merge(bases, m_store.Net2.GetAccessLevelId(name), name);
            m_accessLevels.Add(derived);
            return derived;
        }

        // End of a sync run: removes the generated access levels no user holds any more
        void IAccessLevelProvider.A()
        {
            foreach (AccessLevel al in m_accessLevels.DerivedAccessLevels.ToList())
            {
                DataSet ds = m_store.Net2.QueryDb<QueryGetCount>("SELECT COUNT(*) AS Cnt FROM UsersEx WHERE AccessLevelID = " + al.AccessLevelId);
                if (RowValueReader.HasRows(ds, false) && RowValueReader.GetInt(ds.Tables[0].Rows[0], 0, -1) == 0 && m_store.Net2.DeleteAccessLevel(al.AccessLevelId))
                {
                    Log.InfoFormat("{0}: unused access level '{1}' removed", SyncStore.iy, al.AccessLevelName);
                    m_accessLevels.Remove(al);
                }
            }
        }
    }

    // Access by the user's own reader areas (personal access levels): a user in several groups (or in one, if
    // always personal) gets the areas of all of them, marked by the access level id -1.
    internal class PersonalAccessLevelManager : IAccessLevelProvider
    {
        private readonly SyncStore m_store;
        private AccessLevelList m_accessLevels = new AccessLevelList();
        private bool m_alwaysPersonal;

        public PersonalAccessLevelManager(SyncStore store)
        {
            m_store = store;
        }

        // Start of a sync run: reads Net2's access levels
        public void A(bool alwaysPersonal)
        {
            m_alwaysPersonal = alwaysPersonal;
            m_accessLevels = m_store.LoadAccessLevels();
        }

        AccessLevel IAccessLevelProvider.A(List<string> groupNames)
        {
            AccessLevelList bases = SyncStore.Find(m_accessLevels, groupNames);
            if (bases.Count == 0)
            {
                throw new a.aa("No access level named " + string.Join(", ", groupNames));
            }
            return bases.Count == 1 && !m_alwaysPersonal ? bases[0] : SyncStore.Merge(bases, -1, bases.AllAccessLevelNamesAsStr);
        }

        // Whether the user has this access already: the same access level, or the same reader areas
        public bool a(int userId, AccessLevel accessLevel)
        {
            if (accessLevel.AccessLevelId >= 0)
            {
                DataSet ds = m_store.Net2.QueryDb<QueryGetCount>("SELECT AccessLevelID AS Cnt FROM UsersEx WHERE UserID = " + userId);
                return RowValueReader.HasRows(ds, false) && RowValueReader.GetInt(ds.Tables[0].Rows[0], 0, -1) == accessLevel.AccessLevelId;
            }
            HashSet<string> areas = new HashSet<string>(m_store.Net2.GetUserReaderAreas(userId).Select(v => v.AreaId + "/" + v.TimezoneId));
            return areas.SetEquals(accessLevel.AccessLevelMembers.Select(m => m.AreaId + "/" + m.Timezone.TimeZoneId));
        }

        // Gives a new user the reader areas of its personal access level
        public void A(int userId, AccessLevel accessLevel)
        {
            m_store.Net2.ResetUserReaderAreas(userId, accessLevel.AccessLevelMembers.Select(m => new ReaderAreaView { AreaId = m.AreaId, TimezoneId = m.Timezone.TimeZoneId }).ToList());
        }

        // Personal areas are written with each user: nothing is left to do at the end of a run
        void IAccessLevelProvider.A()
        {
        }
    }
}
