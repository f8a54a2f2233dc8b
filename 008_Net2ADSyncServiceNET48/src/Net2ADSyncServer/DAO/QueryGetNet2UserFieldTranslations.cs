/*
 * A plain data holder pairing a nullable field ID with a name; both stay null until set.
 */
namespace Net2ADSyncServer.DAO
{
	/// <summary>
	/// Summary description for QueryGetNet2UserFieldTranslations.
	/// </summary>
	public class QueryGetNet2UserFieldTranslations
	{
        public int? FieldID {get;set;}
        public string Name {get;set;}
        public QueryGetNet2UserFieldTranslations()
        {
        }
    }
}
