/*
 * Carries the default alarm and anti-passback settings that Net2UserInfoEx copies into a new user
 * at construction.
 */
namespace AL_MergeHandling.DAOs
{
    public class DefaultUserFlags
    {
        public DefaultUserFlags(bool isAlarmUser, bool isAntiPassbackUser)
        {
            IsAlarmUser = isAlarmUser;
            IsAntiPassbackUser = isAntiPassbackUser;
        }

        public bool IsAlarmUser { get; set; }
        public bool IsAntiPassbackUser { get; set; }
    }
}
