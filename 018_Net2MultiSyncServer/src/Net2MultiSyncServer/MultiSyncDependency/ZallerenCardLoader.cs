/*
 * Loads cards from the Net2 connection and groups them by the integer in column 0 of each row. A
 * positive userId limits the read to that user's cards; any other value, including the default -1
 * and 0, reads all cards. ReadCard checks each row and fails the whole load when the key, lost
 * flag or card type is null, and it marks every card with Stage.First. Within one key, a card
 * whose number equals one already listed is dropped. An empty result raises a data exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Strings;
using Net2MultiSyncServer.DAO;
using Net2Base.DAO;
using Net2Connection = AcuClient.AcuManager;
using AcuClient;
using ZallerenCardMultiSync = Net2MultiSyncServer.DAO.PaxtonCardMultiSync;

namespace Net2Sync {
internal class ZallerenCardLoader {
  private Net2Connection connection;
  public ZallerenCardLoader(Net2Connection net2Connection) {
    connection = net2Connection;
  }

  internal Dictionary<int, List<ZallerenCardMultiSync>> LoadZallerenCards(int userId = -1) {
    DataSet dataSet;
    // Zero and negative ids both take the all-cards path.
    if (userId > 0) {
      dataSet = connection.GetUserCards(userId);
    } else {
      dataSet = connection.GetAllCards();
    }
    if (!RowValueReader.HasRows(dataSet, true)) {
      throw new a.DataException(StringPool.GetString64());
    }
    Dictionary<int, List<ZallerenCardMultiSync>> dictionary = new Dictionary<int, List<ZallerenCardMultiSync>>();
    foreach (DataRow dataRow in dataSet.Tables[0].Rows) {
      KeyValuePair<int, ZallerenCardMultiSync> keyValuePair;
      keyValuePair = this.ReadCard(dataRow);
      int key = keyValuePair.Key;
      ZallerenCardMultiSync card = keyValuePair.Value;
      if (dictionary.ContainsKey(key)) {
        // Duplicates are matched by CardNumber string equality, e.g. rows (5,"100"), (5,"100"),
        // (5,"200") give key 5 with "100" and "200".
        if (!dictionary[key].Any((ZallerenCardMultiSync cd) => cd.CardNumber.Equals(card.CardNumber))) {
          dictionary[key].Add(card);
        }
      } else {
        // The first card seen for a key starts that key's list.
        dictionary.Add(key, new List<ZallerenCardMultiSync>
        {
          card
        });
      }
    }
    return dictionary;
  }

  private KeyValuePair<int, ZallerenCardMultiSync> ReadCard(DataRow row) {
    int? num = RowValueReader.GetNullableInt(row, 0);
    if (!num.HasValue) {
      throw new Exception(StringPool.GetString65());
    }
    ZallerenCardMultiSync zallerenCardMultiSync = new ZallerenCardMultiSync();
    zallerenCardMultiSync.CardNumber = RowValueReader.GetString(row, 1);
    bool? flag = RowValueReader.GetNullableBool(row, 2);
    if (!flag.HasValue) {
      throw new Exception(StringPool.GetString66());
    }
    zallerenCardMultiSync.IsLost = flag.Value;
    int? num2 = RowValueReader.GetNullableInt(row, 3);
    if (!num2.HasValue) {
      throw new Exception(StringPool.GetString67());
    }
    CardType cardType;
    if (!Enum.TryParse<CardType>(num2.Value.ToString(), out cardType)) {
      throw new Exception(StringPool.GetString68());
    }
    zallerenCardMultiSync.CardType = cardType;
    // Every loaded card starts at Stage.First, whatever its state in the row.
    zallerenCardMultiSync.SyncAction = Stage.First;
    return new KeyValuePair<int, ZallerenCardMultiSync>(num.Value, zallerenCardMultiSync);
  }
}
}
