/*
 * Reads card records from the Net2 database and groups them by cardholder id. GetCardsByNumber
 * builds its query from fixed pieces, adding the virtual-card clause only on request, and walks
 * the rows, starting a new list whenever the holder id changes. GetLicensePlateCards groups plate
 * rows with a lookup for each row. Both throw SyncException when the query yields no table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Net2ADSyncServer.DAO;
using Net2Base.DAO;
using log4net;
using B;
using a;
using StringTables;
using DatabaseClient = AcuClient.AcuManager;
using RowValues = AcuClient.RowValueReader;
using ZallerenCard = Net2Base.DAO.PaxtonCard;
using SyncException = App.Callbacks.SyncException;

namespace AdSync {
    public class UserCardLoader {
        private static readonly ILog Log = LogManager.GetLogger(StringCache.Bu());
        
        private DatabaseClient database;
        
        public UserCardLoader(DatabaseClient client) {
            database = client;
        }
        
        /// <summary>
        /// extracts user cards from the net2pg database
        /// </summary>
        ///<param name="includeVirtualCards">true to include virtual cards</param>
        ///<param name="wiegandHexRetained">true to create wiegand cards which include the first 8 HEX digits of the card</param>
        public Dictionary<int, List<ZallerenCard>> GetCardsByNumber(bool wiegandHexRetained, bool includeVirtualCards) {
            Dictionary<int, List<ZallerenCard>> dictUsercards=new Dictionary<int, List<ZallerenCard>>();
            // The numeric value of the license-plate card type is formatted into the query.
            string sql = StringCache.Bp() + String.Format(StringCache.BQ(), (int)CardType.LicensePlate) + StringCache.Bq();
            if (includeVirtualCards) {
                sql += StringCache.BR();
            }
            sql += StringCache.Br();
            DataSet dsResult = database.QueryDb<QueryProvideUserCards>(sql);
            if(dsResult==null || dsResult.Tables.Count<1){
                throw new SyncException(String.Format(StringCache.BS(),database.BuildErrorMessage()));                
            }
            // A sentinel that no positive holder id equals, so the first row that is kept always
            // starts a new list.
            int nCardholderId = -99999;
            List<ZallerenCard> lCurrentCardlist=null;
            ZallerenCard currentCard = null;
            int countCards=0;
            int countEmptyCards=0;
            foreach (DataRow row in dsResult.Tables[0].Rows) {
                // Rows whose holder id is missing or not positive are skipped.
                int holderId = RowValues.GetInt(row, 2, -1);
                if (holderId > 0) {
                    string currentCardNumber = RowValues.GetString(row, 0, StringCache.M());
                    if (!String.IsNullOrWhiteSpace(currentCardNumber)) {
                        countCards++;
                        currentCard = new ZallerenCard(); 
                        currentCard.CardNumber = currentCardNumber;
                        currentCard.CardType = (CardType)RowValues.GetInt(row,1, 0);
                        // Telephone-number cards keep their number as read; cards of other types
                        // are normalised when the option is set.
                        if (wiegandHexRetained && currentCard.CardType!=CardType.TelephoneNumber) {
                            currentCard.CardNumber = CardNumberFormatter.Normalize(currentCard.CardNumber, CardNumberFormatter.PaxtonDigits);
                        }
                    } else {
                        // A holder with only blank card numbers still gets an entry with an empty
                        // list and is counted in the empty total.
                        countEmptyCards++;
                        currentCard = null;
                    }
                    // Grouping relies on each holder's rows arriving together; if a holder
                    // appeared again after another id, Dictionary.Add would throw.
                    if(nCardholderId!=holderId){
                        lCurrentCardlist=new List<ZallerenCard>();
                        dictUsercards.Add(holderId, lCurrentCardlist);
                        nCardholderId=holderId;
                    }
                    if(currentCard!=null){
                        lCurrentCardlist.Add(currentCard);
                    }
                    
                }
            }
            
            AppLog.A(String.Format(StringCache.Bs(), countCards, dictUsercards.Count, countEmptyCards),LogLevel.T2);
            return dictUsercards;
        }

        /// <summary>
        /// extracts user reg ids from the net2pg database
        /// </summary>
        public Dictionary<int, List<ZallerenCard>> GetLicensePlateCards() {
            Dictionary<int, List<ZallerenCard>> dictUsercards=new Dictionary<int, List<ZallerenCard>>();
            string sql = StringCache.BT();
            DataSet dsResult = database.QueryDb<QueryProvideUserLicensePlates>(sql);
            if(dsResult==null || dsResult.Tables.Count<1){
                throw new SyncException(String.Format(StringCache.Bt(), database.BuildErrorMessage()));                
            }
            foreach (DataRow row in dsResult.Tables[0].Rows) {
                ZallerenCard currentCard = new ZallerenCard();
                // Missing holder ids default to -1 and are not filtered, so such rows are grouped
                // under key -1.
                int holderId = RowValues.GetInt(row, 0, -1);
                currentCard.CardNumber = RowValues.GetString(row, 1, StringCache.M());
                currentCard.CardType = CardType.LicensePlate;
                if (!dictUsercards.ContainsKey(holderId)) {
                    dictUsercards.Add(holderId, new List<ZallerenCard>());
                }
                dictUsercards[holderId].Add(currentCard);
            }
            // Logs the row count and the number of distinct holders.
            AppLog.A(String.Format(StringCache.BU(),dsResult.Tables[0].Rows.Count, dictUsercards.Count),LogLevel.T2);
            return dictUsercards;
        }
    }
}
