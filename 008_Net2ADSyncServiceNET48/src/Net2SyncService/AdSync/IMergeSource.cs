/*
 * Declares what a merge source supplies: access level and time zone lists, a label and a count.
 */
using AL_MergeHandling.DAOs;

namespace AdSync
{
    public interface IMergeSource
    {
        AccessLevelList GetAccessLevels(bool flag);
        Net2TimeZoneList GetTimeZones(bool flag);
        string GetLabel();
        int GetCount();
    }
}
