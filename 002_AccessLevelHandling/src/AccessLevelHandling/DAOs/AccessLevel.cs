/*
 * Models an access level as an id, a name, a list of area members that each carry their own
 * timezone, and a sorted set of ids of the levels it is built from. Two string keys summarize the
 * level. HashCode folds in the id, the name and every member's key, while AnonymousHashCode folds
 * in only the members, so levels with the same content but a different identity share it. Reading
 * either key first sorts the member list and each member's time slots in place. Setting InUse to
 * true cascades to every member and, through them, to their timezones.
 */
namespace AL_MergeHandling.DAOs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class AccessLevel
    {
        #region Persistent properties

        public string AccessLevelName { get; set; }
        public int AccessLevelId { get; set; }
        public AccessLevelMemberList AccessLevelMembers { get; private set; }

        #endregion Persistent properties

        #region Non-persistent properties

        private bool m_inUse;
        /// <summary>
        /// Kept as a sorted set so ComposingAccessLevelIdsAsStr lists the ids in ascending order,
        /// which the string comparison in ComposingAccessLevelsEquals depends on.
        /// </summary>
        private SortedSet<int> m_hsComposingAccessLevelIds { get; set; }

        public string HashCode
        {
            get
            {
                return GetKey();
            }
        }

        public string AnonymousHashCode
        {
            get
            {
                return GetAnonymousKey();
            }
        }

        public bool InUse
        {
            get
            {
                return m_inUse;
            }

            // Only true cascades to the members. False clears this level's flag but leaves its
            // members and their timezones marked.
            set
            {
                if (value)
                {
                    SetInUse();
                }
                else
                {
                    m_inUse = false;
                }
            }
        }

        #endregion Non-persistent properties

        /// <summary>
        /// Defaults match those of an anonymous copy: id -1, an empty name, no members and no
        /// composing ids.
        /// </summary>
        public AccessLevel()
        {
            AccessLevelName = "";
            AccessLevelId = -1;
            AccessLevelMembers = new AccessLevelMemberList();
            m_hsComposingAccessLevelIds = new SortedSet<int>();
        }

        public AccessLevel(int accessLevelId, string accessLevelName)
            : this()
        {
            AccessLevelId = accessLevelId;
            AccessLevelName = accessLevelName;
        }

        public bool ComposingAccessLevelsEquals(SortedSet<int> hs)
        {
            return m_hsComposingAccessLevelIds.SetEquals(hs);
        }

        public bool ComposingAccessLevelsEquals(AccessLevelList lstAL)
        {
            // Compares '|'-joined ascending id strings. If this level is composed of {3, 7} and
            // the list holds levels 7 and 3, both sides give "3|7" and the result is true. The
            // list side only reflects levels added through AccessLevelList's own Add methods.
            return lstAL.AllAccessLevelIDAsStr.Equals(ComposingAccessLevelIdsAsStr);
        }

        public List<int> ComposingAccessLevelIdsAsList
        {
            get
            {
                return m_hsComposingAccessLevelIds.ToList();
            }

            set
            {
                // Rebuilding the set drops duplicates and sorts ascending, so [5, 2, 5] is stored
                // as 2 and 5.
                m_hsComposingAccessLevelIds = new SortedSet<int>(value);
            }
        }

        public string ComposingAccessLevelIdsAsStr
        {
            get
            {
                if (m_hsComposingAccessLevelIds != null)
                {
                    return string.Join("|", m_hsComposingAccessLevelIds);
                }

                return "";
            }
        }

        /// <summary>
        /// When anonymous is true, the copy gets id -1 and an empty name but keeps the same
        /// composing ids and copies of the members, so its AnonymousHashCode is built from the same
        /// content as the source's.
        /// </summary>
        public AccessLevel(AccessLevel sourceAL, bool anonymous = false)
            : this()
        {
            if (anonymous)
            {
                AccessLevelId = -1;
                AccessLevelName = "";
            }
            else
            {
                AccessLevelId = sourceAL.AccessLevelId;
                AccessLevelName = sourceAL.AccessLevelName;
            }

            // This runs while the member list is still the empty one created by this(), so the
            // cascade reaches no member. Member flags come from the member copies made below.
            InUse = sourceAL.InUse;
            foreach (int id in sourceAL.ComposingAccessLevelIds)
            {
                m_hsComposingAccessLevelIds.Add(id);
            }

            // Builds new member objects, each with its own new timezone, so later edits to the
            // copy's members do not touch the source.
            AccessLevelMembers = new AccessLevelMemberList(sourceAL.AccessLevelMembers);
        }

        /// <summary>
        /// Yields lazily from the live set, so changing the composing ids while enumerating makes
        /// the enumerator throw.
        /// </summary>
        public IEnumerable<int> ComposingAccessLevelIds
        {
            get
            {
                foreach (int id in m_hsComposingAccessLevelIds)
                {
                    yield return id;
                }
            }
        }

        private void SetInUse()
        {
            m_inUse = true;
            foreach (AccessLevelMember alm in AccessLevelMembers)
            {
                alm.InUse = true;
            }
        }

        public AccessLevelMember GetAccessLevelMemberByAreaId(int areaId)
        {
            return AccessLevelMembers.GetAccessLevelMemberByAreaId(areaId);
        }

        public AccessLevelMember AddNewAccessLevelMember(
            int areaId, Net2TimeZone timezone)
        {
            // The area name is set to the fixed text "<not used>". The member constructor copies
            // the timezone, so later edits to the caller's timezone are not seen.
            AccessLevelMember alm = new AccessLevelMember(areaId, "<not used>", timezone);
            AccessLevelMembers.Add(alm);
            return alm;
        }

        public AccessLevelMember AddNewAccessLevelMember(int areaId, string areaName, Net2TimeZone timezone)
        {
            AccessLevelMember alm = new AccessLevelMember(areaId, areaName, timezone);
            AccessLevelMembers.Add(alm);
            return alm;
        }

        private string GetAnonymousKey()
        {
            // Sorting first makes the key independent of the order in which members were added. As
            // a side effect, reading the property reorders the live member list.
            AccessLevelMembers.SortOnAreaIdTimeZoneId();
            int hc = 17;
            // Only the constant "-1" and the member keys enter this value, so levels that differ
            // only in id or name get the same key. The int arithmetic wraps on overflow in the
            // default unchecked context, and the key is the decimal text of the final value.
            hc = hc * 23 * "-1".GetHashCode();
            foreach (AccessLevelMember alm in AccessLevelMembers)
            {
                hc = hc * 23 + alm.HashCode.GetHashCode();
            }

            return hc.ToString();
        }

        private string GetKey()
        {
            AccessLevelMembers.SortOnAreaIdTimeZoneId();
            int hc = 17;
            // The id always enters the key, and the name only when it is non-empty. A null name
            // and an empty name therefore contribute alike.
            hc = hc * 23 * AccessLevelId.ToString().GetHashCode();
            if (!string.IsNullOrEmpty(AccessLevelName))
            {
                hc = hc * 23 * AccessLevelName.GetHashCode();
            }

            foreach (AccessLevelMember alm in AccessLevelMembers)
            {
                hc = hc * 23 + alm.HashCode.GetHashCode();
            }

            return hc.ToString();
        }
    }
}
