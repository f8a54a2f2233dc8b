/*
 * Holds access levels and splits them by name: names starting with "DR_AL_" are treated as derived
 * levels built from other levels, and all other names as base levels. Two sorted sets mirror the
 * names and ids added through this class, and they feed the '|'-joined strings that
 * AccessLevel.ComposingAccessLevelsEquals compares against. Lookups by full or anonymous key
 * recompute each candidate's key, which also re-sorts that level's members. CreateUniqueName picks
 * the lowest free derived name, so new derived levels do not collide with existing ones.
 */
namespace AL_MergeHandling.DAOs
{
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class AccessLevelList : List<AccessLevel>
    {
        protected static readonly ILog m_logger = LogManager.GetLogger("ALL");
        /// <summary>
        /// The sets hold each name or id once, in ascending order, and are changed only by this
        /// class's own Add, Remove, Clear, RemoveAccessLevelById and AddNewAccessLevel.
        /// </summary>
        private SortedSet<string> m_hsSortedNameSet = new SortedSet<string>();
        private SortedSet<int> m_hsSortedIDSet = new SortedSet<int>();

        /// <summary>
        /// This hides List.Add rather than overriding it. Levels added through a
        /// List&lt;AccessLevel&gt; reference, AddRange or Insert go into the list without updating
        /// the sets.
        /// </summary>
        public void Add(AccessLevel al)
        {
            m_hsSortedNameSet.Add(al.AccessLevelName);
            m_hsSortedIDSet.Add(al.AccessLevelId);
            base.Add(al);
        }

        public void Remove(AccessLevel al)
        {
            // A null argument is ignored.
            if (al != null)
            {
                m_hsSortedNameSet.Remove(al.AccessLevelName);
                m_hsSortedIDSet.Remove(al.AccessLevelId);
                base.Remove(al);
            }
        }

        public void Clear()
        {
            base.Clear();
            m_hsSortedNameSet.Clear();
            m_hsSortedIDSet.Clear();
        }

        public AccessLevel AccessLevelByHashCode(string hashCode)
        {
            // Recomputes HashCode for each element until one matches, which sorts every visited
            // level's members. Returns null when no level matches.
            return Find(
                delegate (AccessLevel a)
                {
                    return (a.HashCode.Equals(hashCode));
                });
        }

        public AccessLevel AccessLevelByAnonymousHashCode(string anonHashCode)
        {
            return Find(
                delegate (AccessLevel a)
                {
                    return (a.AnonymousHashCode.Equals(anonHashCode));
                });
        }

        /// <summary>
        /// Works like AccessLevelByAnonymousHashCode but skips derived names, so only a base level
        /// with the same content can be returned.
        /// </summary>
        public AccessLevel BaseAccessLevelByAnonymousHashCode(string anonHashCode)
        {
            return Find(
                delegate (AccessLevel a)
                {
                    return (a.AnonymousHashCode.Equals(anonHashCode) && !a.AccessLevelName.StartsWith("DR_AL_"));
                });
        }

        public bool IsBaseAccessLevel(int accessLevelId)
        {
            // An id that is not in the list counts as base, because IsDerivedAccessLevel returns
            // false for it.
            return !IsDerivedAccessLevel(accessLevelId);
        }

        public bool IsDerivedAccessLevel(int accessLevelId)
        {
            AccessLevel al = Find(a => a.AccessLevelId == accessLevelId);
            return (al != null && al.AccessLevelName.StartsWith("DR_AL_"));
        }

        public string AllAccessLevelNamesAsStr
        {
            get
            {
                return string.Join("|", m_hsSortedNameSet);
            }
        }

        public string AllAccessLevelIDAsStr
        {
            get
            {
                // Ids ascending and joined with '|': levels 7 and 3 give "3|7", and an empty list
                // gives an empty string.
                return string.Join("|", m_hsSortedIDSet);
            }
        }

        /// <summary>
        /// Returns the first derived access level in this list
        /// whose set of composing ACs equals the set of all ACs from
        /// the list," lstBaseAccessLevels".
        /// </summary>
        /// <param name="lstBaseAccessLevels">List of ACs to test against derived ACs.</param>
        /// <returns>The matched derived AC or null.</returns>
        public AccessLevel GetDerivedAccessLevelBasedOnBaseAccessLevels(AccessLevelList lstBaseAccessLevels)
        {
            // Walks derived levels in list order and returns the first whose composing set matches
            // exactly. A subset or a superset does not match.
            foreach (AccessLevel derivedAL in DerivedAccessLevels)
            {
                if (derivedAL.ComposingAccessLevelsEquals(lstBaseAccessLevels))
                {
                    return derivedAL;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns all the derived access level in THIS ACL that refer the base AC with ID: baseAlId.
        /// </summary>
        /// <param name="baseAlId">Base AC ID to search for.</param>
        /// <returns>List of all Derived AC ID's that contain the base AC.</returns>
        public HashSet<int> GetAffectedDerivedALIds(int baseAlId)
        {
            // Collects the ids of derived levels whose composing ids include baseAlId. A
            // non-derived level that lists the id is only logged as a warning and left out.
            HashSet<int> hsAffectedDerivedAL = new HashSet<int>();
            foreach (AccessLevel al in this)
            {
                // Check whether derived access level
                if (al.ComposingAccessLevelIds.Contains(baseAlId))
                {
                    if (IsDerivedAccessLevel(al.AccessLevelId))
                    {
                        hsAffectedDerivedAL.Add(al.AccessLevelId);
                    }
                    else
                    {
                        m_logger.Warn(string.Format("[Access level: '{0}'] with ID: [{1}] is ", al.AccessLevelName, al.AccessLevelId)
                            + "NOT a derived access level!");
                    }
                }
            }

            return hsAffectedDerivedAL;
        }

        public string CreateUniqueName()
        {
            // Create new name based on numeric suffix
            HashSet<int> existingNames = new HashSet<int>();
            foreach (AccessLevel al in DerivedAccessLevels)
            {
                // A name like "DR_AL_12" splits into DR, AL and 12, so 12 is recorded. A suffix
                // that does not parse, such as an empty one, throws inside the try and is skipped
                // by the empty catch.
                string[] nameParts = al.AccessLevelName.Split('_');
                string str = "<error>";
                try
                {
                    if (nameParts.Length > 1)
                    {
                        str = nameParts[2];
                        long key = long.Parse(str);
                        // Only suffixes below 10^15 are recorded. Larger numbers are ignored.
                        if (key < 1000000000000000)
                        {
                            existingNames.Add((int)key);
                        }
                    }
                }
                catch
                {
                }
            }

            // Finds the lowest positive number not taken: with DR_AL_1, DR_AL_2 and DR_AL_4
            // present, the result is DR_AL_3.
            int newNameKey = 1;
            for (; existingNames.Contains(newNameKey); newNameKey++)
            {
                ;
            }

            return "DR_AL_" + newNameKey.ToString();
        }

        public AccessLevelList GetComposingAccessLevels(AccessLevel derivedAL)
        {
            // Resolves each composing id against this list and skips ids with no matching level. A
            // null argument returns an empty list.
            AccessLevelList lstAL = new AccessLevelList();
            if (derivedAL != null)
            {
                foreach (int alId in derivedAL.ComposingAccessLevelIds)
                {
                    AccessLevel al = AccessLevelById(alId);
                    if (al != null)
                    {
                        lstAL.Add(al);
                    }
                }
            }

            return lstAL;
        }

        public IEnumerable<AccessLevel> DerivedAccessLevels
        {
            get
            {
                // Lazy over the live list, so adding or removing levels while enumerating makes
                // the enumerator throw. Every name must be non-null, because StartsWith on a null
                // name throws.
                foreach (AccessLevel al in this)
                {
                    if (al.AccessLevelName.StartsWith("DR_AL_"))
                    {
                        yield return al;
                    }
                }
            }
        }

        public int GetNumDerivedAccessLevels()
        {
            int cnt = 0;
            foreach (AccessLevel al in this)
            {
                if (al.AccessLevelName.StartsWith("DR_AL_"))
                {
                    ++cnt;
                }
            }

            return cnt;
        }

        public IEnumerable<AccessLevel> BaseAccessLevels
        {
            get
            {
                foreach (AccessLevel al in this)
                {
                    if (!al.AccessLevelName.StartsWith("DR_AL_"))
                    {
                        yield return al;
                    }
                }
            }
        }

        public AccessLevel AccessLevelById(int alId)
        {
            // Returns the first level with that id, or null.
            return Find(
                delegate (AccessLevel a)
                {
                    return (a.AccessLevelId == alId);
                });
        }

        public void RemoveAccessLevelById(int id)
        {
            // Does nothing when no level has the id.
            AccessLevel al = AccessLevelById(id);
            if (al != null)
            {
                Remove(al);
                m_hsSortedNameSet.Remove(al.AccessLevelName);
                m_hsSortedIDSet.Remove(al.AccessLevelId);
            }
        }

        public AccessLevel AddNewAccessLevel(int accessLevelId, string accessLevelName)
        {
            // Creates a level with no members and no composing ids and stores it through this
            // class's Add.
            AccessLevel alNew = new AccessLevel(accessLevelId, accessLevelName);
            Add(alNew);
            m_hsSortedNameSet.Add(accessLevelName);
            m_hsSortedIDSet.Add(accessLevelId);
            return alNew;
        }
    }
}
