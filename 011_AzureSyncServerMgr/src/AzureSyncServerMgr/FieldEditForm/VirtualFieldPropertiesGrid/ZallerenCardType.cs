/*
 * Pairs a CardType with a description; ToString returns the description, so anything that shows
 * the object through ToString shows that text.
 */
using Net2Base.DAO;

namespace Net2AzureSyncServerMgr.DAOs
{
    public class ZallerenCardType
    {
        public string Description { get; }
        public CardType CardType { get; }

        public ZallerenCardType(string description, CardType type)
        {
            CardType = type;
            Description = description;
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
