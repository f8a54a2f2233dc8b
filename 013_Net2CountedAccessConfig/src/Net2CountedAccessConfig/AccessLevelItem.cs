/*
 * A plain pair of access level id and name, displayed by its name.
 */
namespace CounterAccess
{
    public class AccessLevelItem
    {
        public int AccessLevelId { get; set; }

        public string AccessLevelName { get; set; }

        public override string ToString()
        {
            return AccessLevelName;
        }
    }
}
