/*
 * Collects timezones, treats those whose name starts with "AD_TZ_" as derived, and finds a
 * timezone with matching slot content by anonymous key. CreateUniqueName hands out the lowest free
 * "AD_TZ_" number, so new derived timezones get distinct names.
 */
namespace AL_MergeHandling.DAOs
{
    using System.Collections.Generic;

    public class Net2TimeZoneList : List<Net2TimeZone>
    {
        private const string DERIVED_TZ_PREFIX = "AD_TZ_";

        public string CreateUniqueName()
        {
            // Create new name based on numeric suffix
            HashSet<int> existingNames = new HashSet<int>();
            foreach (Net2TimeZone tz in this)
            {
                // Every timezone is scanned, not only derived ones. Any name whose third
                // '_'-separated part is an integer marks that number as taken, so "AD_TZ_2" takes
                // 2. A name with exactly one underscore fails at index 2 and, like a non-numeric
                // or out-of-range suffix, is skipped by the empty catch.
                string[] nameParts = tz.TimeZoneName.Split('_');
                string str = "<error>";
                try
                {
                    if (nameParts.Length > 1)
                    {
                        str = nameParts[2];
                        existingNames.Add(int.Parse(str));
                    }
                }
                catch
                {
                }
            }

            // Finds the lowest positive free number: with 1, 2 and 4 taken, the result is AD_TZ_3.
            int newNameKey = 1;
            for (; existingNames.Contains(newNameKey); newNameKey++)
            {
                ;
            }

            return DERIVED_TZ_PREFIX + newNameKey.ToString();
        }

        /// <summary>
        /// Will return the first timezone from this list with a valid id whose anonymous hash code matches.
        /// </summary>
        /// <param name="anonymousHC">Anonymous hash code to search for.</param>
        /// <returns>Returns the first timezone that meets the criteria.</returns>
        public Net2TimeZone GetTimezoneInUseByAnonymousHashCode(string anonymousHC)
        {
            // Timezones with a negative id, including those reset by a merge, never match. Each
            // candidate's key is recomputed on every call.
            return Find(t => t.TimeZoneId >= 0 && t.AnonymousHashCode.Equals(anonymousHC));
        }

        public void AddTimezoneReferenceIfNotPresent(Net2TimeZone tz)
        {
            // Duplicates are detected by id only. If an entry with the same id already exists, it
            // is kept and tz is not added.
            Net2TimeZone tz2 = Find(t => t.TimeZoneId == tz.TimeZoneId);
            if (tz2 == null)
            {
                Add(tz);
            }
        }

        public IEnumerable<Net2TimeZone> DerivedTimezones
        {
            get
            {
                foreach (Net2TimeZone tz in this)
                {
                    if (tz.TimeZoneName.StartsWith(DERIVED_TZ_PREFIX))
                    {
                        yield return tz;
                    }
                }
            }
        }

        public int GetNumDerivedTimezones()
        {
            int cnt = 0;
            foreach (Net2TimeZone tz in this)
            {
                if (tz.TimeZoneName.StartsWith(DERIVED_TZ_PREFIX))
                {
                    ++cnt;
                }
            }

            return cnt;
        }
    }
}
