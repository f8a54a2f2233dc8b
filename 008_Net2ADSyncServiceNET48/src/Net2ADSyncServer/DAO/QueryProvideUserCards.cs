/*
 * A plain data holder for one card row: a nullable card number, short card type ID and user ID.
 */
namespace Net2ADSyncServer.DAO
{
	/// <summary>
	/// Summary description for QueryProvideUserCards.
	/// </summary>
	public class QueryProvideUserCards
	{
        public int? CardNumber {get;set;}
        public short? CardTypeID { get; set; }
        public int? UserID {get;set;}
        
        public QueryProvideUserCards()
        {
        }
	}
}
