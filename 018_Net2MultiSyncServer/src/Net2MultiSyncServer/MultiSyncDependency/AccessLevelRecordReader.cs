/*
 * Reads the department data from the Net2 connection into a set of Department values, taking
 * column 0 as the id and column 1 as the name. An empty result raises a data exception, and any
 * row with a null id aborts the whole read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Strings;
using A;
using Net2Connection = AcuClient.AcuManager;
using AcuClient;

namespace Net2Sync {
internal class AccessLevelRecordReader {
  private Net2Connection connection;
  public AccessLevelRecordReader(Net2Connection net2Connection) {
    connection = net2Connection;
  }

  internal HashSet<Department> GetAccessLevelRecords() {
    DataSet dataSet = connection.GetDepartments();
    if (!RowValueReader.HasRows(dataSet, true)) {
      throw new a.DataException(StringPool.GetString62());
    }
    HashSet<Department> hashSet = new HashSet<Department>();
    foreach (DataRow dataRow in dataSet.Tables[0].Rows) {
      int? num = RowValueReader.GetNullableInt(dataRow, 0);
      if (!num.HasValue) {
        throw new Exception(StringPool.GetString63());
      }
      string text = RowValueReader.GetString(dataRow, 1);
      // HashSet.Add skips an item equal to one already present, as judged by Department's own
      // equality.
      hashSet.Add(new Department(num.Value, text));
    }
    return hashSet;
  }
}
}
