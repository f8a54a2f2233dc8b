/*
 * Loads stored images from the database into a dictionary keyed by the integer in column 0. The
 * SQL is assembled from pooled pieces; for each row, column 1 is decoded from Base64 into bytes
 * when it is not blank, and column 2 becomes the name. An empty result raises a data exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Net2MultiSyncServer.DAO;
using Strings;
using Net2Connection = AcuClient.AcuManager;
using AcuClient;

namespace Net2Sync {
internal class ImageLoader {
  private Net2Connection connection;
  public ImageLoader(Net2Connection net2Connection) {
    connection = net2Connection;
  }

  internal Dictionary<int, ImageRecord> LoadImages() {
    string sql = this.BuildImageQuery();
    DataSet dataSet = connection.QueryDb<QueryGetImages>(sql);
    if (!RowValueReader.HasRows(dataSet, true)) {
      throw new a.DataException(StringPool.GetString74());
    }
    Dictionary<int, ImageRecord> dictionary = new Dictionary<int, ImageRecord>();
    foreach (DataRow dataRow in dataSet.Tables[0].Rows) {
      int? num = RowValueReader.GetNullableInt(dataRow, 0);
      if (!num.HasValue) {
        throw new Exception(StringPool.GetString65());
      }
      ImageRecord userPicture = new ImageRecord();
      // A pooled default is supplied for the image text column.
      string text = RowValueReader.GetString(dataRow, 1, StringPool.GetString23());
      if (!String.IsNullOrWhiteSpace(text)) {
        // Convert.FromBase64String throws FormatException on malformed text, which aborts the
        // whole load.
        userPicture.Data = Convert.FromBase64String(text);
      }
      userPicture.Name = RowValueReader.GetString(dataRow, 2);
      // Dictionary.Add throws on a repeated id, so two rows with the same key stop the load.
      dictionary.Add(num.Value, userPicture);
    }
    return dictionary;
  }

  private string BuildImageQuery() {
    string fields = StringPool.GetString75();
    string table = StringPool.GetString76();
    string cdHolderFld = StringPool.GetString77();
    string imgTypeFld = StringPool.GetString78();
    // The four pooled parts are joined with the same pooled separator between each pair.
    return fields + StringPool.GetString79() + table + StringPool.GetString79() + cdHolderFld + StringPool.GetString79() + imgTypeFld;
  }
}
}
