/*
 * Represents one area of an access level together with the timezone that governs it, plus a list
 * type for such entries. Each member holds its own copy of the timezone, so edits to the timezone
 * passed in do not reach the member. A member's key combines the area id with the timezone's full
 * key. AccessLevelMemberList.SortOnAreaIdTimeZoneId puts members and their time slots in a fixed
 * order before AccessLevel builds its keys from them.
 */
namespace AL_MergeHandling.DAOs
{
    using System.Collections.Generic;

    public class AccessLevelMember
    {
        private bool m_inUse;
        public Net2TimeZone Timezone { get; set; }
        public int AreaId { get; }
        public string AreaName { get; }

        public string HashCode
        {
            get
            {
                return GetKey();
            }
        }

        public bool InUse
        {
            get
            {
                return m_inUse;
            }

            set
            {
                // Setting true also marks the timezone in use. Setting false leaves the timezone's
                // flag as it was.
                m_inUse = value;
                if (value)
                {
                    SetInUse();
                }
            }
        }

        public AccessLevelMember(int areaId, string areaName, Net2TimeZone timezone)
        {
            AreaId = areaId;
            AreaName = areaName;
            // timezone must not be null, because the copy constructor reads its fields.
            Timezone = new Net2TimeZone(timezone);
        }

        public AccessLevelMember(AccessLevelMember almSource)
        {
            AreaId = almSource.AreaId;
            // Timezone is still null at this point, so a true value marks only the member. The new
            // timezone takes its own InUse from the source timezone in the next step.
            InUse = almSource.InUse;
            Timezone = new Net2TimeZone(almSource.Timezone);
        }

        private void SetInUse()
        {
            m_inUse = true;
            if (Timezone != null)
            {
                Timezone.InUse = true;
            }
        }

        private string GetKey()
        {
            int hc = 17;
            // The area id always enters the key, and the timezone's full key enters when a
            // timezone is present. The key therefore depends on the timezone's id, name and slots
            // as well as the area.
            hc = hc * 23 * AreaId.ToString().GetHashCode();
            if (Timezone != null)
            {
                hc = hc * 23 * Timezone.HashCode.GetHashCode();
            }

            return hc.ToString();
        }
    }

    public class AccessLevelMemberList : List<AccessLevelMember>
    {
        public AccessLevelMemberList()
        {
        }

        public AccessLevelMemberList(int capacity)
            : base(capacity)
        {
        }

        public AccessLevelMemberList(AccessLevelMemberList sourceML)
        {
            foreach (AccessLevelMember alm in sourceML)
            {
                Add(new AccessLevelMember(alm));
            }
        }

        public void RemoveByAreaId(int areaId)
        {
            // Removes only the first member with that area id. Any later members with the same id
            // stay in the list.
            for (int i = 0; i < Count; ++i)
            {
                if (this[i].AreaId == areaId)
                {
                    Remove(this[i]);
                    break;
                }
            }
        }

        public AccessLevelMember GetAccessLevelMemberByAreaId(int areaId)
        {
            foreach (AccessLevelMember alm in this)
            {
                if (alm.AreaId == areaId)
                {
                    return alm;
                }
            }

            return null;
        }

        public void SortOnAreaIdTimeZoneId()
        {
            Sort(
                delegate (AccessLevelMember alm1, AccessLevelMember alm2)
                {
                    // Orders by area id, then by timezone id. Every member needs a non-null
                    // Timezone, or the comparison throws.
                    int retVal = alm1.AreaId.CompareTo(alm2.AreaId);
                    if (retVal == 0)
                    {
                        retVal = alm1.Timezone.TimeZoneId.CompareTo(alm2.Timezone.TimeZoneId);
                    }

                    return retVal;
                });

            // Sort the time slot data of the various timezones on daystart
            foreach (AccessLevelMember alm in this)
            {
                // Puts each timezone's slots in start order before the owning access level reads
                // the keys.
                alm.Timezone.LstTimeSlotData.SortOnDayStart();
            }
        }
    }
}
