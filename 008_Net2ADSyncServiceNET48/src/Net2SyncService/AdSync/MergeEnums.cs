/*
 * Defines merge status, whose zero value Unset is its default, and a visibility flag.
 */
namespace AdSync
{
    public enum MergeStatus
    {
        Unset = 0,
        Primary = 1,
        Secondary = 2
    }
    public enum Visibility
    {
        Hidden,
        Shown
    }
}
